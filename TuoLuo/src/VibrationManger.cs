/*
 * Lazily created singleton that vibrates the device once through Handheld.Vibrate on each
 * TriggerVibrate call.
 */
using UnityEngine;

public class VibrationManger
{
    private static VibrationManger instance;
    public static VibrationManger GetInstance()
    {
        if (instance == null)
        {
            instance = new VibrationManger();
        }
        return instance;
    }

    public void TriggerVibrate()
    {
        Handheld.Vibrate();
    }
}
