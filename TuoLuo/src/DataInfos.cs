/*
 * PlayerPrefs key names. TuoLuoData and SceneSelect also act as prefixes with a config ID
 * appended, e.g. "TuoLuoData3".
 */
using UnityEngine;

//本地存档信息
public static class DataInfos
{
    public static string TuoLuoData = "TuoLuoData";
    public static string TuoLuoSelect = "TuoLuoSelect";
    public static string SceneSelect = "SceneSelect";

    public static string Player_total_gold = "Player_total_gold";
    public static string Player_total_reward = "Player_total_reward";
    public static string Player_Name = "Player_Name";
    public static string Player_level = "Player_level";
}
