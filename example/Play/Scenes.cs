// The host's part: the scenes as the Unity project holds them (the scene files are not written), with the
// inspector values the scripts expect, and the device this runs as.
using System.Collections.Generic;
using System.Linq;
using AdNetwork;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code with the fields the scripts read, and sets up the device that the
/// session runs on.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes, starts the config server the ad settings name, and sets up a phone
    /// with a back camera (the feed turned 90°) whose permission is granted.</summary>
    public static void Register()
    {
        // Index 0 is Boot, so Program's LoadScene(0) starts with only an AdsManager.
        Host.AddScene("Boot", 0, () => new GameObject("AdsManager").AddComponent<AdsManager>());
        Host.AddScene("WebCamera", 1, () => new GameObject("CameraImage").AddComponent<RawImage>().gameObject.AddComponent<WebCamera>());
        Host.AddScene("ARCamera", 2, BuildARCamera);
        Host.AddScene("Battle", 3, BuildBattle);
        string settings = ((TextAsset)Resources.Load("DorriLixSettings")).text;
        // The config server is started at the URL that the same DorriLixSettings names, which is
        // the address AdsServerConfig requests.
        ConfigServer.Start(JsonUtility.FromJson<Dictionary<string, object>>(settings)["ConfigServerUrl"].ToString());
        // The device has Back Camera as its only camera, its video turned 90°, and its permission
        // already granted.
        Host.cameraNames = new[] { "Back Camera" };
        Host.videoRotationAngle = 90;
        Host.cameraAuthorized = true;
    }

    static GameObject Camera()
    {
        // The MainCamera tag is what makes this camera Camera.main.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera;
    }

    static void BuildARCamera()
    {
        GameObject camera = Camera();
        camera.AddComponent<GyroCameraController>();
        GameObject background = new GameObject("CameraBackground");
        background.AddComponent<RawImage>();
        background.AddComponent<RectTransform>();
        background.AddComponent<WebCameraBackground>();
        TouchManager touch = new GameObject("TouchManager").AddComponent<TouchManager>();
        // The camera's transform is given to TouchManager as Dir, and a bare object serves as its
        // battle button.
        touch.Dir = camera.transform;
        touch.battle = new GameObject("btn_battle");
        GameManageer game = new GameObject("GameManageer").AddComponent<GameManageer>();
        // GameManageer gets empty Target and Arrow objects; Program prints whether Arrow is active
        // after boot.
        game.Target = new GameObject("Target").transform;
        game.Arrow = new GameObject("Arrow");
    }

    static GameObject Body(string name, string tag, Vector3 position)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        body.AddComponent<Rigidbody>();
        body.AddComponent<SphereCollider>();
        return body;
    }

    static void BuildBattle()
    {
        GameObject camera = Camera();
        // With the player at (0,0.5,-1), CameraManage keeps an offset of (0,2.5,-3) from it.
        camera.transform.position = new Vector3(0, 3, -4);
        camera.AddComponent<CameraManage>();
        GameMainUI ui = new GameObject("GameMainUI").AddComponent<GameMainUI>();
        ui.playerDatas = ScriptableObject.CreateInstance<PlayerData>();
        ui.playerDatas.pengzhuang_huohua = (GameObject)Resources.Load("pengzhuang_huohua");
        ui.playerDatas.shengli = (GameObject)Resources.Load("shengli");
        // The player and the enemies are spheres with a Rigidbody and a SphereCollider, built by
        // Body.
        ui.player = Body("Player", "Player", new Vector3(0, 0.5f, -1));
        ui.player.AddComponent<PlayerCollerTag>();
        new GameObject("InputManager").AddComponent<InputManager>();
        for (int i = 0; i < 3; i++)
            Body("Enemy" + i, "enemy", new Vector3(i - 1, 0.5f, 1)).AddComponent<MoveEnemy>();
        TestSize size = new GameObject("Waypoints").AddComponent<TestSize>();
        size.list_vec = new List<Vector3>();
        for (int i = 0; i < 16; i++)
        {
            Transform point = new GameObject("Point" + i).transform;
            point.SetParent(size.transform);
            // Places sixteen points every 22.5° on a circle of radius 1.5 around Waypoints; point
            // 4 lies at 90°, at (1.5,0,0).
            point.localPosition = Quaternion.Euler(0, i * 22.5f, 0) * Vector3.forward * 1.5f;
        }
        // Program.Battle finds these two objects by their plane and edge tags.
        new GameObject("Plane") { tag = "plane" }.AddComponent<Collider>();
        new GameObject("Edge") { tag = "edge" }.AddComponent<Collider>();
    }

    /// <summary>The player clicks a window's button.</summary>
    public static void Click(Window window, string button) => window.contentPane.GetChild(button).asButton.onClick.Call();

    /// <summary>The windows on screen now.</summary>
    public static Window[] Shown() => Enumerable.Range(0, GRoot.inst.numChildren).Select(GRoot.inst.GetChildAt).OfType<Window>().ToArray();
}
