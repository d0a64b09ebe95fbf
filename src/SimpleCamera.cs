using UnityEngine;

public class SimpleCamera : MonoBehaviour {

    public GameObject player;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Follows on X and Z, three units behind, and the height stays fixed.
        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z - 3);
	}
}
