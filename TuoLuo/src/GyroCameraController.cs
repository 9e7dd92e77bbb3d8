using UnityEngine;

public class GyroCameraController : MonoBehaviour
{
    public bool IsDebug;
    public Vector3 DebugRotation;
    private Gyroscope gyro;
    // Quaternion.Euler(90, 0, 0)标识将摄像机转到Vector.forward
    private Quaternion cameraBase = Quaternion.Euler(90, 0, 0);
    // Start is called before the first frame update
    void Start()
    {
        gyro = Input.gyro;
        gyro.enabled = true;
        Debug.Log(gyro.attitude);
        // The editor has no gyroscope, so there the inspector's DebugRotation drives the camera;
        // this overrides any IsDebug value set in the inspector.
        IsDebug = Application.isEditor;
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion rot =IsDebug? Quaternion.Euler(DebugRotation):ConvertRotation(gyro.attitude); 
        // The base rotation goes on the left so the attitude is read relative to the camera turned
        // to forward.
        transform.rotation = cameraBase * rot;

    }
    /// <summary>
    /// 右手坐标系到左手坐标系
    /// </summary>
    private static Quaternion ConvertRotation(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
}
