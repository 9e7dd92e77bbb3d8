using UnityEngine;

/// <summary>
/// Moves forward along local z at one unit per second regardless of frame rate.
/// </summary>
public class SpeedMove : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

        transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime);
    }
}
