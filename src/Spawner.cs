/*
 * Spawns one prefab from animals at startup and on each Spawn call, placing it within 5 units of
 * this object on the forward and left axes with a random yaw, parenting it here, and updating the
 * scene's GM counter.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public int Distance = 100;
    public GameObject[]  animals;
    private GM gm;
    private PlayerController player;
    public int timerForSpawn;
    // Use this for initialization
    void Start()
    {

        gm = GameObject.FindObjectOfType<GM> ();
        player =  GameObject.FindObjectOfType<PlayerController>();
        Spawn ();
    }

    public void Spawn(int type = -1)
    {
        int i = type;
        if (i < 0) {
            // The int overload excludes the upper bound, so this yields 0 to Length-1; animals
            // must be non-empty for the indexing below.
            i = Random.Range (0, animals.Length);
        }

        GameObject getObj = Instantiate (animals[i],
            transform.position + Random.Range (-5f, 5f) * Vector3.forward + Random.Range (-5f, 5f) * Vector3.left,
            transform.rotation);
        getObj.transform.SetParent (transform);
        getObj.transform.localRotation = Quaternion.Euler (0, Random.Range (0, 360f), 0);
        gm.animalCount++;
        gm.RebuildAnimalList ();
        if (transform.childCount == 0) {
            timerForSpawn++;
            if (timerForSpawn == 30) timerForSpawn = 0;
        } 
      }
}
