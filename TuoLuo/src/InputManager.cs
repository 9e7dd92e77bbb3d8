using UnityEngine;

/// <summary>
/// Battle scene input state: isBattle is on while a battle runs.
/// </summary>
public class InputManager : MonoBehaviour
{
    private static InputManager instance;
    public static InputManager GetInstance()
    {
        return instance;
    }

    public bool isBattle;

    void Awake()
    {
        instance = this;
    }
}
