/*
 * Asset created from the Create menu that holds effect prefabs and tuning values;
 * GameMainUI.playerDatas reads the level and effect fields by these names.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "PlayerData", menuName = "Assets/Data/playerdata")]
public class PlayerData:ScriptableObject
{
    [Header("特效")]
    public GameObject difang_tuowei;//地方拖尾
    public GameObject pengzhuang_huohua;//碰撞火花
    public GameObject wofang_tuowei;//我方拖尾

    public GameObject shengli;//胜利

    //****************游戏数据配置************************
    public int player_level = 1;
    public int single_gold = 500;//单一金币小游戏
}
