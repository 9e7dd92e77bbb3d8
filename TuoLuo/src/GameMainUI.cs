/*
 * Sets up each battle: it loads the UI package, reads the saved level, counts the enemies and
 * remembers the player's start pose for OnPlayer. The window references are static, so windows
 * built in one battle are reused by the next. The level is reported to AdsManager as a string when
 * the battle starts and when it is failed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FairyGUI;

/// <summary>
/// Battle scene controller: starts the battle and holds its windows, which are kept across battles.
/// </summary>
public class GameMainUI : MonoBehaviour
{
    private static GameMainUI instance;
    public static GameMainUI GetInstance()
    {
        return instance;
    }

    public static BattleUI gcom_battleui;
    public static FailedUI gcom_failedui;
    public static SuccessUI gcom_successui;
    private static Window gcom_tips;

    public PlayerData playerDatas;
    public GameObject player;
    public int enemy_total_number;
    public int fire_enemy_number;
    private Vector3 player_position;
    private Quaternion player_rotation;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        InitData.OnInitData();
        UIPackage.AddPackage("UI/TuoLuo");
        // A missing key reads as 0.
        playerDatas.player_level = PlayerPrefs.GetInt(DataInfos.Player_level);
        // Counted once, at start; a scene with three enemy-tagged objects starts
        // enemy_total_number at 3.
        enemy_total_number = GameObject.FindGameObjectsWithTag("enemy").Length;
        fire_enemy_number = 0;
        player_position = player.transform.position;
        player_rotation = player.transform.rotation;

        if (gcom_battleui == null)
        {
            gcom_battleui = new BattleUI();
        }
        gcom_battleui.Show();
        InputManager.GetInstance().isBattle = true;
        AdsManager.Instance.OnGameStarted(playerDatas.player_level + "");
    }

    /// <summary>
    /// Puts the player back where it started, still and active.
    /// </summary>
    public void OnPlayer()
    {
        player.transform.position = player_position;
        player.transform.rotation = player_rotation;
        // Clearing the velocity stops the player from carrying its earlier speed into the restored
        // position.
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        player.SetActive(true);
    }

    public void OnFailBackHome()
    {
        AdsManager.Instance.OnGameFailed(playerDatas.player_level + "");
        SceneManager.LoadScene("ARCamera");
    }

    /// <summary>
    /// Shows msg to the player for two seconds.
    /// </summary>
    public void OnSendTips(string msg)
    {
        if (gcom_tips == null)
        {
            gcom_tips = new Window();
            gcom_tips.contentPane = UIPackage.CreateObject("TuoLuo", "TipsUI").asCom;
        }
        gcom_tips.contentPane.GetChild("txt_tips").asTextField.text = msg;
        gcom_tips.Show();
        // The tips are hidden by method name through MonoBehaviour.Invoke, so OnHideTips must keep
        // this name.
        Invoke("OnHideTips", 2f);
    }

    void OnHideTips()
    {
        gcom_tips.Hide();
    }
}
