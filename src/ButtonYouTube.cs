/*
 * Opens a fixed YouTube channel URL through Application.OpenURL.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {
	public void OpenUrlYouTube() {
		Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1");
	}
}
