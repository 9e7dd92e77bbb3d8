using System;
using System.IO;
using System.Reflection;
using DorriLix;
using DorriLix.Internal;
using DorriLix.Internal.Ads;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world: the engine reset, the library's and the game's statics cleared,
/// the scenes registered as the start does.
/// </summary>
public abstract class World
{
    protected World()
    {
        Host.Reset();
        foreach (Type type in new[] { typeof(FancyAds), typeof(AdsEvents), typeof(DorriLixSDK), typeof(AdsServerConfig), typeof(UnityThreadDispatcher), typeof(Messenger), typeof(GameMainUI), typeof(InitData) })
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(null);
                MethodInfo clear = value?.GetType().GetMethod("Clear", Type.EmptyTypes);
                if (clear != null)
                    clear.Invoke(value, null);
                else if (!field.IsInitOnly && !field.IsLiteral)
                    field.SetValue(null, null);
            }
        FancyAds.autoLoad = FancyAds.activeOnServer = true;
        Scenes.Register();
    }

    /// <summary>Runs run while the config server answers with change applied to its config.json.</summary>
    protected static void WithServerConfig(Func<string, string> change, Action run)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "config.json"), config = File.ReadAllText(file);
        File.WriteAllText(file, change(config));
        try
        {
            run();
        }
        finally
        {
            File.WriteAllText(file, config);
        }
    }

    protected static string AdsOff(string config) => config.Replace("\"ads_enabled\": 1", "\"ads_enabled\": 0");

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    /// <summary>Boots from scene 0 through the splash and the web camera to ARCamera.</summary>
    protected static void Boot()
    {
        SceneManager.LoadScene(0);
        Host.Frames(60);
    }

    protected static void EnterBattle()
    {
        Boot();
        Host.FindAll<TouchManager>()[0].OnEnterBattle();
        Host.Frames(3);
    }

    protected static void Fall() => Host.Collide(Tagged("Player"), Tagged("plane"), Tagged("Player").transform.position);

    protected static string Text(Window window, string field) => window.contentPane.GetChild(field).asTextField.text;
}
