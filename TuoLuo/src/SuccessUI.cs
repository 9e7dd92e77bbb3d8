/*
 * Victory window. On its first show it builds its pane from the TuoLuo package over the whole
 * screen. Each time it is shown, it adds this battle's kills to the saved trophies and ends the
 * battle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FairyGUI;

/// <summary>
/// SuccessUI
/// </summary>
public class SuccessUI : Window
{
	private GButton btn_exit;
	private GTextField txt_jiangbei;
	private GTextField txt_jisha;

	protected override void OnInit()
	{
		GRoot.inst.SetContentScaleFactor(1080, 1920, UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
		contentPane = UIPackage.CreateObject("TuoLuo", "SuccessUI").asCom;
		GRoot.inst.AddChild(this);
		MakeFullScreen();
		AddRelation(GRoot.inst, RelationType.Size);
		sortingOrder = 1;

		btn_exit = contentPane.GetChild("btn_exit").asButton;
		txt_jiangbei = contentPane.GetChild("txt_jiangbei").asTextField;
		txt_jisha = contentPane.GetChild("txt_jisha").asTextField;

		// The battle window is hidden as well before ARCamera loads.
		btn_exit.onClick.Add(() =>
		{
			GameMainUI.gcom_battleui.Hide();
			Hide();
			SceneManager.LoadScene("ARCamera");
		});
	}

	/// <summary>
	/// Adds the kills to the trophies, shows both, and ends the battle.
	/// </summary>
	protected override void OnShown()
	{
		// Applied at every show: with 3 kills and 5 saved trophies, 8 is saved and displayed.
		MoneyDataChange.OnRewardChange(GameMainUI.GetInstance().fire_enemy_number);
		txt_jiangbei.text = MoneyDataChange.OnGetTotalReward()+"";
		txt_jisha.text = GameMainUI.GetInstance().fire_enemy_number+"";
		InputManager.GetInstance().isBattle=false;
		AdsManager.Instance.OnGameFinished(GameMainUI.GetInstance().playerDatas.player_level+"");
	}
}
