/*
 * Tests the flying hero's flight switch, physics and camera, and the behaviour manager's hand-over
 * of control. It also covers the walk animation, the pain fade and the animation helper. Flyer
 * builds one hero carrying the ground controller, footsteps, melee and BasicBehaviour alongside
 * FlyBehaviour. Its camera object holds both the orbit camera and the third-person camera, so the
 * test can check which of them flight turns on or off.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MovementTests : SceneTest
{
    // The flying hero: the ground controller and camera, the orbit camera, and the behaviours.
    static FlyBehaviour Flyer()
    {
        FlyBehaviour fly = null;
        Host.Load(() =>
        {
            Level();
            fly = Filled<FlyBehaviour>();
            // The ground and combat components sit on the hero so flight can be seen turning them
            // off.
            foreach (System.Type t in new[] { typeof(Animator), typeof(Rigidbody), typeof(BoxCollider), typeof(vTopDownController), typeof(vFootStepFromTexture), typeof(vMeleeManager), typeof(BasicBehaviour) })
                fly.gameObject.AddComponent(t);
            fly.ThirdPersonCamera.AddComponent<ThirdPersonOrbitCam>();
            fly.ThirdPersonCamera.AddComponent<v3rdPersonCamera>();
            fly.ThirdPersonCamera.SetActive(true);
            BasicBehaviour basic = fly.GetComponent<BasicBehaviour>();
            basic.playerCamera = fly.ThirdPersonCamera.transform;
            basic.joystick = Make<TouchController>();
            basic.PS = Make<ParticleSystem>();
        });
        // OnGround is set before the first frame so the hero starts grounded.
        fly.GetComponent<Animator>().SetBool("OnGround", true);
        Host.Frame();
        return fly;
    }

    [Fact]
    public void FlySwitchesFlightOnPushesAlongTheStickAndLandsUpright()
    {
        FlyBehaviour fly = Flyer();
        BasicBehaviour basic = fly.GetComponent<BasicBehaviour>();
        Rigidbody body = fly.GetComponent<Rigidbody>();
        ThirdPersonOrbitCam orbit = fly.ThirdPersonCamera.GetComponent<ThirdPersonOrbitCam>();
        // Disabled first, so seeing it enabled shows flight switched it on.
        orbit.enabled = false;
        Host.Press("Fly");
        Host.Frame();
        Assert.True(fly.fly && Animates(fly, "Fly") && orbit.enabled);
        // Flight disables the ground controller, footsteps, melee, the third-person camera and the
        // colliders, and it clears gravity. The fly button also stops taking touches.
        Assert.False(fly.GetComponent<vTopDownController>().enabled || fly.GetComponent<vFootStepFromTexture>().enabled || fly.GetComponent<vMeleeManager>().enabled);
        Assert.False(fly.ThirdPersonCamera.GetComponent<v3rdPersonCamera>().enabled || Box(fly).enabled || Box(fly.ClimbObjects.transform).enabled);
        Assert.False(body.useGravity || fly.FlyBtn.GetComponent<Image>().raycastTarget);

        // With the stick forward, each frame is expected to add 400 times Host.Step to the z
        // velocity, checked to three decimal places.
        basic.joystick.vertical = 1;
        Host.Frame();
        Vector3 before = body.velocity;
        Host.Frame();
        Assert.Equal(400 * Host.Step, (body.velocity - before).z, 3);
        // While flying, the orbit camera's offset is 0 and its vertical limit is 60.
        Assert.Equal(0, orbit.yCamOffset);
        Assert.Equal(60, orbit.maxVerticalAngle);
        // The trail particles stay off for straight flight and only start with sideways input.
        Assert.False(basic.PS.gameObject.activeSelf);
        basic.joystick.horizontal = 0.5f;
        Host.Frame();
        Assert.True(basic.PS.gameObject.activeSelf && basic.PS.isPlaying);

        // After two seconds the fly button takes touches again, so the next press can land.
        Host.Run(2);
        Assert.True(fly.FlyBtn.GetComponent<Image>().raycastTarget);
        Host.Press("Fly");
        Host.Frame();
        Assert.False(fly.fly || orbit.enabled);
        Assert.True(fly.GetComponent<vTopDownController>().enabled && Box(fly).enabled && body.useGravity);
        // Landing restores the ground parts and gravity, stands the hero upright and sets the
        // camera offset back to 1.
        Assert.True(Along(fly.transform.rotation * Vector3.up, Vector3.up));
        Assert.Equal(1, orbit.yCamOffset);
    }

    [Fact]
    public void OnlyTheDefaultBehaviourHandsControlOverAndOnlyItsHolderGivesItBack()
    {
        FlyBehaviour fly = Flyer();
        BasicBehaviour basic = fly.GetComponent<BasicBehaviour>();
        // Behaviour 7, registered first, keeps control. The flyer registering and unregistering
        // its code does not take control from it.
        basic.RegisterBehaviour(7);
        basic.RegisterBehaviour(fly.GetBehaviourCode());
        basic.UnregisterBehaviour(fly.GetBehaviourCode());
        Assert.True(basic.IsCurrentBehaviour(7));
        // While 7 holds control, pressing Fly does nothing.
        Host.Press("Fly");
        Host.Frame();
        Assert.False(fly.fly);
        // Unregistering the holder returns control to code 0.
        basic.UnregisterBehaviour(7);
        Assert.True(basic.IsCurrentBehaviour(0));
    }

    [Fact]
    public void WalkAnimationFollowsTheVerticalAxis()
    {
        MainCharMovement walker = null;
        Host.Load(() => Add<Animator>(walker = Make<MainCharMovement>()));
        // The Vertical axis value is copied straight into the walk float.
        Host.Axis("Vertical", 0.5f);
        Host.Frame();
        Assert.Equal(0.5f, walker.GetComponent<Animator>().GetFloat("walk"));
    }

    [Fact]
    public void FadeShowsABlackScreenInAndOutThenGoes()
    {
        PainFade2 fade = null;
        Host.Load(() => fade = Make<PainFade2>());
        GUITexture screen = fade.GetComponent<GUITexture>();
        // The screen is black. Alpha is about 0.5 at 1.5 s and about 1 at 3 s, falls back to about
        // 0.5 at 4.5 s, and by 6.1 s the component and its texture are destroyed.
        Assert.Equal(Color.black, screen.texture.GetPixel(0, 0));
        Host.Run(1.5f);
        Assert.InRange(screen.color.a, 0.45f, 0.55f);
        Host.Run(1.5f);
        Assert.InRange(screen.color.a, 0.95f, 1);
        Host.Run(1.5f);
        Assert.InRange(screen.color.a, 0.45f, 0.55f);
        Host.Run(1.6f);
        Assert.True(!fade && !screen.texture);
    }

    [Fact]
    public void AnimationHelpersSetTheirStatesAndFallRagdollsOnlyWithIsrigid()
    {
        PlayAnimationScript actor = null;
        Collider limb = null;
        Host.Load(() =>
        {
            actor = Make<PlayAnimationScript>();
            Add<Animator>(actor);
            Add<AudioSource>(actor);
            actor.stateName = "Sit";
            actor.triggerAnimation = "Wave";
            Add<Rigidbody>(limb = Make<BoxCollider>("Limb", actor.gameObject));
            // The limb starts as a kinematic trigger, so Fall's ragdoll change can be seen.
            limb.GetComponent<Rigidbody>().isKinematic = limb.isTrigger = true;
        });
        Animator anim = actor.GetComponent<Animator>();
        Assert.Equal("Sit", anim.playing);
        actor.StartCheering();
        actor.CallIdle();
        actor.CAllAnimation(true);
        actor.Destroy();
        actor.Smoking();
        // With isrigid false, Fall only sets its bool. Limbs stay triggers and the animator stays
        // on.
        actor.Fall(false);
        foreach (string state in new[] { "Cheering", "idle", "Wave", "Destroy", "Smoking", "Fall" })
            Assert.True(anim.GetBool(state), state);
        Assert.True(actor.GetComponent<AudioSource>().isPlaying && limb.isTrigger && anim.enabled);
        // With isrigid true, Fall makes limbs solid and non-kinematic and turns the animator off.
        actor.isrigid = true;
        actor.Fall(false);
        Assert.False(limb.isTrigger || limb.GetComponent<Rigidbody>().isKinematic || anim.enabled);
        // Stab_Death(1) sets stab only after a delay, between 0.9 and 1.1 seconds.
        actor.Stab_Death(1);
        Host.Run(0.9f);
        Assert.False(anim.GetBool("stab"));
        Host.Run(0.2f);
        Assert.True(anim.GetBool("stab"));
    }
}
