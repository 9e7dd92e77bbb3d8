// The start: plays one session of the game as the Unity player, the physics engine and the player would,
// printing the log and the texts of each window as it is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays a scripted session through Host: boot, ads, firing a top, then one won battle and one lost
/// battle.
/// </summary>
static class Program
{
    /// <summary>
    /// Holds the windows seen in the previous frame, so Frames prints a window only in the frame it
    /// appears.
    /// </summary>
    static readonly HashSet<Window> s_shown = new HashSet<Window>();
    static string s_scene;

    static void Say(string what) => Console.WriteLine("\n> " + what);

    /// <summary>Runs frames, printing each scene loaded and each window that came up with its texts.</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frames();
            // The scene name is printed only when it changes between frames.
            if (s_scene != SceneManager.GetActiveScene().name)
                Console.WriteLine("[scene] " + (s_scene = SceneManager.GetActiveScene().name));
            Window[] showing = Scenes.Shown();
            foreach (Window w in showing.Where(w => !s_shown.Contains(w)))
            {
                GComponent pane = w.contentPane;
                Console.WriteLine("[window] " + pane.name + ": " + string.Join(", ", Enumerable.Range(0, pane.numChildren)
                    .Select(pane.GetChildAt).OfType<GTextField>().Select(t => t.name + "=" + t.text)));
            }
            s_shown.Clear();
            s_shown.UnionWith(showing);
        }
    }

    /// <summary>The enemy and the player collide, and the enemy is pushed out over the arena's edge.</summary>
    static void PushOut(GameObject enemy, GameObject player, GameObject edge)
    {
        // The contact point is the midpoint of the two bodies; for example, (0,0.5,1) and
        // (0,0.5,-1) give (0,0.5,0).
        Host.Collide(enemy, player, (enemy.transform.position + player.transform.position) / 2);
        Frames(5);
        // The edge trigger comes five frames after the hit, and twenty more frames run before the
        // enemy and kill totals are printed.
        Host.Trigger(enemy, edge);
        Frames(20);
        Console.WriteLine("enemies left " + GameMainUI.GetInstance().enemy_total_number + ", kills " + GameMainUI.GetInstance().fire_enemy_number);
    }

    static void Battle(bool revive)
    {
        // The battle scene gets a few frames to build and start before its tagged objects are
        // looked up.
        Frames(3);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject edge = GameObject.FindGameObjectWithTag("edge");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        Frames(120);
        Say("an enemy hits the player and is pushed out of the arena");
        // Only the first enemy is pushed out before the player falls; the others wait for the
        // revived battle.
        PushOut(enemies[0], player, edge);
        Say("the player falls on the plane");
        Host.Collide(player, GameObject.FindGameObjectWithTag("plane"), player.transform.position);
        Frames(2);
        if (!revive)
        {
            Say("FailedUI: exit");
            Scenes.Click(GameMainUI.gcom_failedui, "btn_exit");
            Frames(3);
            return;
        }
        Say("FailedUI: revive through a rewarded video");
        Scenes.Click(GameMainUI.gcom_failedui, "btn_ads");
        Frames(3);
        Console.WriteLine("player back at " + player.transform.position + ", battle on: " + InputManager.GetInstance().isBattle);
        foreach (GameObject enemy in enemies.Skip(1))
        {
            Say("the player hits " + enemy.name + " out of the arena");
            PushOut(enemy, player, edge);
        }
        Say("SuccessUI: exit");
        Scenes.Click(GameMainUI.gcom_successui, "btn_exit");
        Frames(3);
    }

    static void Main()
    {
        Scenes.Register();
        // Sets the device attitude that Host reports for the gyro: 20° about x and 30° about y.
        Host.gyroAttitude = Quaternion.Euler(20, 30, 0);
        Say("boot: scene 0");
        SceneManager.LoadScene(0);
        Frames(60);
        Console.WriteLine("camera forward " + Camera.main.transform.forward + ", arrow shown: " + Host.FindAll<GameManageer>()[0].Arrow.activeSelf
            + ", camera feed " + Host.FindAll<RectTransform>()[0].sizeDelta.x + "x" + Host.FindAll<RectTransform>()[0].sizeDelta.y);

        Say("banner, interstitial and a test event");
        AdsManager.Instance.UI_ShowBanner();
        Frames(2);
        AdsManager.Instance.UI_HideBanner();
        AdsManager.Instance.UI_ShowIntersitial();
        Frames(2);
        AdsManager.Instance.UI_SendTestEvent();

        TouchManager touch = Host.FindAll<TouchManager>()[0];
        Say("next top, fire, change");
        touch.OnADdBall();
        touch.OnFire();
        Frames(30);
        // The last Rigidbody found is taken to be the top that was just fired.
        Rigidbody fired = Host.FindAll<Rigidbody>().Last();
        Console.WriteLine("the fired top flies at " + fired.velocity + ", now at " + fired.transform.position);
        touch.OnChange();
        Frames(2);
        // tuoluo_index minus one is printed as the top now held.
        Console.WriteLine("holding tuoluo" + (touch.tuoluo_index - 1) + ", battle button shown: " + touch.battle.activeSelf);

        Say("enter the battle");
        touch.OnEnterBattle();
        Battle(true);

        Say("second battle");
        // The TouchManager is found again because the success exit loaded ARCamera anew, and the
        // earlier one belonged to the scene that was left.
        Host.FindAll<TouchManager>()[0].OnEnterBattle();
        Battle(false);
        // The second battle never reaches SuccessUI, so SuccessUI does not add its kills to the
        // trophies.
        Console.WriteLine("trophies saved: " + MoneyDataChange.OnGetTotalReward());
    }
}
