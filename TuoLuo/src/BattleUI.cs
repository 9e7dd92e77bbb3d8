/*
 * Full-screen FairyGUI battle HUD. Each frame it copies the enemies-left and kill counts from
 * GameMainUI into two text fields. The guide graphic is hidden on show when player_level is above
 * 3, and otherwise on the first click.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;


/// <summary>
/// BattleUI
/// </summary>
public class BattleUI : Window
{
	private GTextField txt_jisha;
	private GTextField txt_duishou;
	
	public BattleUI()
	{
	}
	
	protected override void OnInit()
	{
		// Scales for a 1080x1920 design on GRoot, which all windows share.
		GRoot.inst.SetContentScaleFactor(1080, 1920, UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
		contentPane = UIPackage.CreateObject("TuoLuo", "BattleUI").asCom;
		GRoot.inst.AddChild(this);
		MakeFullScreen();
		AddRelation(GRoot.inst, RelationType.Size);
		sortingOrder = 1;

		txt_jisha = contentPane.GetChild("txt_jisha").asTextField;
		txt_duishou = contentPane.GetChild("txt_duishou").asTextField;

	}

	protected override void OnShown()
	{
        if (GameMainUI.GetInstance().playerDatas.player_level > 3)
        {
			contentPane.GetChild("guide").visible = false;
		}
	}

	protected override void OnUpdate()
    {
		// Refreshed every frame, not only when the counts change.
		txt_duishou.text = GameMainUI.GetInstance().enemy_total_number+"";
		txt_jisha.text = GameMainUI.GetInstance().fire_enemy_number+"";
        if (Input.GetMouseButtonDown(0))
        {
			contentPane.GetChild("guide").visible = false;
		}
    }

}
