/*
 * On contact with an object named "Cube", pushes this body with impulse 5 along the flat direction
 * from the contact point to its own position.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "Cube")
        {
            Debug.Log(" collision99 ==" + collision.contacts[0].point+"     "+transform.position);
            Vector3 vec = transform.position - collision.contacts[0].point;
            vec.y = 0;
            int speed = 5;
            transform.GetComponent<Rigidbody>().AddForce(vec.normalized * speed, ForceMode.Impulse);
        }
    }
}
