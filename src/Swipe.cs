/*
 * Measures a left-button mouse drag while enabled and publishes it in the static dx and dy,
 * relative to the press point rather than the last frame, where a full screen width or height
 * gives 2.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{

    private float mouseCurrX;        
    private float mousePrevX;   
    private float mouseCurrY;        
    private float mousePrevY;   
    public static float dx;
    public static float dy;
    public bool isOn = false;
    public bool isActive = false;

    void Update()
    {
        if (isActive) 
        {
            Work ();
        }
    }

    void Work() {
        if (Input.GetMouseButtonDown(0))
        {
            mouseCurrX = Input.mousePosition.x;                        
            mousePrevX = mouseCurrX;                                    
            mouseCurrY = Input.mousePosition.y;                        
            mousePrevY = mouseCurrY;
            isOn = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isOn = false;
            // Zeroed on release so readers see no drag between presses.
            dx = 0;
            dy = 0;
        }

        if (isOn)
        {
            // Example: on a 1000 px wide screen, dragging 250 px right gives 250 / 1000 * 2 = 0.5.
            dx = (Input.mousePosition.x - mousePrevX) / Screen.width * 2;
            dy = (Input.mousePosition.y - mousePrevY) / Screen.height * 2;
            // Inverted so dragging upward yields a negative dy.
            dy = -dy;
        }
    }

    void OnEnable()
    {
        isActive = true;
    }

    void OnDisable() {
        isActive = false;
        isOn = false;
    }

}
