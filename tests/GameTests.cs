using UnityEngine;
using Xunit;

public class GameTests : World
{
    /// <summary>
    /// A tolerance of 1e-3 absorbs float error from rotations and from 0.866 written for the cosine
    /// of 30 degrees in expected vectors.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-3f;

    [Fact]
    public void InitDataLoadsTheTablesOnceAndSeedsOnlyMissingSaves()
    {
        // Level 4 is saved before init so the test can show that seeding leaves an existing key
        // alone.
        PlayerPrefs.SetInt(DataInfos.Player_level, 4);
        InitData.OnInitData();
        // A second call must not load the tables again: had it appended, the count below would be
        // 6 rather than 3.
        InitData.OnInitData();
        Assert.Equal(3, InitData.cfg_tuoluobase_list.Count);
        Assert.Equal("疾风", InitData.cfg_nameBase_list[1].Name_zh);
        Assert.Equal(800, InitData.cfg_scenebase_list[2].Price);
        Assert.True(PlayerPrefs.HasKey("TuoLuoData3") && PlayerPrefs.HasKey("SceneSelect3"));
        // SceneSelect was not saved before, so this value comes from seeding.
        Assert.Equal(1, PlayerPrefs.GetInt(DataInfos.SceneSelect));
        Assert.Equal(4, PlayerPrefs.GetInt(DataInfos.Player_level));
    }

    [Fact]
    public void BootShowsTheSplashAndTheWebCameraWaitsForPermission()
    {
        // With the permission refused the game waits in WebCamera, and granting it lets later
        // frames move on to ARCamera with one camera playing.
        Host.cameraAuthorized = false;
        Boot();
        Assert.Contains("[AdsPlugin] splash shown: splash", Host.log);
        Assert.Equal("WebCamera", Scene);
        Host.cameraAuthorized = true;
        Host.Frames(10);
        Assert.Equal("ARCamera", Scene);
        Assert.Equal(1, Host.camerasPlaying);
    }

    [Fact]
    public void BootGoesOnWhenTheServerTurnsAdsOff()
    {
        // Even when the server reply turns ads off, boot must still end in ARCamera.
        WithServerConfig(AdsOff, Boot);
        Assert.Equal("ARCamera", Scene);
    }

    [Fact]
    public void TheCameraBackgroundTurnsA90DegreeFeed()
    {
        Boot();
        RectTransform rect = Host.FindAll<RectTransform>()[0];
        Assert.Equal((1920f, 1080f), (rect.sizeDelta.x, rect.sizeDelta.y));
        // Turning (1,0,0) into (0,-1,0) means the background's local rotation is -90 degrees about
        // z, so the 1920 by 1080 image is shown turned.
        Assert.True(Near(rect.gameObject.transform.localRotation * new Vector3(1, 0, 0), new Vector3(0, -1, 0)));
        // Leaving for Battle must stop the webcam, so a frame later no camera is playing.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
        Host.Frames(1);
        Assert.Equal(0, Host.camerasPlaying);
    }

    [Fact]
    public void TheGyroCameraFollowsTheDeviceAndTheInspectorInTheEditor()
    {
        Host.gyroAttitude = Quaternion.Euler(30, 0, 0);
        Boot();
        // A plain copy of Euler(30,0,0) would aim forward at (0,-0.5,0.866), but the expected
        // (0,-0.866,0.5) points 60 degrees down, so this check also covers how the controller
        // turns the device attitude into a camera rotation.
        Assert.True(Near(Camera.main.transform.forward, new Vector3(0, -0.866f, 0.5f)));
        Host.isEditor = true;
        // In the editor the inspector's DebugRotation is used, and (-90,0,0) must end facing world
        // forward, where Euler(-90,0,0) applied by itself would face up.
        Host.AddScene("Editor", 4, () => new GameObject { tag = "MainCamera" }.AddComponent<GyroCameraController>().DebugRotation = new Vector3(-90, 0, 0));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Editor");
        Host.Frames(2);
        Assert.True(Near(Tagged("MainCamera").transform.forward, Vector3.forward));
    }

    [Fact]
    public void TheArrowShowsOnlyWhileTheTargetIsOffToTheSide()
    {
        Boot();
        GameManageer game = Host.FindAll<GameManageer>()[0];
        Transform camera = Camera.main.transform;
        // A target straight ahead of the camera hides the arrow, and the same target behind the
        // camera shows it.
        game.Target.position = camera.forward * 5;
        Host.Frames(1);
        Assert.False(game.Arrow.activeSelf);
        game.Target.position = camera.forward * -5;
        Host.Frames(1);
        Assert.True(game.Arrow.activeSelf);
    }

    [Fact]
    public void TouchManagerCyclesTheTopsFiresChangesAndEntersTheBattle()
    {
        Boot();
        TouchManager touch = Host.FindAll<TouchManager>()[0];
        Assert.True(touch.battle.activeSelf);
        // Fifteen presses go round the three tops five times, so the expected name and index test
        // the wrap-around and not just the first steps.
        for (int i = 0; i < 15; i++)
            touch.OnADdBall();
        Assert.Equal(("tuoluo1(Clone)", 2), (touch.Ball.name, touch.tuoluo_index));
        touch.OnFire();
        Host.Frames(30);
        // Thirty frames after the shot, some body with no parent must move at 5 units along Dir's
        // forward, so the fired top has been unparented.
        Assert.Contains(Host.FindAll<Rigidbody>(), body => body.transform.parent == null && Near(body.velocity, touch.Dir.forward * 5));
        touch.OnChange();
        touch.OnEnterBattle();
        Host.Frames(1);
        Assert.Contains("[AdsPlugin] fullscreen video shown: fullscreen_video", Host.log);
        Assert.Equal("Battle", Scene);
    }

    [Fact]
    public void BattleUICountsAndHidesItsGuideOnAClickOrAboveLevel3()
    {
        EnterBattle();
        // With one kill set, a frame later the battle UI must read 3 opponents and 1 kill.
        GameMainUI.GetInstance().fire_enemy_number = 1;
        Host.Frames(1);
        Assert.Equal(("3", "1"), (Text(GameMainUI.gcom_battleui, "txt_duishou"), Text(GameMainUI.gcom_battleui, "txt_jisha")));
        FairyGUI.GObject guide = GameMainUI.gcom_battleui.contentPane.GetChild("guide");
        Assert.True(guide.visible);
        // A single click hides the guide.
        Host.mouseButtonDown = true;
        Host.Frames(1);
        Assert.False(guide.visible);
        guide.visible = true;
        // With level 4 saved, reloading Battle hides the guide again without any click.
        PlayerPrefs.SetInt(DataInfos.Player_level, 4);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
        Host.Frames(2);
        Assert.False(guide.visible);
    }

    [Fact]
    public void EnemiesWanderAndOnlyThoseThePlayerHitOutCountAsKillsTheLastOpeningSuccessUI()
    {
        EnterBattle();
        GameObject player = Tagged("Player"), edge = Tagged("edge");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        Vector3 start = enemies[0].transform.position;
        // After 150 frames of wandering, the first enemy must have left its starting point.
        Host.Frames(150);
        Assert.False(Near(start, enemies[0].transform.position));
        Host.Collide(enemies[0], player, Vector3.zero);
        // A player hit sends the enemy back the way the player came, so the two velocities are
        // more than 170 degrees apart, and it vibrates the device once.
        Assert.True(Vector3.Angle(enemies[0].GetComponent<Rigidbody>().velocity, player.GetComponent<Rigidbody>().velocity) > 170);
        Assert.Equal(1, Host.vibrations);
        // The first enemy leaves over the edge after a player hit, and the second after being hit
        // only by the third; both disappear, but only the first counts as a kill, leaving 1 enemy
        // and 1 kill.
        Host.Trigger(enemies[0], edge);
        Host.Collide(enemies[1], enemies[2], Vector3.zero);
        Host.Trigger(enemies[1], edge);
        Host.Frames(20);
        Assert.False(enemies[0].activeSelf || enemies[1].activeSelf);
        Assert.Equal((1, 1), (GameMainUI.GetInstance().enemy_total_number, GameMainUI.GetInstance().fire_enemy_number));
        // Knocking out the last enemy opens the success UI with 2 kills and 2 trophies, ends the
        // battle input and reports level 1 finished.
        Host.Collide(enemies[2], player, Vector3.zero);
        Host.Trigger(enemies[2], edge);
        Assert.True(GameMainUI.gcom_successui.isShowing);
        Assert.Equal(("2", "2"), (Text(GameMainUI.gcom_successui, "txt_jisha"), Text(GameMainUI.gcom_successui, "txt_jiangbei")));
        Assert.False(InputManager.GetInstance().isBattle);
        Assert.Contains("[AdsPlugin] level finished: 1", Host.log);
        Scenes.Click(GameMainUI.gcom_successui, "btn_exit");
        Host.Frames(1);
        Assert.Equal("ARCamera", Scene);
    }

    [Fact]
    public void FallingOnThePlaneOpensFailedUIWithGoldTrophiesAndKills()
    {
        // Saved gold 300 and reward 5, plus the 2 kills set below, give the failed UI 300 gold, 5
        // + 2 = 7 trophies and 2 kills.
        PlayerPrefs.SetInt(DataInfos.Player_total_gold, 300);
        PlayerPrefs.SetInt(DataInfos.Player_total_reward, 5);
        EnterBattle();
        GameMainUI.GetInstance().fire_enemy_number = 2;
        Fall();
        Assert.False(GameMainUI.gcom_battleui.isShowing);
        Assert.True(GameMainUI.gcom_failedui.isShowing);
        Assert.Equal(("300", "7", "2"), (Text(GameMainUI.gcom_failedui, "txt_gold"), Text(GameMainUI.gcom_failedui, "txt_jiangbei"), Text(GameMainUI.gcom_failedui, "txt_jisha")));
        Assert.False(InputManager.GetInstance().isBattle || CameraManage.GetInstance().isFollowPlayer);
    }

    [Fact]
    public void ARewardedVideoRevivesThePlayerAndATipSaysWhenNoneIsLoaded()
    {
        EnterBattle();
        GameMainUI.GetInstance().fire_enemy_number = 1;
        GameObject player = Tagged("Player");
        Vector3 start = player.transform.position, offset = Camera.main.transform.position - start;
        // The player is moved away first so that the revive visibly puts it back.
        player.transform.position = new Vector3(3, -2, 0);
        Fall();
        Scenes.Click(GameMainUI.gcom_failedui, "btn_ads");
        // The second click comes while no rewarded video is loaded, so it must open the tip
        // instead.
        Scenes.Click(GameMainUI.gcom_failedui, "btn_ads");
        Assert.Contains(Scenes.Shown(), w => w.contentPane.name == "TipsUI" && Text(w, "txt_tips") == "广告未加载");
        Host.Frames(2);
        // After the revive the player is back at its start and the camera keeps its old offset
        // from it.
        Assert.True(Near(start, player.transform.position) && Near(offset, Camera.main.transform.position - start));
        Assert.True(GameMainUI.gcom_battleui.isShowing && InputManager.GetInstance().isBattle);
        Assert.False(GameMainUI.gcom_failedui.isShowing);
        Host.Frames(60);
        // Sixty frames later the tip has closed by itself.
        Assert.DoesNotContain(Scenes.Shown(), w => w.contentPane.name == "TipsUI");
        Fall();
        // Trophies now read 1: no saved reward plus the one kill set above.
        Assert.Equal("1", Text(GameMainUI.gcom_failedui, "txt_jiangbei"));
    }

    [Fact]
    public void FailedUIExitPlaysTheFullscreenVideoAndGoesHome()
    {
        EnterBattle();
        Fall();
        Scenes.Click(GameMainUI.gcom_failedui, "btn_exit");
        Host.Frames(1);
        Assert.Contains("[AdsPlugin] fullscreen video shown: fullscreen_video", Host.log);
        // The failure is reported for level 1 with an empty reason after the comma.
        Assert.Contains("[AdsPlugin] level failed: 1, ", Host.log);
        Assert.Equal("ARCamera", Scene);
    }

    [Fact]
    public void TestlookChasesThePlayerAndIsKnockedBackTwoUnits()
    {
        new GameObject("Player") { tag = "Player" }.transform.position = new Vector3(0, 0, 5);
        Testlook look = new GameObject("Looker").AddComponent<Testlook>();
        look.moveSpeed = 3;
        look.rotateSpeed = 30;
        Host.Frames(1);
        // Speed 3 over one frame moving 0.1 units matches a frame of 1/30 second.
        Assert.True(Near(look.transform.position, new Vector3(0, 0, 0.1f)));
        Host.Collide(look.gameObject, Tagged("Player"), new Vector3(0, 0, 1));
        Host.Frames(9);
        // Nine frames after the hit the looker is 2 units back, from z 0.1 to -1.9, and its
        // collision flag has cleared.
        Assert.True(Near(look.transform.position, new Vector3(0, 0, -1.9f)));
        Assert.False(look.isCllision);
    }

    [Fact]
    public void PlayerCollisionPushesAwayFromACubeOnly()
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerCollision>();
        // Both objects carry the same plain Collider and differ only in name.
        GameObject cube = new GameObject("Cube"), ball = new GameObject("Ball");
        cube.AddComponent<Collider>();
        ball.AddComponent<Collider>();
        Host.Collide(player, ball, new Vector3(1, 0, 0));
        Host.Collide(player, cube, new Vector3(1, 1, 0));
        // Only the cube pushes: velocity (-5,0,0) from a contact normal of (1,1,0), so the
        // normal's y part does not appear in the result.
        Assert.True(Near(player.GetComponent<Rigidbody>().velocity, new Vector3(-5, 0, 0)));
    }

    [Fact]
    public void RotateVector3TurnsOnItsOwnAxesOutsideTheBattleAndTheWorldsInIt()
    {
        RotateVector3 spin = new GameObject("Top").AddComponent<RotateVector3>();
        spin.vec = new Vector3(0, 90, 0);
        spin.transform.localRotation = Quaternion.Euler(0, 0, 90);
        // A whole 90 degrees in one frame, so the turn is not scaled by frame time. Turning about
        // the local y, which Euler(0,0,90) has laid along -x, tips forward up.
        Host.Frames(1);
        Assert.True(Near(spin.transform.forward, Vector3.up));
        Host.AddScene("Battle", 3, () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Battle");
        Host.Frames(1);
        spin = new GameObject("Top").AddComponent<RotateVector3>();
        spin.vec = new Vector3(0, 90, 0);
        spin.transform.localRotation = Quaternion.Euler(0, 0, 90);
        // In battle the turn is about the world y, and forward, which the z roll leaves as it is,
        // swings to (1,0,0).
        Host.Frames(1);
        Assert.True(Near(spin.transform.forward, new Vector3(1, 0, 0)));
    }

    [Fact]
    public void SpeedMoveGoesForwardOneUnitASecond()
    {
        GameObject go = new GameObject("Mover");
        // Facing Euler(0,90,0) makes forward (1,0,0), and thirty frames of 1/30 second make one
        // second, hence 1 unit along x.
        go.transform.localRotation = Quaternion.Euler(0, 90, 0);
        go.AddComponent<SpeedMove>();
        Host.Frames(30);
        Assert.True(Near(go.transform.position, new Vector3(1, 0, 0)));
    }
}
