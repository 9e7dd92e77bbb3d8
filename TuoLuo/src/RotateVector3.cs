/*
 * Spins the object each frame by vec degrees, around world axes in the "Battle" scene and local
 * axes elsewhere, so the speed depends on frame rate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateVector3 : MonoBehaviour
{

    public Vector3 vec;

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "Battle")
        {
            transform.Rotate(vec, Space.World);
        }
        else
        {
            transform.Rotate(vec, Space.Self);
        }
    }
}
