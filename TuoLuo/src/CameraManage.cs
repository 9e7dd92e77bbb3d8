using UnityEngine;

/// <summary>
/// Battle camera: keeps its starting offset from the player while isFollowPlayer is on.
/// </summary>
public class CameraManage : MonoBehaviour
{
    private static CameraManage instance;
    public static CameraManage GetInstance()
    {
        return instance;
    }

    public bool isFollowPlayer = true;
    private Vector3 offset;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        offset = transform.position - GameMainUI.GetInstance().player.transform.position;
    }

    void LateUpdate()
    {
        if (isFollowPlayer)
        {
            transform.position = GameMainUI.GetInstance().player.transform.position + offset;
        }
    }
}
