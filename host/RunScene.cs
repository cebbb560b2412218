// The run's part of the game scene: level data, the scene manager with its item and mount templates,
// the rider, cannon, effects, background, the HUD and the in-game panels (pause, result, level up, tutorial).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildRun(GameObject ui, CGameUI gameUI)
    {
        Go("Scene/Rig");
        Anim("Scene/Rig", "shake:0.3").wrapMode = WrapMode.Loop;
        Add<Camera>("Scene/Rig/Main Camera").gameObject.tag = "MainCamera";
        Go("Scene/Rig/Main Camera").transform.position = new Vector3(5, 0, -10);
        Add<CCameraAutoLeft>("Scene/Rig/Main Camera");
        Add<CGameConsole>("Scene/Console");
        Box("Scene/Bounds/bianjie_bottom", 400, 2, false).transform.position = new Vector3(0, -4.2f, 0);
        Box("Scene/Bounds/bianjie_top", 400, 2, false).transform.position = new Vector3(0, 4.7f, 0);

        CSceneObjManage m = Add<CSceneObjManage>("Scene/Objects");
        m.levelManage = Add<CLevelInfoLoad>("Scene/Level");
        m.mObjDistanceBuffer = 12;
        m.roleAccelerated = 0.01f;
        m.clownSpaceTimeMin = 20; m.clownSpaceTimeMax = 40;
        m.cannonTargetPoint = new Vector2(0, 1);
        m.cannonJettingTime = 0.5f;
        m._fixedLayer = Go("Scene/Fixed").transform;
        foreach (string s in new[] { "cannon", "dash", "revive", "change_mount", "short_dash" }) Clip(s);
        m.cannonAduioClip = Clip("cannon"); m.dashAduioClip = Clip("dash"); m.reviveSound = Clip("revive");
        m.changeMountSound = Clip("change_mount"); m.shortDashClip = Clip("short_dash");
        m.effectObjDestroy = Fx("FxDestroy");
        m.cannoEffect = Fx("FxCanno");
        m.cannoEffectPoint = Go("Scene/Cannon/Mouth").transform;
        m.mCannon = Sprite2D("Scene/Cannon", "fire:6:12:0:3=launch");
        m.mCannon.transform.position = new Vector3(-1, -2.5f, 0);
        m.mCannon.gameObject.SetActive(false);

        CSRole role = Add<CSRole>("Scene/Role", false);
        role.transform.position = new Vector3(0, -2, 0);
        Box("Scene/Role", 0.8f, 0.8f, true);
        Add<Rigidbody>("Scene/Role").isKinematic = true;
        Sprite2D("Scene/Role/Body", "skin:15:0:0").spriteAnimation.playAutomatically = false;
        Anim("Scene/Role/Body", "up_down:0.3");
        Set(role, "_roleSprite", Go("Scene/Role/Body").GetComponent<Uni2DSprite>());
        role.explodeSound = Clip("explode");
        CEBlink blink = Add<CEBlink>("Scene/Role");
        blink.enabled = false;
        blink.style = UITweener.Style.PingPong;
        blink.duration = 0.5f;
        m.mRole = role;

        m.siTemplate = new CSceneItem[] {
            Gold("Gold", SceneItemType.SIT_Gold), Gold("GoldBig", SceneItemType.SIT_Gold_Big),
            FireCircle(), Tpl(Item<CSceneItem>("FireStick", SceneItemType.SIT_FireStick, 0.4f, 2)),
            Tpl(Item<CSceneItem>("Flaming", SceneItemType.SIT_Flaming, 0.8f, 1)),
            Tpl(Item<CSceneItem>("Food1", SceneItemType.SIT_Food_1, 0.6f, 0.6f)), Tpl(Item<CSceneItem>("Food2", SceneItemType.SIT_Food_2, 0.6f, 0.6f)),
            Tpl(Item<CSceneItem>("ChallengeBegin", SceneItemType.SIT_Trigger_ChallengeBegin, 0.5f, 20)),
            Tpl(Item<CSceneItem>("ChallengeEnd", SceneItemType.SIT_Trigger_ChallengeEnd, 0.5f, 20)),
            Tutorial("TutorialTouch", SceneItemType.SIT_Tutorial_Touch), Tutorial("TutorialDash", SceneItemType.SIT_Tutorial_ShortDash),
            Skill("Spurt", SceneItemType.SIT_SKILL_Spurt), Skill("Slow", SceneItemType.SIT_SKILL_Slow),
            Skill("Invincible", SceneItemType.SIT_SKILL_Invincible), Skill("AbsoGold", SceneItemType.SIT_SKILL_AbsoGold),
            Clown(),
        }.Concat(Enumerable.Range(0, 4).Select(i => MountItem(i))).ToArray();
        m._mountTemplate = new CSMount[] { Rocket(), Monkey(), Beehive(), Pinky(), Sliver() };
        m.ladderTemplate = Ladder();
        m.tombstoneTmp = Tombstone();
        Set(m, "_specialObjs", new CSSpecialObj[] { FlyDog(), GiftBox(m.siTemplate) });

        CSceneEffectManage fx = Add<CSceneEffectManage>("Scene/Effects");
        fx.effects = System.Enum.GetNames(typeof(EEffectType)).Select(n => Go("Scene/Effects/" + n, false)).ToArray();
        fx.skillLose_effect = Fx("FxSkillLose");
        fx.effect_shortDash = Fx("FxShortDash");
        fx.fullEffectTransform = Go("Scene/Effects/Full").transform;
        m.mBoomEffect = Sprite2D("Scene/Effects/BoomSprite", "boom:6:12:0");
        m.mBoomEffect.spriteAnimation.playAutomatically = false;
        m.mGetSkillEffect = Anim("Scene/Effects/GetSkill", "get:0.5");
        m.mLightCrossEffect = Go("Scene/Effects/LightCross", false);
        Anim("Scene/Effects/LightCross", "light:0.5").playAutomatically = true;
        CEAcquireMount acquire = Add<CEAcquireMount>("Scene/AcquireMount");
        acquire.transform.position = new Vector3(0, 2, -2);
        acquire.mBackground = Sprite2D("Scene/AcquireMount/Background", "bg:1:0:1");
        acquire.mMount = Sprite2D("Scene/AcquireMount/Mount", "mounts:4:0:0");
        acquire.mText = Sprite2D("Scene/AcquireMount/Text", "text:1:0:1");
        Anim("Scene/AcquireMount/Text", "text_in:0.5");
        acquire.mMoutLabel = Enumerable.Range(0, 4).Select(i => new Texture2D { name = "mount_label" + i }).ToArray();
        acquire.mEffect = Fx("FxAcquire");
        acquire.gameObject.SetActive(false);
        m.mAcquireMount = acquire;

        CSceneBackground bg = Add<CSceneBackground>("Scene/Background");
        bg.bgGroups = new[] { "Circus", "Night" }.Select(g =>
        {
            foreach (float depth in new[] { 0.2f, 1f })
            {
                CBGLayer layer = Add<CBGLayer>("Scene/Background/" + g + "/Layer" + depth);
                layer.depth = depth; layer.layerMinWidth = 20;
                layer.bgItemTemplates = new[] { BgItem(g + depth + "a", 10), BgItem(g + depth + "b", 8) };
            }
            return Go("Scene/Background/" + g, g == "Circus");
        }).ToArray();
        bg.bgMusic = new[] { Clip("music_circus"), Clip("music_night") };
        CBGJoinLayer join = Add<CBGJoinLayer>("Scene/Background/Join");
        join.layerWidth = 10;
        join.left = Add<CBGItem>("Scene/Background/Join/Left"); join.center = Add<CBGItem>("Scene/Background/Join/Center"); join.right = Add<CBGItem>("Scene/Background/Join/Right");
        bg._joinLayer = join;

        Hud(gameUI.pGamePlay, gameUI);
        gameUI.panels = gameUI.panels.Concat(new CUIPanel[] { Pause(gameUI.pGamePlay), Result(), LevelUp() }).ToArray();
    }

    // ---- scene art and templates ----

    /// <summary>A Uni2D sprite; each clip is "name:frames:fps:loop[:frame=info]".</summary>
    static Uni2DSprite Sprite2D(string path, params string[] clips)
    {
        Uni2DSprite s = Add<Uni2DSprite>(path);
        s.spriteAnimation.Clips = clips.Select(c =>
        {
            string[] p = c.Split(':');
            Uni2DAnimationFrame[] frames = Enumerable.Range(0, int.Parse(p[1])).Select(i => new Uni2DAnimationFrame { name = p[0] + i }).ToArray();
            if (p.Length > 4) frames[int.Parse(p[4].Split('=')[0])].frameInfos.stringInfo = p[4].Split('=')[1];
            return new Uni2DAnimationClip { name = p[0], frameRate = float.Parse(p[2]), loop = p[3] == "1", frames = frames };
        }).ToArray();
        Add<MeshRenderer>(path);
        return s;
    }

    static BoxCollider Box(string path, float x, float y, bool trigger)
    {
        BoxCollider b = Add<BoxCollider>(path);
        b.size = new Vector3(x, y, 2);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>An effect prefab that plays once and removes itself.</summary>
    static GameObject Fx(string name)
    {
        Anim(name, "fx:0.5").playAutomatically = true;
        Add<CAutoDestroy>(name);
        return Template(name);
    }

    static T Item<T>(string name, SceneItemType type, float x, float y) where T : CSceneItem
    {
        T item = Add<T>(name);
        item.itemType = type;
        item.sound = Clip("item_" + type);
        Box(name, x, y, true);
        Add<MeshRenderer>(name);
        return item;
    }

    static T Tpl<T>(T c) where T : Component { Template(c.gameObject.name); return c; }

    static CSceneItem Gold(string name, SceneItemType type)
    {
        CSItemGold gold = Item<CSItemGold>(name, type, 0.5f, 0.5f);
        Sprite2D(name, "spin:4:12:1", "collect:3:12:0");
        return Tpl(gold);
    }

    static CSceneItem FireCircle()
    {
        CSItemFireCircle ring = Item<CSItemFireCircle>("FireCircle", SceneItemType.SIT_FireCircle, 0.3f, 1.2f);
        ring.effect = Fx("FxBonus");
        ring.effectType = ESceneItemEffectType.ET_FollowSelf;
        ring.mBorders = new[] { 1.1f, -1.1f }.Select((y, i) =>
        {
            CSceneItem b = Item<CSceneItem>("FireCircle/Border" + i, SceneItemType.SIT_FireCircle_Border, 0.3f, 0.6f);
            b.transform.localPosition = new Vector3(0, y, 0);
            return b;
        }).ToArray();
        return Tpl(ring);
    }

    static CSceneItem Tutorial(string name, SceneItemType type)
    {
        CSTutorailItem t = Item<CSTutorailItem>(name, type, 3, 20);
        t.valueY = 0;
        return Tpl(t);
    }

    static CSceneItem Skill(string name, SceneItemType type)
    {
        CSceneItem s = Item<CSceneItem>(name, type, 0.6f, 0.6f);
        s.effect = Fx("FxGet" + name);
        s.effectType = ESceneItemEffectType.ET_FollowRole;
        return Tpl(s);
    }

    static CSceneItem Clown()
    {
        CSClown c = Item<CSClown>("Clown", SceneItemType.SIT_Scene_clown, 0.8f, 1.2f);
        Sprite2D("Clown", "walk0:4:12:1", "hit0:4:12:0", "walk1:4:12:1", "hit1:4:12:0");
        c.triggerFleeDis = 4; c.triggerFleeOdds = 0.3f; c.moveVelocity = 1;
        c.fireEffect = Add<ParticleEmitter>("Clown");
        Sprite2D("ClownFlee/Body", "clothes:2:0:0");
        c.fleeGOTmp = Template("ClownFlee");
        return Tpl(c);
    }

    static CSceneItem MountItem(int i)
    {
        string name = "MountItem" + i;
        CSMountItem item = Add<CSMountItem>(name);
        item.itemType = SceneItemType.SIT_Mount_Banana + i;
        Item<CSceneItem>(name + "Pickup", SceneItemType.SIT_Mount_Random, 0.8f, 0.8f);
        Add<MeshRenderer>(name + "Pickup/Sprite_bear");
        item.mountGO = Template(name + "Pickup");
        item.randMountGO = Tpl(Item<CSceneItem>(name + "Random", SceneItemType.SIT_Mount_Random, 0.8f, 0.8f)).gameObject;
        item.textures = Enumerable.Range(0, 4).Select(k => new Texture2D { name = "bear" + k }).ToArray();
        return Tpl(item);
    }

    /// <summary>The parts every mount has: body sprite (clip 0 transforms, 1 flies), body, collider, rider link.</summary>
    static T Mount<T>(string name, EMountType type, float up, float down) where T : CSMount
    {
        T mount = Add<T>(name);
        mount.mountType = type;
        Sprite2D(name, "transform:6:12:0", "fly:4:12:1:0=jet");
        Box(name, 1.2f, 0.5f, false);
        Add<Rigidbody>(name);
        mount.roleLinkPoint = Go(name + "/Link").transform;
        mount.roleLinkPoint.localPosition = new Vector3(0, 0.6f, 0);
        mount.shadow = Sprite2D(name + "/Shadow", "shadow:1:0:1");
        mount.trailer = Go(name + "/Trailer");
        mount.soundHit = Clip("hit"); mount.soundMove = Clip("move_" + type);
        mount.rigVelocityMaxUp = up; mount.rigVelocityMaxDown = down; mount.rigVelocityMinUp = mount.rigVelocityMinDown = 0;
        if (type != EMountType.EMT_Rocket) Set(mount, "_animalSprite", Sprite2D(name + "/Animal/Sprite", "idle:4:12:0", "run:4:12:1", "act:4:12:0", "act_loop:4:12:1"));
        return mount;
    }

    static CSMount Rocket()
    {
        CSRocket r = Mount<CSRocket>("Rocket", EMountType.EMT_Rocket, 6, 8);
        r.mUpForce = 900;
        r.mFire = Sprite2D("Rocket/Fire", "up:2:12:1", "down:2:12:1");
        r._sprite = Sprite2D("Rocket/Missile", "missiles:15:0:0");
        r._sprite.spriteAnimation.playAutomatically = false;
        return Tpl(r);
    }

    static CSMount Monkey()
    {
        CMMonkey mk = Mount<CMMonkey>("Monkey", EMountType.EMT_Banana, 8, 8);
        mk.mJumpFoce = new Vector3(0, 1200, 0);
        mk.durationTimeMin = 0.1f;
        mk.soundHitfloor = Clip("floor");
        CJetObject jet = Add<CJetObject>("Monkey/Trailer");
        jet.objects = new[] { Fx("FxBanana") };
        jet.duration = 0.5f; jet.translate = new Vector3(-2, 0, 0);
        return Tpl(mk);
    }

    static CSMount Beehive()
    {
        CMBeehive b = Mount<CMBeehive>("Beehive", EMountType.EMT_Beehive, 8, 8);
        b.mJumpFoce = 5400;
        b.soundHitfloor = Clip("floor");
        b.mSpark = Sprite2D("Beehive/Spark", "spark:2:12:1");
        return Tpl(b);
    }

    static CSMount Pinky()
    {
        CMPinky p = Mount<CMPinky>("Pinky", EMountType.EMT_PinkyBalloon, 6, 6);
        Go("Pinky").GetComponent<Rigidbody>().useGravity = false;
        return Tpl(p);
    }

    static CSMount Sliver()
    {
        CMSliver s = Mount<CMSliver>("Sliver", EMountType.EMT_Sliver, 6, 8);
        Set(s, "_fadeTime", 0.5f); Set(s, "_cdTime", 1.5f);
        s.forwardDistance = 3;
        Sprite2D("SliverFade", "fade:4:12:0");
        Anim("SliverFade", "fade:0.3");
        Add<CAutoDestroy>("SliverFade");
        s.fadeFffectTmp = Tpl(Go("SliverFade").GetComponent<Uni2DSprite>());
        CLionArrow arrow = Add<CLionArrow>("Sliver/Arrow");
        arrow.nodeObject = Go("Sliver/Arrow/Node"); arrow.endObject = Go("Sliver/Arrow/End");
        arrow.velocity = 1;
        s.arrow = arrow;
        return Tpl(s);
    }

    static CSSLadder Ladder()
    {
        CSSLadder l = Add<CSSLadder>("Ladder");
        CSceneItem frisbee = Item<CSceneItem>("Frisbee", SceneItemType.SIT_Frisbee, 0.6f, 0.3f);
        Sprite2D("Frisbee", "spin:4:12:1");
        l.frisbeeTemplate = Tpl(frisbee).GetComponent<Uni2DSprite>();
        l.frisbeeVelocity = 8;
        l.monkeyTemplate = Tpl(Sprite2D("LadderMonkey", "ready:4:12:1", "throw:4:12:0:2=throw", "idle:2:12:1"));
        l.nodes = Enumerable.Range(0, 6).Select(i => { Transform t = Go("Ladder/Node" + i).transform; t.localPosition = new Vector3(0, 3 - i * 1.2f, 0); return t; }).ToArray();
        l.throwSound = Clip("throw"); l.monkeyalertSound = Clip("monkey_alert");
        l.effectMonkey = Template(Go("MonkeyAlert").name);
        return Tpl(l);
    }

    static CUTombstone Tombstone()
    {
        CUTombstone t = Add<CUTombstone>("Tombstone");
        Anim("Tombstone", "land:0.3");
        t.effectTmp = Fx("FxDust");
        t.fallDuration = 0.5f;
        t.downGroundAudio = Clip("tomb");
        return Tpl(t);
    }

    static CSSpecialObj FlyDog()
    {
        CSSFlyDog d = Add<CSSFlyDog>("FlyDog");
        Item<CSceneItem>("FlyDog", SceneItemType.SIT_FlyDog, 1, 0.6f);
        Add<AudioSource>("FlyDog").clip = Clip("fly_dog");
        d.warningIconTemplate = Tpl(Sprite2D("DogWarning", "warn:2:12:1", "go:2:12:1"));
        d.velocity = 8; d.range = 0.5f; d.rota = 0.5f; d.distance = 40; d.districtMin = 2;
        return Tpl(d);
    }

    static CSSpecialObj GiftBox(CSceneItem[] items)
    {
        CSSGiftBox g = Add<CSSGiftBox>("GiftBox");
        Set(g, "_items", items.Where(i => i.itemType >= SceneItemType.SIT_SKILL_Spurt && i.itemType <= SceneItemType.SIT_SKILL_AbsoGold)
            .Select(i => new CSSGiftBox.CBoxItem { probability = 1, item = i }).ToArray());
        g.trailEffect = Template(Go("GiftTrail").name);
        g.rota = 0.5f; g.distance = 60; g.districtMin = 1;
        g.velocityMin = 3; g.velocityMax = 6;
        return Tpl(g);
    }

    static CBGItem BgItem(string name, float width)
    {
        CBGItem item = Add<CBGItem>("Bg" + name);
        item.itemWidth = width;
        return Tpl(item);
    }

    // ---- HUD and panels ----

    static void Hud(CIPGamePlay hud, CGameUI gameUI)
    {
        const string p = "UI/HUD";
        CIPTutorial tut = Add<CIPTutorial>("UI/Tutorial", false);
        tut.ttl_touch = Go("UI/Tutorial/Touch", false); Button("UI/Tutorial/Touch/Close", tut.gameObject, "close_touch");
        tut.ttl_shortDash = Go("UI/Tutorial/ShortDash", false); Button("UI/Tutorial/ShortDash/Close", tut.gameObject, "close_shortDash");
        tut.ttl_unlockBuddies = Go("UI/Tutorial/Unlock", false); Button("UI/Tutorial/Unlock/Close", tut.gameObject, "closeTutorialPanel");
        tut.ttl_food = Go("UI/Tutorial/Food", false); Button("UI/Tutorial/Food/Close", tut.gameObject, "closeTutorialPanel");
        hud.tutorial = tut;
        hud.distanceLabel = Label(p + "/Distance");
        hud.scoreLabel = Label(p + "/Score");
        hud.coinWidget = Coin(p + "/Gold");
        hud.heartBox = Go(p + "/HeartBox");
        Anim(p + "/HeartBox", "heart_in:0.3");
        hud.heartBox.SetActive(false);
        hud.heartNumLabel = Label(p + "/HeartBox/Number");
        hud.heartPrice = Coin(p + "/HeartBox/Price");
        Button(p + "/HeartBox/Use", hud.gameObject, "OnUserResurgence");
        Button(p + "/HeartBox/GiveUp", hud.gameObject, "OnNotUseRevival");
        hud.userMe = Go(p + "/Me");
        hud.userHeadStartIcon = Button(p + "/HeadStart", hud.gameObject, "OnUserHeadStart").gameObject;
        hud.dashButton = Sprite(p + "/Dash", "dash");
        Button(p + "/Dash", hud.gameObject, "OnUserShortDash");
        hud.dashDoneAnim = Anim(p + "/Dash/Done", "dash_done:0.3");
        hud.startIconDuration = 3;
        hud.bonusScore = Label(p + "/Bonus/Label");
        Anim(p + "/Bonus", "bonus:0.5");
        Button(p + "/Pause", hud.gameObject, "OnPause");
    }

    static CUIPanel Pause(CIPGamePlay hud)
    {
        const string p = "UI/Panels/Pause";
        CIPPause pause = Add<CIPPause>(p);
        pause.panelType = EPanel.PT_Game_Pause;
        pause.panel = Go(p + "/Panel").transform;
        Button(p + "/Panel/Resume", pause.gameObject, "OnRecover");
        pause.countDownTag = Label(p + "/CountDown");
        Anim(p + "/CountDown", "count:1");
        pause.gamePlayPanel = hud;
        pause.rankLabels = Enumerable.Range(0, 3).Select(i => Label(p + "/Panel/Rank" + i + "/Score")).ToArray();
        pause.rankDistanceLabels = Enumerable.Range(0, 3).Select(i => Label(p + "/Panel/Rank" + i + "/Distance")).ToArray();
        return pause;
    }

    static CUIPanel Result()
    {
        const string p = "UI/Panels/Result";
        CIPGameResult r = Add<CIPGameResult>(p);
        r.panelType = EPanel.PT_Game_Over;
        Anim(p, "panel_in:0.5");
        r.mount = Sprite(p + "/Mount"); r.role = Sprite(p + "/Role");
        r.distanceBar = Sprite(p + "/DistanceBar"); r.coinBar = Sprite(p + "/CoinBar");
        r.distanceLabel = Label(p + "/Distance"); r.coinLabel = Label(p + "/Coin"); r.scoreLabel = Label(p + "/Score");
        r.disVelocity = 1; r.goldVelocity = 1;
        r.rankLabel = Label(p + "/Rank"); r.bestScore = Label(p + "/Best");
        r.effectTemplate = Fx("FxFirework");
        r.spaceTime = 0.2f;
        r.audio_countscore = Clip("count_score"); r.audio_aftercountscore = Clip("after_count");
        r.newBestPrint = Go(p + "/NewBest");
        Anim(p + "/NewBest", "newbest:0.5");
        r.sharePanel = Go(p + "/Share", false);
        r.goMainBtn = Button(p + "/Menu", r.gameObject, "OnGoMainMenu").gameObject;
        Button(p + "/Retry", r.gameObject, "OnRetry");
        r.rankJuhua = Go(p + "/RankJuhua", false);
        return r;
    }

    static CUIPanel LevelUp()
    {
        const string p = "UI/Panels/LevelUp";
        CIPLevelUP l = Add<CIPLevelUP>(p);
        l.panelType = EPanel.PT_Game_LevelUP;
        SYDEDEXPlayerTag tag = Add<SYDEDEXPlayerTag>(p + "/Tag");
        Add<TweenPosition>(p + "/Tag").to = new Vector3(0, 100, 0);
        tag.mount = Sprite(p + "/Tag/Mount"); tag.role = Sprite(p + "/Tag/Role");
        tag.stars = Enumerable.Range(0, 3).Select(i => Sprite(p + "/Tag/Star" + i, "star")).ToArray();
        tag.title = Add<SYDEDEXPlayerTitle>(p + "/Tag/Title");
        tag.title.titleIcon = Sprite(p + "/Tag/Title/Icon"); tag.title.titleLv = Label(p + "/Tag/Title/Lv"); tag.title.titleName = Label(p + "/Tag/Title/Name");
        Add<UILocalize>(p + "/Tag/Title/Name");
        tag.levelEffect = Fx("FxLevel");
        l.playerTag = tag;
        SYDEDEXMissionPanel mission = Add<SYDEDEXMissionPanel>(p + "/Mission");
        TweenTransform tt = Add<TweenTransform>(p + "/Mission");
        tt.from = Go(p + "/MissionOut").transform; tt.to = Go(p + "/MissionIn").transform;
        tt.duration = 0.5f;
        mission.icons = Enumerable.Range(0, 3).Select(i => Sprite(p + "/Mission/Row" + i + "/Icon")).ToArray();
        mission.targetNumber = Enumerable.Range(0, 3).Select(i => Label(p + "/Mission/Row" + i + "/Target")).ToArray();
        mission.activeTags = Enumerable.Range(0, 3).Select(i => Sprite(p + "/Mission/Row" + i + "/Done")).ToArray();
        l.missionPanel = mission;
        SYDEDEXAward award = Add<SYDEDEXAward>(p + "/Award/Panel");
        award.goldNumber = Label(p + "/Award/Panel/Gold"); award.lv = Label(p + "/Award/Panel/Lv");
        award.awardGoodsIcon1 = Sprite(p + "/Award/Panel/Goods/Icon1"); award.awardGoodsIcon2 = Sprite(p + "/Award/Panel/Goods/Icon2");
        award.numIcon = Sprite(p + "/Award/Panel/Num/Icon");
        award.gameObject.SetActive(false);
        l.awardPanel = award;
        TweenPosition star = Add<TweenPosition>(p + "/FlyStar");
        star.duration = 0.5f; star.eventReceiver = l.gameObject; star.callWhenFinished = "OnStarMoveFinish";
        star.gameObject.SetActive(false);
        l.starMoveObj = star;
        l.missionFinishAS = Enumerable.Range(0, 3).Select(i => Sequence(p + "/Mission/Row" + i, "done_in:0.3", "star_out:0.3")).ToArray();
        l.upgradeAS = Sequence(p + "/Upgrade", "stars_away:0.3", "title_up:0.5", "award_in:0.3");
        l.levelEffect = Clip("level_up");
        return l;
    }

    /// <summary>An animation sequence with one group per clip, each group one Animation.</summary>
    static CCAnimationSequence Sequence(string path, params string[] clips)
    {
        CCAnimationSequence s = Add<CCAnimationSequence>(path + "/Sequence");
        s.groups = clips.Select((c, i) => new CCAnimationSequence.CCAnimationGroup { animations = new[] { Anim(path + "/Sequence/Group" + i, c) } }).ToArray();
        return s;
    }
}
