/*
 * Failure window shown when the player drops off the arena. Each showing displays gold, adds the
 * kill count to the reward total and shows the new total. The ad button asks AdsManager for a
 * rewarded video; its success broadcast runs OnFuHuo, which removes that credit and restores the
 * player, camera follow, battle input and the HUD. Exit requests a fullscreen video and returns
 * home.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

/// <summary>
/// FailedUI
/// </summary>
public class FailedUI : Window
{
	private GButton btn_ads;
	private GButton btn_exit;
	private GTextField txt_gold;
	private GTextField txt_jiangbei;
	private GTextField txt_jisha;
	
	public FailedUI()
	{
	}

	private static EventCallback0 ei;

	protected override void OnInit()
	{
		GRoot.inst.SetContentScaleFactor(1080, 1920, UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
		contentPane = UIPackage.CreateObject("TuoLuo", "FailedUI").asCom;
		GRoot.inst.AddChild(this);
		MakeFullScreen();
		AddRelation(GRoot.inst, RelationType.Size);
		sortingOrder = 1;

		btn_ads = contentPane.GetChild("btn_ads").asButton;
		btn_exit = contentPane.GetChild("btn_exit").asButton;
		txt_gold = contentPane.GetChild("txt_gold").asTextField;
		txt_jiangbei = contentPane.GetChild("txt_jiangbei").asTextField;
		txt_jisha = contentPane.GetChild("txt_jisha").asTextField;


        //复活
		btn_ads.onClick.Add(()=> {
            AdsManager.Instance.GameShowReward(DataEvets.ads_rewardVideo_fuhuo);
        });

		btn_exit.onClick.Add(() =>
		{
			OnBackHome();
		});
		// Connects the revive broadcast from AdsManager to OnFuHuo.
		Messenger.AddListener(DataEvets.ads_rewardVideo_fuhuo, OnFuHuo);
	}
	

	void OnFuHuo()
    {
		// The battle goes on, so the kills credited when it failed are taken back until it ends.
		MoneyDataChange.OnRewardChange(-GameMainUI.GetInstance().fire_enemy_number);
		GameMainUI.GetInstance().OnPlayer();
		CameraManage.GetInstance().isFollowPlayer = true;
		InputManager.GetInstance().isBattle=true;
		GameMainUI.gcom_battleui.Show();
		Hide();
	}
	protected override void OnShown()
	{
		// Runs on every showing; a revive has taken back the kills credited by the last one.
		OnNumber();
		// Battle input stays off while this window is up; OnFuHuo turns it back on.
		InputManager.GetInstance().isBattle=false;
	}

	void OnNumber()
    {
		txt_gold.text = MoneyDataChange.OnGetTotalGold()+"";
		// Example: 5 kills with a total of 20 shows 25, and a revive brings it back to 20.
		MoneyDataChange.OnRewardChange(GameMainUI.GetInstance().fire_enemy_number);
		txt_jiangbei.text = MoneyDataChange.OnGetTotalReward()+"";
		txt_jisha.text = GameMainUI.GetInstance().fire_enemy_number+"";
	}
	void OnBackHome()
    {
		AdsManager.Instance.UI_ShowFullscreenVideo();
		// Only requests the ad; going home and hiding happen whether or not one was shown.
		GameMainUI.GetInstance().OnFailBackHome();
		Hide();
    }

}
