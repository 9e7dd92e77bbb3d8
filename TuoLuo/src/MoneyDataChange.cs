using UnityEngine;

/// <summary>
/// Reads and changes the saved gold and trophy totals.
/// </summary>
public static class MoneyDataChange
{
    public static int OnGetTotalGold()
    {
        return PlayerPrefs.GetInt(DataInfos.Player_total_gold);
    }

    public static int OnGetTotalReward()
    {
        return PlayerPrefs.GetInt(DataInfos.Player_total_reward);
    }

    public static void OnRewardChange(int number)
    {
        PlayerPrefs.SetInt(DataInfos.Player_total_reward, OnGetTotalReward() + number);
    }
}
