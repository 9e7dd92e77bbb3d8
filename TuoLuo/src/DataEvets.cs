/*
 * Messenger event names for rewarded-video outcomes; each value equals its field name.
 */
using UnityEngine;


public static class DataEvets
{
    //观看视频
    public static string ads_rewardVideo_fuhuo= "ads_rewardVideo_fuhuo";//复活
    public static string ads_rewardVideo_gold = "ads_rewardVideo_gold";//领取金币
    public static string ads_rewardVideo_shop = "ads_rewardVideo_shop";//商城购买
}
