using UnityEngine;
using Xunit;
using static TestWorld;
using static FightKit;

/// <summary>Builders from FightKit in FightTests.cs: the scene camera follows the player, frames two characters, shakes, stops at camera blocks.</summary>
public class CameraTests
{
    public CameraTests() { Reset(); }

    /// <summary>An inactive object at pos with a box collider and a trigger box that reports enter/exit on Touch 0/1.</summary>
    static GameObject Boxed(Transform parent, string name, Vector3 pos, Vector3 size)
    {
        GameObject go = Body(parent, name, pos, size);
        Box(go, 0f, Item(Touch, 0), Item(Touch, 1));
        return go;
    }

    /// <summary>The player: registers itself as the scene player; X shakes the camera with its waggle 1.</summary>
    static UnityAI Player(Transform node, Vector3 pos)
    {
        GameObject go = new GameObject("player");
        go.SetActive(false);
        go.transform.SetParent(node);
        go.transform.position = pos;
        UnityAI ai = Ai(go, false,
            Group(1, Event("UAiSetCurrentToPlayer")),
            OnTrigger(2, ThreadDefine.TriggerSelect._输入__X_攻击, Event("UAiCameraWaggle", new IntData(1))));
        ai._unityAiLinkData._cameraWaggels = new[] { new GameStruct.Waggle { sid = 1, rate = 5, x = 0, y = 1, z = 0, time = 0.5f, decay = 0 } };
        go.SetActive(true);
        return ai;
    }

    /// <summary>A scene camera at pos whose AI makes itself the scene camera, then runs the given event; blocks register with it.</summary>
    static GameObject SceneCamera(Transform node, Vector3 pos, UnityAIEventData mode, params AiThreadSrcData.EventGroup[] more)
    {
        GameObject cam = Boxed(node, "camera", pos, new Vector3(4, 4, 40));
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraAi>();
        AiThreadSrcData.EventGroup[] groups = new AiThreadSrcData.EventGroup[more.Length + 3];
        groups[0] = Group(1, Event("UAiSetCurrentToCamera"), mode);
        groups[1] = OnTrigger(10, On(Touch, 0), Event("UAiCameraBlockEnter"));
        groups[2] = OnTrigger(11, On(Touch, 1), Event("UAiCameraBlockExit"));
        more.CopyTo(groups, 3);
        Ai(cam, false, groups);
        cam.SetActive(true);
        return cam;
    }

    /// <summary>The camera script's jump away from its follow, to group 3.</summary>
    static UnityAIEventData Leave()
    {
        UnityAIEventData leave = Event("UnityAiIndicator");
        leave._dataList[-1] = Unit((int)UnityAiIndicator.IPtype.Jmp);
        leave._dataList[-2] = Unit(3);
        return leave;
    }

    [Fact]
    public void CameraFollowsThePlayerStopsAtABlockAndShakes()
    {
        Transform node = TestWorld.SceneNode().transform;
        UnityAI player = Player(node, Vector3.zero);
        // Follow in 0.5 s; borders (inner, outer, side offset): leave the middle 0.3..0.7 and the camera catches up.
        GameObject cam = SceneCamera(node, new Vector3(0, 0, -10), Event("UAiCameraFollwPlayer", Vector3.zero, 0.5f,
            new Vector3(0.3f, 0.2f, -0.3f), new Vector3(0.7f, 0.8f, -0.7f), new Vector3(0.7f, 0.8f, -0.7f), new Vector3(0.3f, 0.2f, -0.3f),
            false, false, false, false), OnTrigger(2, ThreadDefine.TriggerSelect._事件顺序__0, Leave()), Group(3, Event("UnityAiNop")));
        GameObject block = Boxed(node, "block", new Vector3(9, 0, 0), new Vector3(2, 10, 2));
        block.SetActive(true);
        EngineHost.Frame();
        Assert.Same(cam.GetComponent<UnityAI>(), node.GetComponent<MapNodeSceneCtrl>().sceneManage.sceneCamera);

        player.transform.position = new Vector3(5, 0, 0);
        EngineHost.RunSeconds(1f);
        Assert.Equal(5f, cam.transform.position.x, 2);
        Assert.True(cam.GetComponent<CameraFollwPlayer>().enabled);

        // The block's box reaches the camera's at x 6: the camera holds there.
        player.transform.position = new Vector3(12, 0, 0);
        EngineHost.RunSeconds(1f);
        Assert.InRange(cam.transform.position.x, 6f, 7f);

        // Back to the left the block does not hold it.
        player.transform.position = new Vector3(0, 0, 0);
        EngineHost.RunSeconds(1f);
        Assert.Equal(0f, cam.transform.position.x, 2);
        Assert.False(cam.GetComponent<CameraBlockManage>().TestBlock(CameraBlockManage.BlockDir.Right));

        // The player's waggle shakes the camera up and down for half a second, then it rests.
        player.Trigger(GameEnum.TriggerSource.Input, ThreadDefine.TriggerSelect._输入__X_攻击);
        float low = 0, high = 0;
        for (int i = 0; i != 25; ++i)
        {
            EngineHost.Frame();
            low = Mathf.Min(low, cam.transform.position.y);
            high = Mathf.Max(high, cam.transform.position.y);
        }
        Assert.True(low < -0.5f && high > 0.5f);
        EngineHost.RunSeconds(0.3f);
        Assert.Equal(0f, cam.transform.position.y, 3);

        // Once the camera's script has left the follow, the camera stays where it is.
        cam.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0);
        player.transform.position = new Vector3(-8, 0, 0);
        EngineHost.RunSeconds(1f);
        Assert.Equal(0f, cam.transform.position.x, 2);
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void VsCameraCentresOnTheTwoFightersAndDolliesToKeepBothInFrame()
    {
        Transform node = TestWorld.SceneNode().transform;
        UnityAI player = Player(node, new Vector3(-2, 0, 0));
        GameObject enemy = new GameObject("enemy");
        enemy.transform.SetParent(node);
        enemy.transform.position = new Vector3(4, 0, 0);
        Ai(enemy, false);
        // Outer band 0.1..0.9, inner 0.3..0.7, dolly 5/s between 5 and 30 from the fighters, no height tracking.
        GameObject cam = SceneCamera(node, new Vector3(0, 0, -10), Event("UAiCameraVS", new UnityObjectData(enemy), new BoolData(true),
            new FloatData(0.1f), new FloatData(0.3f), new FloatData(5f), new FloatData(0f), new FloatData(30f), new FloatData(5f),
            new FloatData(0f), new Vector2Data(Vector2.zero)));
        EngineHost.RunSeconds(2f);
        Assert.Equal(1f, cam.transform.position.x, 3);
        // Both well inside the middle: it closes in until one reaches the inner band (about 7.3 away).
        Assert.InRange(cam.transform.position.z, -7.5f, -7f);

        enemy.transform.position = new Vector3(14, 0, 0);
        EngineHost.RunSeconds(2f);
        Assert.Equal(6f, cam.transform.position.x, 3);
        Camera camera = cam.GetComponent<Camera>();
        Assert.InRange(camera.WorldToViewportPoint(player.transform.position).x, 0.09f, 0.3f);
        Assert.InRange(camera.WorldToViewportPoint(enemy.transform.position).x, 0.7f, 0.91f);
        Assert.Empty(Exceptions());
    }

    [Fact]
    public void SecondFollowKeepsThePlayerWithinItsSideDistancesUntilTheCameraAiMovesOn()
    {
        Transform node = TestWorld.SceneNode().transform;
        UnityAI player = Player(node, Vector3.zero);
        // Sides: top 1, right 2, bottom 1, left 2; 10 units a second.
        GameObject cam = SceneCamera(node, new Vector3(0, 0, -10),
            Event("UAiCameraFollwPlayer2", Vector3.zero, 1f, 2f, 1f, 2f, 10f, false, false, false, false),
            OnTrigger(2, ThreadDefine.TriggerSelect._事件顺序__0, Leave()), Group(3, Event("UnityAiNop")));
        player.transform.position = new Vector3(6, -3, 0);
        EngineHost.RunFrames(2);
        // Still easing at 0.2 a step.
        Assert.Equal(0.4f, cam.transform.position.x, 3);
        EngineHost.RunSeconds(1f);
        Assert.Equal(new Vector3(4, -2, -10), cam.transform.position);

        cam.GetComponent<UnityAI>().Trigger(GameEnum.TriggerSource.Event, ThreadDefine.TriggerSelect._事件顺序__0);
        Assert.False(cam.GetComponent<CameraFollwPlayer2>().enabled);
        player.transform.position = new Vector3(20, 0, 0);
        EngineHost.RunSeconds(1f);
        Assert.Equal(4f, cam.transform.position.x, 3);
        Assert.Empty(Exceptions());
    }
}
