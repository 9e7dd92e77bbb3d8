/*
 * Treats the player touching "plane" as a loss: it hides the HUD if shown, creates FailedUI on
 * first use, shows it and stops camera follow.
 */
using UnityEngine;

public class PlayerCollerTag : MonoBehaviour
{

    void OnCollisionEnter(Collision collision)
    {

        if (collision.collider.tag == "plane")
        {
            if (GameMainUI.gcom_battleui != null&& GameMainUI.gcom_battleui.isShowing)
            {
                GameMainUI.gcom_battleui.Hide();
            }

            if (GameMainUI.gcom_failedui == null)
            {
                GameMainUI.gcom_failedui = new FailedUI();
            }

            GameMainUI.gcom_failedui.Show();
            CameraManage.GetInstance().isFollowPlayer = false;
        }

    }
}
