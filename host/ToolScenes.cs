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

        // A cloud drifting left; a hurt number floating for its animation's length; a suit frozen on one frame.
        MOVEFOWARE cloud = Add<MOVEFOWARE>("Helpers/Cloud");
        cloud.velocity = new Vector3(-3, 0, 0);
        SYDEDEXFloatNumber hurt = Add<SYDEDEXFloatNumber>("Helpers/Hurt");
        hurt.number = Label("Helpers/Hurt/Number");
        Anim("Helpers/Hurt/Number", "float:1").playAutomatically = true;
        CUni2dSuit suit = Add<CUni2dSuit>("Helpers/Suit");
        foreach (string part in new[] { "Head", "Body" })
            Add<Uni2DSprite>("Helpers/Suit/" + part).spriteAnimation.Clips = new[] { new Uni2DAnimationClip { name = "wear", frames = Enumerable.Range(0, 3).Select(i => new Uni2DAnimationFrame { name = "wear" + i }).ToArray() } };
        Add<SceneStart>("Helpers").call = () => { hurt.ShowHurt(cloud.transform, 25); suit.index = 2; };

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
