/*
 * Drives single offline runs through the host to check level loading, launching, scrolling,
 * mounts, pickups, skills, pause, revival, the result panel, tombstones, missions and the
 * tutorial. Run starts a player past the first launch on coin-only chunks and gives three seconds
 * of running. Meet drops a chosen scene item on the rider, wired the way a chunk's item is, and
 * Die uses it with a fire stick. M, G and Y reach the scene manager, the game manager and the
 * rider's height through their singletons, so every helper acts on the Play created last. Frame
 * counts assume 30 frames a second, as the skill timings multiplied by 30 show.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// These are read through the singletons on every use rather than stored, so they follow
    /// whichever host is current after a test starts a second Play.
    /// </summary>
    static CSceneObjManage M { get { return CSceneObjManage.instance; } }
    static CGameManage G { get { return CGameManage.instance; } }
    static float Y { get { return M.mRole.transform.position.y; } }

    /// <summary>A player past the first launch (no tutorial node) launches and runs for three seconds;
    /// the level gives coin chunks only, so no hazard of its own meets the rider.</summary>
    static Play Run(System.Action<Play> menu = null)
    {
        Play play = new Play();
        // A launching count of 1 is what skips the tutorial node; J22 leaves it unset to reach
        // that node.
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_LaunchingCount, 1);
        // The menu action runs before launch, for example to buy an upgrade or to add a head-start
        // item.
        if (menu != null) menu(play);
        play.host.Frames(2);
        // Setting every node's coin ratio to 1 makes the level coin-only. It is done before Start,
        // so the first chunks already follow it.
        foreach (CDLevelNode node in M.levelManage._LevelData.nodes) node.extractCoinRatio = 1;
        // Ninety frames are three seconds at 30 frames a second, enough for the launch to end and
        // the rocket to run.
        play.Do("click UI/Panels/Launch/Start\nframes 90");
        return play;
    }

    /// <summary>Drops a scene item of the level's templates on the rider, as a chunk would, and runs a few frames.</summary>
    static GameObject Meet(Play play, SceneItemType type, int frames = 3) { return Meet(play, M.mSceneItemTemplate[type], frames); }

    static GameObject Meet(Play play, GameObject template, int frames)
    {
        // The copy is placed on the rider so it collides within the next frames, and it goes into
        // the manager's item list, which later assertions search.
        GameObject go = Object.Instantiate(template) as GameObject;
        go.transform.position = M.mRole.transform.position;
        go.GetComponent<CSceneItem>().triggerEvent = M.SceneItemTiggerEvent;
        M.itemList.Add(go);
        // A frame count of 0 only places the item; the magnet test then moves it before any frame
        // runs.
        play.host.Frames(frames);
        return go;
    }

    static void Die(Play play)
    {
        // One frame after a fire stick meets a rider on the rocket is enough for the rider to be
        // dead.
        Meet(play, SceneItemType.SIT_FireStick, 1);
        Assert.True(M.mRole.mIsDeath);
    }

    [Fact]
    public void J12_LevelDataLoadsFromTheShippedBundle()
    {
        new Play().host.Frames(3);
        CDLevelData data = M.levelManage._LevelData;
        Assert.Equal(3, data.nodes.Count);
        Assert.Equal("hooray_a", data.hoorayChunks.Single().name);
        Assert.Equal(new[] { "objects_a", "objects_b", "coins_a", "challenge_a", "ladder_a" }, data.nodes[1].chunks.Select(c => c.name));
        Assert.Equal(SceneItemType.SIT_Tutorial_Touch, data.nodes[0].chunks[0].items[4].type);
        // Loading the level data puts no scene item at the scene roots; items only appear once a
        // run starts.
        Assert.DoesNotContain(Engine.Roots, r => r.GetComponent<CSceneItem>() != null);
        // a downloaded bundle (a file) in the data folder is loaded instead of the shipped one
        string folder = Path.Combine(Path.GetTempPath(), "rox-test-" + System.Guid.NewGuid().ToString("N")), copy = folder + "-bundle";
        Directory.CreateDirectory(folder);
        Directory.CreateDirectory(copy);
        foreach (string f in Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "levelInfo_ANDROID.unity3d")))
            File.WriteAllText(Path.Combine(copy, Path.GetFileName(f)), File.ReadAllText(f).Replace("<velocityMax>8</velocityMax>", "<velocityMax>9</velocityMax>"));
        ZipFile.CreateFromDirectory(copy, Path.Combine(folder, "levelInfo_ANDROID.unity3d"));
        new Play(folder).host.Frames(3);
        // A velocityMax of 9 proves that the file in the data folder was loaded instead of the
        // shipped folder.
        Assert.Equal(9, M.levelManage._LevelData.nodes[0].velocityMax);
    }

    [Fact]
    public void J13_LaunchSpendsFuelAndTheCannonFiresTheRider()
    {
        Play play = new Play();
        float fuel = Play.User.fuel;
        play.Do("click UI/Panels/Launch/Start\nframes 40");
        // A launch costs one fuel. The range from fuel−1 to fuel−0.99 allows for float rounding.
        Assert.InRange(Play.User.fuel, fuel - 1, fuel - 0.99f);
        Assert.Equal(EPlayState.PS_Launch, G.gameState);
        play.host.Frames(30);
        // After 40 frames the state is still launch; 30 frames later the rider runs, mounted on
        // the rocket.
        Assert.Equal(EPlayState.PS_Running, G.gameState);
        Assert.IsType<CSRocket>(M.mRole.Mount);
        Assert.True(Play.Active("UI/HUD/Console/EMT_Rocket"));
        Assert.True(Play.Active("UI/HUD") && !Play.Active("UI/Panels/Launch"));
    }

    [Fact]
    public void LaunchWithoutFuelOnlyTips()
    {
        Play play = new Play();
        Play.User.fuel = 0.5f;
        // A fuel of 0.5 is below the one-fuel cost, so Start only shows the tooltip, and the state
        // stays at wait with no HUD.
        play.Do("click UI/Panels/Launch/Start\nframes 60");
        Assert.True(Play.Active("UI/Tooltip"));
        Assert.Equal(EPlayState.PS_Wait, G.gameState);
        Assert.False(Play.Active("UI/HUD"));
    }

    [Fact]
    public void J14_TheWorldScrollsAndDistanceAndScoreGrow()
    {
        Play play = Run();
        int distance = int.Parse(Play.Text("UI/HUD/Distance")), score = int.Parse(Play.Text("UI/HUD/Score"));
        // Six hundred frames are 20 seconds; the distance must grow by more than 20 in that time.
        play.host.Frames(600);
        Assert.True(int.Parse(Play.Text("UI/HUD/Distance")) > distance + 20);
        Assert.True(int.Parse(Play.Text("UI/HUD/Score")) > score);
        Assert.Contains(M.itemList, go => go != null && go.GetComponent<CSceneItem>() != null);
        Assert.True(GameObject.Find("Scene/Background/Circus/Layer1").transform.childCount >= 2);
        // The camera's x is 5·width/height, compared to three decimals; for example, a 1280×720
        // screen gives about 8.889.
        Assert.Equal(Screen.width * 5f / Screen.height, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void J14_ClownsFlyDogsGiftBoxesComeAndAHoorayChunkSwitchesTheBackground()
    {
        Play play = Run();
        // A hooray probability of 1 makes each chance of a hooray chunk certain.
        foreach (CDLevelNode node in M.levelManage._LevelData.nodes) node.hoorayProbability = 1;
        // Invincibility of 1000 seconds keeps the rider alive through the whole loop.
        M.mRole.gameObject.AddComponent<CSInvincible>().SetDuration(1000);
        // Flee odds of 1 make every clown that is met flee.
        M.mSceneItemTemplate[SceneItemType.SIT_Scene_clown].GetComponent<CSClown>().triggerFleeOdds = 1;
        bool dog = false, gift = false, hooray = false, flee = false;
        // The loop checks every 10 frames, for at most 3000 frames (100 seconds). It stops early
        // once a dog, a gift box, a fleeing clown and the night background have all been seen;
        // hooray is checked only after the loop.
        for (int f = 0; f < 3000 && !(dog && gift && flee && Play.Active("Scene/Background/Night")); f += 10)
        {
            play.host.Frames(10);
            foreach (CSClown c in M.itemList.Where(go => go != null).Select(go => go.GetComponent<CSClown>()).Where(c => c != null && c.transform.FindChild("ClownFlee(Clone)") != null))
                flee |= c.transform.FindChild("ClownFlee(Clone)/Body").GetComponent<Uni2DSprite>().spriteAnimation.FrameIndex == 1 - c.clownType;
            dog |= Play.Active("Scene/Fixed/FlyDog(Clone)") && Play.Active("Scene/Fixed/DogWarning(Clone)");
            GameObject box = GameObject.Find("Scene/Fixed/GiftBox(Clone)");
            gift |= box != null && box.GetComponentInChildren<CSceneItem>() != null;
            // A hooray chunk is marked by a level node count of −1 while the Join background is
            // active.
            hooray |= G.levelNodeCount == -1 && Play.Active("Scene/Background/Join");
        }
        Assert.True(dog && gift && hooray && flee && G.crashClowns > 0);
        Assert.False(Play.Active("Scene/Background/Circus"));
        Assert.True(GameObject.Find("Scene/Background/Night/Layer1").transform.childCount >= 2);
    }

    /// <summary>Leaves the level only its ladder events; with noMonkeys their nodes hold no monkey.</summary>
    static void LaddersOnly(bool noMonkeys)
    {
        foreach (CDLevelNode node in M.levelManage._LevelData.nodes)
        {
            // A coin ratio of 0 stops chunks from being turned into coins. RemoveAll keeps the
            // Event and Coin chunks, so the ladders are the only hazards.
            node.extractCoinRatio = 0;
            node.chunks.RemoveAll(c => c.type != EChunkType.Event && c.type != EChunkType.Coin);
            // A fresh bool[6] is all false, so none of a ladder node's six slots is enabled to
            // hold a monkey.
            if (noMonkeys) foreach (CLadderNode n in node.chunks.Where(c => c.type == EChunkType.Event).SelectMany(c => c.ladderNode)) n.isEnabels = new bool[6];
        }
    }

    [Fact]
    public void J14_TheLadderEventThrowsFrisbeesThenLeaves()
    {
        Play play = Run();
        LaddersOnly(false);
        play.host.Frames(40);
        // After 40 frames the ladder stands at a y of 0, to two decimals.
        Assert.Equal(0, GameObject.Find("Scene/Fixed/Ladder(Clone)").transform.position.y, 2);
        play.host.Frames(70);
        Transform frisbee = GameObject.Find("Scene/Fixed/Frisbee(Clone)").transform;
        float x = frisbee.position.x;
        play.host.Frames(60);
        // Within 60 frames the frisbee has moved more than 5 units left and has killed the
        // unprotected rider.
        Assert.True(frisbee.position.x < x - 5);
        Assert.True(M.mRole.mIsDeath);
        play.host.Frames(150);
        // After 150 more frames the Fixed layer is empty, so the ladder and its frisbees have
        // left.
        Assert.Equal(0, GameObject.Find("Scene/Fixed").transform.childCount);
        // a ladder whose nodes hold no monkey throws nothing, goes through its nodes and leaves
        play = Run();
        LaddersOnly(true);
        play.host.Frames(40);
        GameObject ladder = GameObject.Find("Scene/Fixed/Ladder(Clone)");
        play.host.Frames(300);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // checks that the ladder was destroyed.
        Assert.True(ladder == null);
        Assert.False(M.mRole.mIsDeath);
    }

    [Fact]
    public void ASpecialObjectComesOnlyWithinItsDistricts()
    {
        Play play = Run();
        // The special objects sit in a private field, so reflection reads them.
        CSSpecialObj[] specials = (CSSpecialObj[])typeof(CSceneObjManage).GetField("_specialObjs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(M);
        // The first special object gets a rota of 0; the second gets a rota of 1 and a districtMax
        // of 1. Over the first 200 of distance, exactly one gift box may appear, and only while
        // the distance is between 60 and 120.
        specials[0].rota = 0;
        specials[1].rota = 1;
        specials[1].districtMax = 1;
        var boxes = new System.Collections.Generic.HashSet<GameObject>();
        while (G.distance < 200)
        {
            play.host.Frames(1);
            GameObject box = GameObject.Find("Scene/Fixed/GiftBox(Clone)");
            // HashSet.Add returns true only the first time a box object is seen, so each new box
            // is checked once.
            if (box != null && boxes.Add(box)) Assert.InRange(G.distance, 60, 120);
        }
        Assert.Single(boxes);
    }

    [Fact]
    public void J15_HoldingWThrustsTheRocketUpAndReleasingLetsItFall()
    {
        Play play = Run();
        float ground = M.mRole.transform.position.y;
        // Twenty frames of held W must lift the rider more than 2 units; 45 frames after release
        // it must have dropped more than 1 unit from that top.
        play.Do("key W down\nframes 20");
        float top = M.mRole.transform.position.y;
        Assert.True(top > ground + 2);
        play.Do("key W up\nframes 45");
        Assert.True(M.mRole.transform.position.y < top - 1);
    }

    [Fact]
    public void J15_WJumpsTheMonkeyLiftsTheBeehiveDivesThePinkyAndBlinksTheSliver()
    {
        Play play = Run();
        float ground = Y;
        Meet(play, SceneItemType.SIT_Mount_Banana);
        // The banana gives the monkey mount, after its unlock tutorial is closed. Fifteen frames
        // of W jump the monkey more than 2 units, and 60 frames later it is back on the ground to
        // one decimal.
        play.Do("click UI/Tutorial/Unlock/Close\nframes 40\nkey W down\nframes 15\nkey W up");
        Assert.True(Y > ground + 2);
        Assert.NotNull(GameObject.Find("FxBanana(Clone)"));
        play.Do("frames 60");
        Assert.Equal(ground, Y, 1);
        // The beehive needs 40 frames to take over before 10 frames of W lift it more than 1 unit.
        Meet(play, SceneItemType.SIT_Mount_Beehive, 40);
        play.Do("key W down\nframes 10\nkey W up");
        Assert.True(Y > ground + 1);
        play.Do("frames 40");
        Assert.Equal(ground, Y, 1);
        // The pinky balloon flies above a y of 2 on its own. W dives it more than 2 units below
        // that top, and after release it returns to the top.
        Meet(play, SceneItemType.SIT_Mount_PinkyBalloon, 70);
        float top = Y;
        Assert.True(top > 2);
        play.Do("key W down\nframes 15");
        Assert.True(Y < top - 2);
        play.Do("key W up\nframes 30");
        Assert.Equal(top, Y, 1);
        Meet(play, SceneItemType.SIT_Mount_Sliver, 40);
        CMSliver s = (CMSliver)M.mRole.Mount;
        // The sliver's aim arrow is longer than its forward distance, and the arrow's end object
        // sits at the arrow's width.
        Assert.True(s.arrow.width > s.forwardDistance);
        Assert.Equal(s.arrow.width, s.arrow.endObject.transform.localPosition.x, 1);
        float y = Y + s.arrow.arrowVector.y;
        // The first one-frame tap blinks the mount: its z jumps past 500, and the rider lands
        // within 0.4 of the arrow's end height. A second tap 16 frames later brings z back under
        // 500 with x past 2.
        play.Do("key W down\nframes 1\nkey W up");
        Assert.True(s.transform.position.z > 500);
        Assert.InRange(Y, y - 0.4f, y + 0.4f);
        play.Do("frames 16\nkey W down\nframes 1\nkey W up");
        Assert.True(s.transform.position.x > 2 && s.transform.position.z < 500);
    }

    [Fact]
    public void J16_PickupsGiveGoldBonusSkillsFoodAndMounts()
    {
        Play play = Run();
        int gold = G.goldNum;
        Meet(play, SceneItemType.SIT_Gold);
        Meet(play, SceneItemType.SIT_Gold_Big);
        // A small and a big gold pickup together add 11 to the run's gold.
        Assert.Equal(gold + 11, G.goldNum);
        Meet(play, SceneItemType.SIT_FireCircle);
        Assert.Equal(1, G.crashFireRing);
        // A fire circle counts one ring crash and shows a 1000 bonus; its effect disappears within
        // 20 frames.
        Assert.Equal("1000", Play.Text("UI/HUD/Bonus/Label"));
        Assert.NotNull(GameObject.Find("FxBonus(Clone)"));
        play.host.Frames(20);
        Assert.Null(GameObject.Find("FxBonus(Clone)"));
        Meet(play, SceneItemType.SIT_SKILL_Slow);
        // Slow halves the velocity scale, and 150 frames (five seconds) later the scale is back to
        // 1.
        Assert.Equal(0.5f, M.mRole.mVelocityScale);
        play.host.Frames(30 * 5);
        Assert.Equal(1f, M.mRole.mVelocityScale);
        int food = Play.User.GetItemCount((int)EItemType.ET_Food_1);
        Meet(play, SceneItemType.SIT_Food_1);
        Assert.Equal(food + 1, Play.User.GetItemCount((int)EItemType.ET_Food_1));
        play.Do("click UI/Tutorial/Food/Close");
        Meet(play, SceneItemType.SIT_Mount_Banana);
        play.Do("click UI/Tutorial/Unlock/Close\nframes 40");
        Assert.IsType<CMMonkey>(M.mRole.Mount);
        // Taking the banana unlocks the monkey, which isUnlockByBuddie reports.
        Assert.True(CGameData.instance.isUnlockByBuddie());
        // a random mount: the only unlocked one, then (as it was the last taken) the rocket
        GameObject random = ((CSMountItem)M.mSceneItemTemplate[SceneItemType.SIT_Mount_Banana].GetComponent<CSceneItem>()).randMountGO;
        Meet(play, random, 40);
        Assert.IsType<CMMonkey>(M.mRole.Mount);
        Meet(play, random, 40);
        Assert.IsType<CSRocket>(M.mRole.Mount);
        // a mount whose only clip is its transform clip ends it and flies on
        Uni2DSprite body = M.mMountTemplate[EMountType.EMT_Beehive].GetComponent<Uni2DSprite>();
        // Take(1) leaves the template with its first clip only. After ChangeMount and 40 frames,
        // the mount's trailer must be active.
        body.spriteAnimation.Clips = body.spriteAnimation.Clips.Take(1).ToArray();
        M.ChangeMount(EMountType.EMT_Beehive);
        play.host.Frames(40);
        Assert.True(M.mRole.Mount.trailer.activeSelf);
    }

    [Fact]
    public void J16_SpurtInvincibleAndMagnetActAndEnd()
    {
        Play play = Run();
        Meet(play, SceneItemType.SIT_SKILL_Spurt);
        // Spurt raises the velocity scale to 4.6 and plays the rig animation. When its skill time
        // has passed, both stop, but invincibility lasts another 40 frames.
        Assert.Equal(4.6f, M.mRole.mVelocityScale, 3);
        Assert.True(M.mRole.mIsInvincible && GameObject.Find("Scene/Rig").animation.isPlaying);
        play.host.Frames((int)(G.skillTime[0] * 30));
        Assert.Equal(1f, M.mRole.mVelocityScale, 3);
        Assert.False(GameObject.Find("Scene/Rig").animation.isPlaying);
        Assert.True(M.mRole.mIsInvincible);
        play.host.Frames(40);
        Assert.False(M.mRole.mIsInvincible);
        Meet(play, SceneItemType.SIT_SKILL_Invincible);
        Assert.True(M.mRole.mIsInvincible);
        Material body = M.mRole.transform.FindChild("Body").renderer.material;
        // Blinking starts 0.7 seconds before invincibility ends, with the tint alpha between 0.01
        // and 0.49; 21 frames (0.7 seconds) later both have ended, and the alpha is back at 0.5.
        play.host.Frames((int)((G.skillTime[2] - 0.7f) * 30));
        Assert.True(M.mRole.GetComponent<CEBlink>().enabled);
        Assert.InRange(body.colors["_TintColor"].a, 0.01f, 0.49f);
        play.host.Frames(21);
        Assert.False(M.mRole.mIsInvincible || M.mRole.GetComponent<CEBlink>().enabled);
        Assert.Equal(0.5f, body.colors["_TintColor"].a);
        Meet(play, SceneItemType.SIT_SKILL_AbsoGold);
        // In pass 0 the magnet is on, so a coin moved 2 right and 3 up is absorbed within 10
        // frames (isValid is false). The magnet's full time is then run out, so in pass 1 the same
        // placement leaves the coin valid.
        foreach (int end in new[] { 0, 1 })
        {
            CSceneItem gold = Meet(play, SceneItemType.SIT_Gold, 0).GetComponent<CSceneItem>();
            gold.transform.position += new Vector3(2, 3, 0);
            play.host.Frames(10);
            Assert.Equal(end == 1, gold.isValid);
            play.host.Frames(end == 0 ? (int)(G.skillTime[1] * 30) : 0);
        }
    }

    [Fact]
    public void J5_TheMagnetUpgradeLengthensTheMagnetAndNotTheSlow()
    {
        const string P = "UI/Panels/";
        Play play = Run(p =>
        {
            // The 1000 gold pays for one magnet upgrade bought through the menus before the run
            // starts.
            Play.User.coin_Gold = 1000;
            p.Do("click " + P + "Launch/Menu\nframes 2\nclick " + P + "Main/Upgrade\nframes 2\nclick " + P + "Upgrade/UT_Magnet/Buy\nframes 2\nclick " + P + "Upgrade/Back\nclick " + P + "Main/Play");
        });
        Assert.Equal(1, Play.User.upgradeItem[(int)EUpgradeType.UT_Magnet]);
        Meet(play, SceneItemType.SIT_SKILL_AbsoGold, 0);
        // The magnet and slow are picked up together. Four seconds later slow has ended but the
        // magnet is still on, and three seconds after that the magnet is gone too.
        Meet(play, SceneItemType.SIT_SKILL_Slow, 30 * 4);
        Assert.Equal(1f, M.mRole.mVelocityScale);
        Assert.NotNull(M.mRole.GetComponent<CSAbsorbGold>());
        play.host.Frames(30 * 3);
        Assert.Null(M.mRole.GetComponent<CSAbsorbGold>());
    }

    [Fact]
    public void J16_AHitOnAMountFallsBackToTheRocketAndOnTheRocketKills()
    {
        Play play = Run();
        M.ChangeMount(EMountType.EMT_Beehive, false);
        play.host.Frames(40);
        // A flaming hit on the beehive drops the rider back to the rocket and the run goes on; the
        // next hit, on the rocket, kills the rider and hides it.
        Meet(play, SceneItemType.SIT_Flaming);
        Assert.IsType<CSRocket>(M.mRole.Mount);
        Assert.Equal(EPlayState.PS_Running, G.gameState);
        play.host.Frames(40);
        Die(play);
        Assert.False(M.mRole.gameObject.activeSelf);
    }

    [Fact]
    public void AnInvincibleRiderOnlyClearsTheObstacle()
    {
        Play play = Run();
        Meet(play, SceneItemType.SIT_SKILL_Invincible);
        GameObject stick = Meet(play, SceneItemType.SIT_FireStick);
        Assert.Equal(EPlayState.PS_Running, G.gameState);
        // The stick compares equal to null once destroyed, so an invincible rider removes the
        // obstacle and keeps running.
        Assert.True(stick == null);
    }

    [Fact]
    public void J17_ShortDashWaitsForItsCooldownAndHeadStartSpurts()
    {
        // Item 0 is spent by the HeadStart button, which puts a spurt on the rider.
        Play play = Run(p => Play.User.AddItemCount(0, 1));
        play.Do("click UI/HUD/HeadStart\nframes 2");
        Assert.NotNull(M.mRole.GetComponent<CSSpurt>());
        Assert.Equal(0, Play.User.GetItemCount(0));
        play = Run();
        // Seventy frames end the launch before Space is pressed. One dash moves the mount more
        // than 1 unit in 5 frames and sets a cooldown of 2.5 to 3; a second press during the
        // cooldown does not reset it, which keeps falling.
        play.Do("frames 70");
        float x = M.mRole.Mount.transform.position.x;
        play.Do("key Space down\nframes 1\nkey Space up\nframes 5");
        Assert.True(M.mRole.Mount.transform.position.x > x + 1);
        Assert.InRange(G.dashCoolingTime, 2.5f, 3f);
        float cooling = G.dashCoolingTime;
        play.Do("key Space down\nframes 1\nkey Space up");
        Assert.True(G.dashCoolingTime < cooling);
    }

    [Fact]
    public void J18_PauseCountsDownBeforeTheRunResumes()
    {
        Play play = Run();
        play.Do("click UI/HUD/Pause\nframes 10");
        Assert.Equal(EPlayState.PS_Pause, G.gameState);
        // Pause sets the time scale to 0 and freezes the distance. Resume first shows the
        // countdown from 3, and after 90 more frames the run and the time scale of 1 are back.
        Assert.Equal(0f, Time.timeScale);
        float distance = G.distance;
        play.Do("click UI/Panels/Pause/Panel/Resume\nframes 10");
        Assert.Equal("3", Play.Text("UI/Panels/Pause/CountDown"));
        Assert.Equal(distance, G.distance);
        play.host.Frames(90);
        Assert.Equal(EPlayState.PS_Running, G.gameState);
        Assert.False(Play.Active("UI/Panels/Pause"));
        Assert.Equal(1f, Time.timeScale);
        // An application pause also puts the run into the pause state.
        play.Do("apppause on\nframes 2");
        Assert.Equal(EPlayState.PS_Pause, G.gameState);
    }

    [Fact]
    public void J19_ARevivalItemRevivesTheRider()
    {
        Play play = Run();
        // Item 1 is the revival item; with one held, death opens the heart box showing X1 instead
        // of clearing the run.
        Play.User.AddItemCount(1, 1);
        Die(play);
        play.host.Frames(2);
        Assert.True(Play.Active("UI/HUD/HeartBox"));
        Assert.Equal("X1", Play.Text("UI/HUD/HeartBox/Number"));
        play.Do("click UI/HUD/HeartBox/Use\nframes 40");
        Assert.Equal(0, Play.User.GetItemCount(1));
        Assert.Equal(EPlayState.PS_Running, G.gameState);
        Assert.True(M.mRole.gameObject.activeSelf);
        Assert.IsType<CSRocket>(M.mRole.Mount);
    }

    [Fact]
    public void J20_GivingUpClearsTheRunShowsTheResultAndRetries()
    {
        Play play = Run();
        // Holding W for 60 frames lifts the rider before it dies, and the 7 extra gold show up in
        // the result's coin count.
        play.Do("key W down\nframes 60\nkey W up");
        M.AddGold(7);
        Play.User.coin_Diamond = 100;
        int coins = Play.User.coin_Gold;
        Die(play);
        play.Do("frames 2\nclick UI/HUD/HeartBox/GiveUp\nframes 90");
        int score = G.GetScore();
        Assert.True(Play.Active("UI/Panels/Result"));
        Assert.Equal(G.goldNum.ToString(), Play.Text("UI/Panels/Result/Coin"));
        // Clearing adds the run's gold to the user's gold and stores the score as the best ranking
        // entry.
        Assert.Equal(coins + G.goldNum, Play.User.coin_Gold);
        // The distance label is the shown distance formatted with no decimals plus "M".
        Assert.Equal(CGameData.GetShowDistance(G.distance).ToString("0") + "M", Play.Text("UI/Panels/Result/Distance"));
        Assert.Equal(score.ToString(), Play.Text("UI/Panels/Result/Best"));
        Assert.Equal(score, Play.User.rankingList[0].score);
        // Each death saves one death point; the retry runs until that distance and finds a
        // tombstone within 2 units of the rider's x.
        Assert.Single(Play.User.deathPoint);
        float fuel = Play.User.fuel;
        play.Do("click UI/Panels/Result/Retry\nframes 10");
        Assert.InRange(Play.User.fuel, fuel - 1, fuel - 0.99f);
        Assert.Equal(EPlayState.PS_Launch, G.gameState);
        while (G.distance < Play.User.deathPoint[0]) play.host.Frames(10);
        CUTombstone tomb = Tombstones().Single();
        Assert.InRange(tomb.transform.position.x, M.mRole.transform.position.x - 2, M.mRole.transform.position.x + 2);
        // the next run's chunks hold no coin, so a coin after the retry is one of the last run's chunks
        Die(play);
        play.Do("frames 2\nclick UI/HUD/HeartBox/GiveUp\nframes 90");
        // Only objects_b and objects_c remain after the second give-up, with coins and hooray off,
        // so any coin found after the retry must have been left over from the run before.
        foreach (CDLevelNode node in M.levelManage._LevelData.nodes) { node.extractCoinRatio = node.hoorayProbability = 0; node.chunks.RemoveAll(c => c.name != "objects_b" && c.name != "objects_c"); }
        play.Do("click UI/Panels/Result/Retry\nframes 10");
        Assert.DoesNotContain(M.itemList.Where(go => go != null).Select(go => go.GetComponent<CSceneItem>()), i => i != null && i.itemType == SceneItemType.SIT_Gold);
    }

    /// <summary>
    /// Tombstones are the live items of the manager's list that carry a CUTombstone.
    /// </summary>
    static CUTombstone[] Tombstones() { return M.itemList.Where(go => go != null).Select(go => go.GetComponent<CUTombstone>()).Where(t => t != null).ToArray(); }

    [Fact]
    public void EveryRunShowsATombstoneAtEachSavedDeath()
    {
        Play play = Run();
        for (int run = 1; run <= 3; run++)
        {
            while (G.distance < Play.User.deathPoint.DefaultIfEmpty(30).Max()) play.host.Frames(10);
            Assert.Equal(run - 1, Tombstones().Length);
            Die(play);
            // Ninety-two frames let the result panel open before Retry is clicked.
            play.Do("frames 92\nclick UI/Panels/Result/Retry\nframes 10");
        }
    }

    [Fact]
    public void J21_MetMissionsFlyTheirStarsAndTheThirdRaisesTheTitle()
    {
        Play play = Run();
        CTitleData title = CGameData.instance.titlesData[0];
        // Raising the distance, coin and clown profiles to the first title's thresholds meets its
        // three missions, so this clearing raises the title.
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_Distance, title.distance);
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_Coins, title.gold);
        CGameData.instance.UpdateProfile(EProfile.PF_ACC_Clowns, title.clown);
        int gold = Play.User.coin_Gold;
        Play.User.coin_Diamond = 100;
        Die(play);
        play.Do("frames 2\nclick UI/HUD/HeartBox/GiveUp\nframes 10");
        Assert.True(Play.Active("UI/Panels/LevelUp"));
        // The wait is at most 360 frames (12 seconds) for the award panel to appear.
        for (int f = 0; f < 30 * 12 && !Play.Active("UI/Panels/LevelUp/Award/Panel"); f++) play.host.Frames(1);
        Assert.Equal(1, Play.User.rankLv);
        // The gold is the amount before the run, plus the run's gold, plus the title's award gold.
        Assert.Equal(gold + G.goldNum + title.awardGold, Play.User.coin_Gold);
        // The level label shows rankLv + 1, so rank level 1 reads "2".
        Assert.Equal("2", Play.Text("UI/Panels/LevelUp/Tag/Title/Lv"));
        Assert.Equal(Localization.instance.Get("title1"), Play.Text("UI/Panels/LevelUp/Tag/Title/Name"));
        play.host.Frames(50);
        Assert.True(Play.Active("UI/Panels/LevelUp/Award/Panel") && !Play.Active("UI/Panels/Result"));
        play.host.Frames(20);
        Assert.True(Play.Active("UI/Panels/Result"));
        // After the title rises, none of missions 0 to 2 counts as done.
        Assert.DoesNotContain(new[] { 0, 1, 2 }, CGameData.instance.CheckIsMissionIsDone);
    }

    [Fact]
    public void J22_TheTutorialZoneHoldsTheRiderAndShowsItsHint()
    {
        Play play = new Play();
        // Without a launching count the tutorial node comes first, and 200 frames reach its touch
        // hint.
        play.Do("click UI/Panels/Launch/Start\nframes 200");
        Assert.True(Play.Active("UI/Tutorial/Touch"));
        Assert.Equal(0f, Time.timeScale);
        float y = M.mRole.transform.position.y;
        play.Do("frames 30");
        // With the time scale at 0, the rider's height does not change over 30 frames until the
        // hint is closed.
        Assert.Equal(y, M.mRole.transform.position.y);
        play.Do("click UI/Tutorial/Touch/Close\nframes 10");
        Assert.False(Play.Active("UI/Tutorial"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(M.mRole.transform.position.y > y);
    }
}
