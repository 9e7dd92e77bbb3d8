/*
 * Loads three JSON config tables from Resources into static dictionaries keyed by ID and writes
 * default PlayerPrefs values. Each table loads only while its dictionary is empty, so repeat calls
 * of OnInitData add nothing. A default is written only when its key is missing, so saved progress
 * is kept. Every file is deserialized as JsonConfigs, and only the list named after that file is
 * read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class InitData : MonoBehaviour
{

    /// <summary>
    /// Static, so the tables stay filled across scene loads for the life of the process.
    /// </summary>
    public static Dictionary<int, NameBase> cfg_nameBase_list = new Dictionary<int, NameBase>();
    public static Dictionary<int, TuoLuoBase> cfg_tuoluobase_list = new Dictionary<int, TuoLuoBase>();
    public static Dictionary<int, SceneBase> cfg_scenebase_list = new Dictionary<int, SceneBase>();

    //初始化所有的JSON数据
    public static void OnInitData()
    {
        if (cfg_nameBase_list.Count == 0)
        {
            TextAsset textAsset = Resources.Load("DataConfigs/NameBase", typeof(TextAsset)) as TextAsset;
            if (textAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(textAsset.text);

                // The NameBase file must hold a top-level NameBase array; for this file the other
                // lists are left unread.
                foreach (NameBase nameBase in configs.NameBase)
                {
                    // Dictionary.Add throws on a repeated key, so IDs must be unique within each
                    // file.
                    cfg_nameBase_list.Add(nameBase.ID, nameBase);
                }
            }
        }


        if (cfg_tuoluobase_list.Count == 0)
        {
            TextAsset textAsset = Resources.Load("DataConfigs/TuoLuoBase", typeof(TextAsset)) as TextAsset;
            if (textAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(textAsset.text);

                foreach (TuoLuoBase tuoluoBase in configs.TuoLuoBase)
                {
                    cfg_tuoluobase_list.Add(tuoluoBase.ID, tuoluoBase);
                    // Each item gets its own key, e.g. ID 2 gives "TuoLuoData2", which starts at
                    // 0.
                    if (!PlayerPrefs.HasKey(DataInfos.TuoLuoData + tuoluoBase.ID))
                    {
                        PlayerPrefs.SetInt(DataInfos.TuoLuoData + tuoluoBase.ID, 0);
                    }
                }
            }

        }

        if (cfg_scenebase_list.Count == 0)
        {
            TextAsset textAsset = Resources.Load("DataConfigs/SceneBase", typeof(TextAsset)) as TextAsset;
            if (textAsset.text != null)
            {
                JsonConfigs configs = JsonConvert.DeserializeObject<JsonConfigs>(textAsset.text);

                foreach (SceneBase sceneBase in configs.SceneBase)
                {
                    cfg_scenebase_list.Add(sceneBase.ID, sceneBase);
                    // The per-scene keys "SceneSelect"+ID are separate from the plain SceneSelect
                    // key set below.
                    if (!PlayerPrefs.HasKey(DataInfos.SceneSelect + sceneBase.ID))
                    {
                        PlayerPrefs.SetInt(DataInfos.SceneSelect + sceneBase.ID, 0);
                    }
                }
            }

        }

        // The selected item and the selected scene both default to ID 1.
        if (!PlayerPrefs.HasKey(DataInfos.TuoLuoSelect))
        {
            PlayerPrefs.SetInt(DataInfos.TuoLuoSelect, 1);
        }
        if (!PlayerPrefs.HasKey(DataInfos.SceneSelect))
        {
            PlayerPrefs.SetInt(DataInfos.SceneSelect, 1);
        }
        if (!PlayerPrefs.HasKey(DataInfos.Player_total_gold))
        {
            PlayerPrefs.SetInt(DataInfos.Player_total_gold, 0);
        }
        if (!PlayerPrefs.HasKey(DataInfos.Player_total_reward))
        {
            PlayerPrefs.SetInt(DataInfos.Player_total_reward, 0);
        }
        if (!PlayerPrefs.HasKey(DataInfos.Player_Name))
        {
            PlayerPrefs.SetString(DataInfos.Player_Name, "输入名字");
        }
        if (!PlayerPrefs.HasKey(DataInfos.Player_level))
        {
            PlayerPrefs.SetInt(DataInfos.Player_level, 1);
        }
    }


}



//名字
public class NameBase
{
    /// <summary>
    /// Json.NET fills these properties from JSON keys matched by name, ignoring case by default.
    /// </summary>
    public int ID { get; set; }
    public string Name_zh { get; set; }
}

//托螺
public class TuoLuoBase
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Name_icon { get; set; }
    public int Price { get; set; }
}

//场景
public class SceneBase
{
    public int ID { get; set; }
    public string Name { get; set; }
    public string Icon { get; set; }
    public int Price { get; set; }
}

//JSON文件
public class JsonConfigs
{
    public List<NameBase> NameBase { get; set; }
    public List<TuoLuoBase> TuoLuoBase { get; set; }
    public List<SceneBase> SceneBase { get; set; }
}
