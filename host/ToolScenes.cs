// The measuring scene (build index 2) and the developer-scripts scene (3), with the scene helpers the game has no place for.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildMeasuringParts()
    {
        Camera cam = Add<Camera>("Main Camera");
        cam.orthographic = false;
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Measure>("Main Camera").aMaterial = new Material();
        Surface("Wall", new Vector3(-4, 0, 0), new Vector3(4, 6, 1));
        Surface("Block", new Vector3(4, 0, 0), new Vector3(4, 6, 1));
        Surface("Floor", new Vector3(0, -5, 0), new Vector3(20, 1, 10));
    }

    static BoxCollider Surface(string path, Vector3 position, Vector3 size)
    {
        BoxCollider box = Add<BoxCollider>(path);
        box.transform.position = position;
        box.size = size;
        return box;
    }

    // In the game scene: the HUD's decorations for each mount, in EMountType order; the run's role mount picks them.
    static partial void BuildHelpers(GameObject ui, CGameUI gameUI)
    {
        Add<SYDEDEXConsole>("UI/HUD/Console").mountObjs = Enumerable.Range(0, (int)EMountType.EMT_NONE)
            .Select(i => new SYDEDEXConsole.CConsoleObj { objs = new[] { Go("UI/HUD/Console/" + (EMountType)i, false) } }).ToArray();
    }

    static partial void BuildDevScriptParts()
    {
        // UnitySendMessage finds its receiver by name, so the scripts sit at the root.
        Add<CBranenorTEST>("BranenorTest").msg = "[{\"score\":1200,\"name\":\"host\"}]";
        Add<TestAndroid>("TestAndroid");
        Add<EGame>("EGame");
        Add<GetFiles>("GetFiles");
        CXuanZhuan circle = Add<CXuanZhuan>("XuanZhuan");
        circle.space = 2;
        circle.lenght = 30;
        circle.transform.position = new Vector3(1, 1, 0);

        // An effect that removes itself when its animation ends; a cloud drifting left.
        Anim("Helpers/Explosion", "explode:0.5").playAutomatically = true;
        Add<CAutoDestroy>("Helpers/Explosion");
        Add<MOVEFOWARE>("Helpers/Cloud").velocity = new Vector3(-3, 0, 0);
        // A jet trail: each call spawns a puff that drifts, spins and expires.
        CJetObject jet = Add<CJetObject>("Helpers/Jet");
        Go("Helpers/Jet/Smoke", false);
        jet.objects = new[] { Template("Helpers/Jet/Smoke") };
        jet.translate = new Vector3(0, 2, 0);
        jet.rotation = new Vector3(0, 0, 90);
        jet.duration = 0.5f;
        // A hurt number floating for its animation's length.
        SYDEDEXFloatNumber hurt = Add<SYDEDEXFloatNumber>("Helpers/Hurt");
        hurt.number = Label("Helpers/Hurt/Number");
        Anim("Helpers/Hurt/Number", "float:1").playAutomatically = true;
        // A skill holder that blinks through its last second.
        Add<CSSkill>("Helpers/Shield");
        CEBlink blink = Add<CEBlink>("Helpers/Shield");
        blink.enabled = false;
        blink.style = UITweener.Style.PingPong;
        blink.duration = 0.5f;
        Add<MeshRenderer>("Helpers/Shield/Body");
        // Multi-part sprites frozen on one frame: a suit and a clown's clothing.
        Add<CUni2dSuit>("Helpers/Suit");
        Add<CChangeClothin>("Helpers/Clown");
        foreach (string part in new[] { "Suit/Head", "Suit/Body", "Clown/Head", "Clown/Body" })
            Add<Uni2DSprite>("Helpers/" + part).spriteAnimation.Clips = new[] { new Uni2DAnimationClip { name = "wear", frames = Enumerable.Range(0, 3).Select(i => new Uni2DAnimationFrame { name = "wear" + i }).ToArray() } };

        // A looping world list under a pointer: the item under the pointer shows its details.
        Add<UIDraggablePanel>("World/Panel");
        SYDEDEXLoopConnected loop = Add<SYDEDEXLoopConnected>("World/Panel/List");
        loop.centerOnChild = Add<UICenterOnChild>("World/Panel/List");
        loop.bufferNumber = 5;
        loop.height = 100;
        Add<BoxCollider>("World/Item").isTrigger = true;
        Add<BoxCollider>("World/Item").size = new Vector3(100, 90, 1);
        Add<SYDEDEXPointerItem>("World/Item").targets = new[] { Go("World/Item/Details", false) };
        loop.objs = new[] { Template("World/Item") };
        Add<BoxCollider>("World/pointer").size = new Vector3(10, 10, 10);
        Add<Rigidbody>("World/pointer").isKinematic = true;
    }
}
