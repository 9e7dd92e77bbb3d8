/*
 * Places a target at a random point around the main camera at startup. After each frame's updates,
 * it shows an arrow only while the target lies more than 20 degrees off the camera's forward
 * direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManageer : MonoBehaviour
{
    public Transform Target;
    public GameObject Arrow;

    public float Distance = 5;

    public float YRange = .3f;
    // Start is called before the first frame update
    void Start()
    {
        SpawnSprite();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        UpdateArrow();
    }

    void UpdateArrow() {
        float angle = Vector3.Angle(Camera.main.transform.forward, Target.position - Camera.main.transform.position);
        if (angle > 20) {
            Arrow.SetActive(true);
            Arrow.transform.up = -(Target.position - Camera.main.transform.position - Camera.main.transform.forward);
        } else {
            Arrow.SetActive(false);
        }
    }

    public void SpawnSprite() {
        Vector3 dir = Random.onUnitSphere;
        // Scaling y by YRange keeps the target near the horizon. The vector is not renormalized,
        // so with the default 0.3 a straight-up direction lands only 1.5 units above the camera
        // rather than 5.
        dir.y *= YRange;
        Target.position = dir * Distance + Camera.main.transform.position;
        Target.LookAt(Camera.main.transform);
    }

}
