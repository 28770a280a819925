/*
 * Tests that each build one or a few scripts on fresh objects inside Host.Load. They then drive
 * them through Host.Frame with a chosen frame length and a FrameInput holding axes, buttons and
 * keys, and check the transforms, bodies, materials and clones that result. Both test classes use
 * static state such as Host, Time and the singletons, so the assembly attribute makes tests run
 * one at a time. The constructor resets error output, the time scale and Camera.current before
 * each test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scripts that stand on their own, each run by the stand-in's frames on input made here.</summary>
public class ScriptTests
{
    /// <summary>
    /// The default frame length, so 60 frames make one simulated second.
    /// </summary>
    const float Step = 1f / 60;

    public ScriptTests()
    {
        Console.SetError(TextWriter.Null);
        Time.timeScale = 1;
        Camera.current = null;
    }

    static void Frames(int count, FrameInput input = null, float seconds = Step)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(seconds, input);
    }

    /// <summary>
    /// The component is made inside Host.Load and handed back through the captured variable.
    /// </summary>
    static T Build<T>(string name = "Object") where T : Component, new()
    {
        T script = null;
        Host.Load(() => script = new GameObject(name).AddComponent<T>());
        return script;
    }

    /// <summary>
    /// Clones of a registered prefab are named with a "(Clone)" suffix, which Count and the
    /// assertions match on.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged") => Host.Prefab(new GameObject(name) { tag = tag });

    static int Count(string name) => Host.Objects.Count(g => g.name == name);

    [Fact]
    public void RotateBehaviourTurnsByItsRatePerSecond()
    {
        var rotate = Build<RotateBehaviour>();
        rotate.RotationAmount = new Vector3(0, 90, 0);
        // 90 degrees per second over 60 frames of 1/60 s gives 90 degrees.
        Frames(60);
        Assert.Equal(90, rotate.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void ScrollBehaviourOffsetGrowsWhileItsRendererIsOffAndShowsWhenOn()
    {
        var scroll = Build<ScrollBehaviour>();
        var renderer = scroll.gameObject.AddComponent<Renderer>();
        // The offset grows by 1 per second. While the renderer is off, the material keeps showing
        // 1 even though the offset reaches 2, and one frame after it is switched on the material
        // shows 2 plus one frame's step.
        Frames(60);
        Assert.Equal(1, renderer.materials[0].GetTextureOffset("_MainTex").x, 2);
        renderer.enabled = false;
        Frames(60);
        Assert.Equal(1, renderer.materials[0].GetTextureOffset("_MainTex").x, 2);
        renderer.enabled = true;
        Frames(1);
        Assert.Equal(2 + Step, renderer.materials[0].GetTextureOffset("_MainTex").x, 2);
    }

    [Fact]
    public void LookAtBehaviourFacesItsTarget()
    {
        var look = Build<LookAtBehaviour>();
        // With no target the rotation is left unchanged.
        Frames(1);
        Assert.Equal(0, look.transform.localEulerAngles.y);
        look.Target = new GameObject("Target").transform;
        look.Target.position = new Vector3(10, 0, 10);
        Frames(1);
        // A target at (10, 0, 10) from the origin gives a forward vector of (√0.5, 0, √0.5).
        Assert.Equal(Math.Sqrt(0.5), look.transform.forward.x, 3);
        Assert.Equal(Math.Sqrt(0.5), look.transform.forward.z, 3);
    }

    [Fact]
    public void LookAtCameraBehaviourTurnsOnlyAboutYTowardTheMainCamera()
    {
        var look = Build<LookAtCameraBehaviour>();
        Frames(1);
        Assert.Equal(Vector3.zero, look.transform.localEulerAngles);
        var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.position = new Vector3(-10, 50, 0);
        Frames(1);
        // A camera at (-10, 50, 0) gives yaw -90, with no x tilt despite the camera's height.
        Assert.Equal(-90, look.transform.localEulerAngles.y, 3);
        Assert.Equal(0, look.transform.localEulerAngles.x, 3);
    }

    [Fact]
    public void ForcePushesAlongZEveryPhysicsStepAtAnyFrameRate()
    {
        // At both 30 and 120 frames per second, one simulated second gives a speed near 40 and a
        // distance near 20. This matches a steady acceleration of about 40, since v = at and x =
        // at²/2.
        foreach (int rate in new[] { 30, 120 })
        {
            var force = Build<Force>();
            var body = force.gameObject.AddComponent<Rigidbody>();
            Frames(rate, seconds: 1f / rate);
            Assert.InRange(body.velocity.z, 38, 41);
            Assert.InRange(force.transform.position.z, 18, 21);
        }
    }

    [Fact]
    public void JumpGivesAnUpwardImpulseOnEachRelease()
    {
        var jump = Build<Jump>();
        var body = jump.gameObject.AddComponent<Rigidbody>();
        var release = new FrameInput();
        release.buttonsUp.Add("Jump");
        Frames(1);
        Assert.Equal(0, body.velocity.y);
        // Two release frames leave the vertical speed at 8, while the frame with no release left
        // it at 0.
        Frames(2, release);
        Assert.Equal(8, body.velocity.y);
    }

    [Fact]
    public void MoverWalksTurnsAndJumps()
    {
        CharacterController controller = null;
        Host.Load(() =>
        {
            controller = new GameObject("Walker").AddComponent<CharacterController>();
            controller.gameObject.AddComponent<Mover>();
        });
        var walk = new FrameInput();
        walk.axes["Vertical"] = 1;
        // About 6 units per second forward: 61 frames reach z 6. Turning runs at 60 degrees per
        // second.
        Frames(61, walk);
        Assert.Equal(6, controller.transform.position.z, 1);
        var turn = new FrameInput();
        turn.axes["Horizontal"] = 1;
        Frames(60, turn);
        Assert.Equal(60, controller.transform.localEulerAngles.y, 1);
        Vector3 before = controller.transform.position;
        Frames(60, walk);
        // After a 60-degree turn, one second of walking moves 6·sin 60° ≈ 5.2 units along x.
        Assert.Equal(6 * Math.Sin(Math.PI / 3), controller.transform.position.x - before.x, 1);
        var jump = new FrameInput();
        jump.buttons.Add("Jump");
        Frames(1, jump);
        // 24 frames after the jump the walker is between 1.5 and 1.7 high and airborne, and 30
        // frames later it is grounded again.
        Frames(23);
        Assert.InRange(controller.transform.position.y, 1.5, 1.7);
        Assert.False(controller.isGrounded);
        Frames(30);
        Assert.True(controller.isGrounded);
    }

    [Fact]
    public void LerpNudgesTowardTheMarkerOfEachArrowKey()
    {
        Lerp lerp = null;
        Host.Load(() =>
        {
            lerp = new GameObject("Mover").AddComponent<Lerp>();
            lerp.startMarker = new GameObject("Start").transform;
            lerp.endMarker = new GameObject("End").transform;
            lerp.startMarker.position = new Vector3(-10, 0, 0);
            lerp.endMarker.position = new Vector3(10, 0, 0);
        });
        Frames(5);
        Assert.Equal(0, lerp.transform.position.x);
        var left = new FrameInput();
        left.keysDown.Add(KeyCode.LeftArrow);
        Frames(1, left);
        // Each key press moves a fraction step = (1/60)/0.002·0.0005 ≈ 0.00417 of the way to its
        // marker. Left from 0 gives -10·step ≈ -0.0417, and right then adds (10 - x)·step.
        float step = Step / 0.002f * 0.0005f;
        Assert.Equal(-10 * step, lerp.transform.position.x, 4);
        var right = new FrameInput();
        right.keysDown.Add(KeyCode.RightArrow);
        Frames(1, right);
        Assert.Equal(-10 * step + (10 + 10 * step) * step, lerp.transform.position.x, 4);
    }

    [Fact]
    public void LineSpawnsItsPrefabHereEveryEightTenthsOfASecond()
    {
        Line line = null;
        Host.Load(() =>
        {
            line = new GameObject("Line").AddComponent<Line>();
            line.transform.position = new Vector3(3, 0, 7);
            line.pre = Prefab("Pre");
        });
        // No clone after 0.75 s. One clone at the line's position after 1.0 s, and two after 2.0
        // s, which fits a period of 0.8 s.
        Frames(3, seconds: 0.25f);
        Assert.Equal(0, Count("Pre(Clone)"));
        Frames(1, seconds: 0.25f);
        Assert.Equal(new Vector3(3, 0, 7), Host.Objects.Single(g => g.name == "Pre(Clone)").transform.position);
        Frames(4, seconds: 0.25f);
        Assert.Equal(2, Count("Pre(Clone)"));
    }

    [Fact]
    public void CreatSpawnsOneOfItsPrefabsAtOneOfItsPointsEveryThreeSeconds()
    {
        Creat creat = null;
        Host.Load(() =>
        {
            creat = new GameObject("Creat").AddComponent<Creat>();
            creat.pos = new[] { new GameObject("A"), new GameObject("B") };
            creat.pos[0].transform.position = new Vector3(-5, 0, 0);
            creat.pos[1].transform.position = new Vector3(5, 0, 0);
            creat.thePrefab = new[] { Prefab("Rock"), Prefab("Tree") };
        });
        // No clone after 2 s and exactly one after 3 s. It is one of the two prefabs, placed at
        // one of the points at x ±5.
        Frames(2, seconds: 1);
        Assert.DoesNotContain(Host.Objects, g => g.name.EndsWith("(Clone)"));
        Frames(1, seconds: 1);
        var clone = Assert.Single(Host.Objects, g => g.name.EndsWith("(Clone)"));
        Assert.Contains(clone.name, new[] { "Rock(Clone)", "Tree(Clone)" });
        Assert.Equal(5, Math.Abs(clone.transform.position.x));
    }

    [Fact]
    public void DestroyAndDestructorRemoveAnythingAndDestroyObstacleOnlyHurdlesAndGrass()
    {
        GameObject destroy = null, destructor = null, obstacle = null;
        GameObject[] things = null;
        Host.Load(() =>
        {
            destroy = new GameObject("Destroy");
            destroy.AddComponent<Destroy>();
            destructor = new GameObject("Destructor");
            destructor.AddComponent<Destructor>();
            obstacle = new GameObject("Obstacle");
            obstacle.AddComponent<DestroyObstacle>();
            things = new[] { "Coins", "hurdle", "Grass", "Player", "Zombie" }.Select(t => new GameObject(t) { tag = t }).ToArray();
        });
        // DestroyObstacle removes only the hurdle and Grass. Removal shows only after a frame,
        // which is why Frames(1) runs before each check.
        foreach (var thing in things)
            obstacle.SendMessage("OnTriggerEnter", thing.AddComponent<BoxCollider>());
        Frames(1);
        Assert.Equal(new[] { "Coins", "Player", "Zombie" }, things.Where(t => t).Select(t => t.name));
        // Destroy removes the coin and Destructor removes the Player object, leaving only the
        // zombie.
        destroy.SendMessage("OnTriggerEnter", things[0].GetComponent<Collider>());
        destructor.SendMessage("OnTriggerEnter", things[3].GetComponent<Collider>());
        Frames(1);
        Assert.Equal(new[] { "Zombie" }, things.Where(t => t).Select(t => t.name));
    }

    [Fact]
    public void WaterTileReportsTheRenderingCameraToTheReflectionAndWaterBaseOnItsParentOrItself()
    {
        GameObject water = null;
        WaterTile child = null, root = null;
        Host.Load(() =>
        {
            water = new GameObject("Water");
            water.AddComponent<PlanarReflection>();
            water.AddComponent<WaterBase>();
            child = new GameObject("Tile").AddComponent<WaterTile>();
            child.transform.parent = water.transform;
            root = water.AddComponent<WaterTile>();
        });
        Frames(1);
        // Camera.current is set after the first frame. The constructor clears it again for the
        // next test.
        Camera.current = new GameObject("Camera").AddComponent<Camera>();
        // A tile under the water object reports itself and the current camera to the parent's
        // PlanarReflection and WaterBase. A tile on the water object itself reports itself to
        // both.
        child.OnWillRenderObject();
        Assert.Same(child.transform, water.GetComponent<PlanarReflection>().tile);
        Assert.Same(Camera.current, water.GetComponent<WaterBase>().renderingCamera);
        root.OnWillRenderObject();
        Assert.Same(root.transform, water.GetComponent<WaterBase>().tile);
        Assert.Same(root.transform, water.GetComponent<PlanarReflection>().tile);
    }
}
