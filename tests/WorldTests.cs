/*
 * Checks one world behaviour per test: traffic cars that stop and resume, the robot-car
 * transformation, a looping car, companion animations, the crosshair, a spinner, the speed boost,
 * the weapons panel and the chosen character's look. Each test builds its objects as the Inspector
 * would, then calls their handlers or steps quarter-second frames, so timings are checked a frame
 * either side.
 */
using FluffyUnderware.Curvy.Controllers;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests : EngineTest
{
    [Fact]
    public void TrafficCarStopsWhenHitAndRunsAgainAtTheNextCameraLookUp()
    {
        // Clearing DoNotDestroy at 1 second turns the spline off a frame later; it is still off at
        // 15.25 seconds and running again, with DoNotDestroy set, by 16.25.
        Make<Camera>("Main Camera", "MainCamera");
        ActiveInactiveHandler car = Make<ActiveInactiveHandler>("TrafficCar", "Traffic Car");
        SplineController spline = car.gameObject.AddComponent<SplineController>();
        Run(1f);
        car.DoNotDestroy = false;
        Run(0.25f);
        Assert.False(spline.enabled);
        Run(14f);
        Assert.False(spline.enabled);
        Run(1f);
        Assert.True(car.DoNotDestroy);
        Assert.True(spline.enabled);
        // Once the first 50-second resume has run, a later stop schedules its own.
        Run(35f);
        // Stops again at 51.25 and 99.75 seconds, and is running again by 101.75.
        car.DoNotDestroy = false;
        Run(48.5f);
        car.DoNotDestroy = false;
        Run(2f);
        Assert.True(car.DoNotDestroy);
        Assert.True(spline.enabled);
    }

    [Fact]
    public void RobotTurnsIntoTheCarAndBack()
    {
        AnimatorPlayerScript player = Make<AnimatorPlayerScript>("Transformer");
        player.gameObject.AddComponent<AudioSource>();
        player.Robot = new GameObject("Robot");
        // The robot is placed at x = 1 and turned 90° so the animation object can be seen copying
        // its pose.
        player.Robot.transform.position = new Vector3(1f, 0f, 0f);
        player.Robot.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        player.Car = Hidden("Car");
        player.objectAnimate = Hidden("Animate");
        Animator animator = player.objectAnimate.AddComponent<Animator>();
        player.carControls = Hidden("CarControls");
        player.RobotControls = new GameObject("RobotControls");
        player.FireManager = new GameObject("FireManager");
        player.TransformButton = new GameObject("TransformButton");
        Run(0.25f);

        // Turning into the car plays a sound, hides the robot side, shows the animation object
        // playing R to C and enables car controls.
        player.TransformFunction();
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.False(player.TransformButton.activeSelf || player.FireManager.activeSelf || player.Robot.activeSelf || player.RobotControls.activeSelf);
        Assert.True(player.objectAnimate.activeSelf && player.carControls.activeSelf);
        Assert.Equal("R to C", animator.played);
        Assert.Equal(player.Robot.transform.position, player.objectAnimate.transform.position);
        Assert.Equal(player.Robot.transform.rotation, player.objectAnimate.transform.rotation);
        // The animation object is moved so the car, shown after 3.25 seconds, is seen to take its
        // pose rather than the robot's.
        player.objectAnimate.transform.position = new Vector3(5f, 0f, 0f);
        Run(3.25f);
        Assert.True(player.Car.activeSelf && player.TransformButton.activeSelf);
        Assert.False(player.objectAnimate.activeSelf);
        Assert.Equal(new Vector3(5f, 0f, 0f), player.Car.transform.position);
        Assert.Equal(player.objectAnimate.transform.rotation, player.Car.transform.rotation);

        // The reverse plays C to R and restores robot controls and fire manager at once; the robot
        // itself shows after 3.25 seconds.
        player.TransformFunction();
        Assert.Equal("C to R", animator.played);
        Assert.True(player.FireManager.activeSelf && player.RobotControls.activeSelf);
        Assert.False(player.carControls.activeSelf || player.Car.activeSelf);
        Run(3.25f);
        Assert.True(player.Robot.activeSelf && player.TransformButton.activeSelf);

        // Keys C and X start the same two transformations.
        Engine.Press(KeyCode.C);
        Run(0.25f);
        Assert.Equal("R to C", animator.played);
        Engine.Press(KeyCode.X);
        Run(0.25f);
        Assert.Equal("C to R", animator.played);
        Assert.True(player.RobotControls.activeSelf && player.FireManager.activeSelf);
    }

    [Fact]
    public void LoopingCarRunsToItsTargetAndStartsAgain()
    {
        CarmovementScript car = Make<CarmovementScript>("Car");
        car.startPos = new GameObject("Start").transform;
        car.target = new GameObject("Target").transform;
        car.target.position = new Vector3(4f, 0f, 0f);
        car.speed = 2f;
        // Speed 2 over half-second frames moves 1 unit a frame: 0, 1, 2, 3, then the frame that
        // would reach x = 4 puts the car back at start.
        float[] path = new float[9];
        for (int frame = 0; frame < path.Length; frame++)
        {
            Engine.Frame(0.5f);
            path[frame] = car.transform.position.x;
        }
        Assert.Equal(new[] { 0f, 1f, 2f, 3f, 0f, 1f, 2f, 3f, 0f }, path);
    }

    [Fact]
    public void CompanionsJumpWhenReachedAndWalkWhenTheSplineStarts()
    {
        ControlReached control = Make<ControlReached>("Control");
        control.Hulk = Make<Animator>("Hulk").gameObject;
        control.Robot = Make<Animator>("Robot").gameObject;
        control.OnReached();
        Assert.Equal("Jump", control.Hulk.GetComponent<Animator>().played);
        Assert.Equal("Jump", control.Robot.GetComponent<Animator>().played);
        control.SplineStarted();
        Assert.Equal("Walk", control.Hulk.GetComponent<Animator>().played);
        Assert.Equal("Walk", control.Robot.GetComponent<Animator>().played);
    }

    [Fact]
    public void CrosshairStandsAt150AtTheTexturesSize()
    {
        CrossHairScript crosshair = Make<CrossHairScript>("Crosshair");
        crosshair.crosshair = new Texture2D(32, 16);
        Run(0.25f);
        // The rect stands at (150, 150) and takes the texture's 32 by 16 size.
        Assert.Equal(new Rect(150f, 150f, 32f, 16f), crosshair.position);
    }

    [Fact]
    public void SpinnerTurns3DegreesAboutItsForwardAxisEachFrame()
    {
        RadicalRotation spinner = Make<RadicalRotation>("Spinner");
        // Two frames at 3° give 6° about z: forward stays (0, 0, 1) while the x axis turns by 6°.
        Run(0.5f);
        Near(new Vector3(0f, 0f, 1f), spinner.transform.forward);
        Near(Quaternion.Euler(0f, 0f, 6f) * new Vector3(1f, 0f, 0f), spinner.transform.rotation * new Vector3(1f, 0f, 0f));
    }

    [Fact]
    public void SpeedBoostRunsWhileTheButtonIsDown()
    {
        SPeedHandler speed = Make<SPeedHandler>("Speed");
        speed.player = Make<vThirdPersonController>("Hero");
        speed.effect = Make<MotionBlur>("Effect").gameObject;
        GameObject lines = Child(speed.effect, "SpeedLines", false);
        // While held, extraMoveSpeed is 10 and the blur and the lines, which start inactive, are
        // on; releasing returns 0 and turns both off.
        speed.speedbtndown();
        Assert.Equal(10f, speed.player.extraMoveSpeed);
        Assert.True(speed.effect.GetComponent<MotionBlur>().enabled && lines.activeSelf);
        speed.speedbtnup();
        Assert.Equal(0f, speed.player.extraMoveSpeed);
        Assert.False(speed.effect.GetComponent<MotionBlur>().enabled || lines.activeSelf);
    }

    /// <summary>
    /// Five sprites for four guns: sprite 0 goes with punch mode. Objects start hidden where the
    /// tests check they get shown.
    /// </summary>
    static FireManagerScript Weapons()
    {
        FireManagerScript weapons = Make<FireManagerScript>("FireManager");
        weapons.Player = Make<Animator>("Hero", "Player").gameObject;
        weapons.FireCam = Hidden("FireCam");
        weapons.NormalCam = new GameObject("NormalCam");
        weapons.Cube2 = Hidden("Cube2");
        weapons.Guns = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        weapons.GunsObjects = new[] { Hidden("Gun1"), Hidden("Gun2"), Hidden("Gun3"), Hidden("Gun4") };
        weapons.fireButton1 = Hidden("Fire1");
        weapons.fireButton2 = Hidden("Fire2");
        weapons.PunchButton = new GameObject("Punch");
        weapons.GunChangerButton = Make<Button>("GunChanger");
        weapons.GunChangerButton.gameObject.AddComponent<Image>();
        Run(0.25f);
        return weapons;
    }

    [Fact]
    public void WeaponsPanelChangesGunsKicksAndShoots()
    {
        FireManagerScript weapons = Weapons();
        Image image = weapons.GunChangerButton.GetComponent<Image>();
        // Press n of 1 to 4 shows sprite n, gun object n - 1 and the fire buttons, with currentGun
        // n - 1; the fifth wraps to sprite 0, hides all guns and shows the punch button.
        for (int gun = 1; gun <= 5; gun++)
        {
            weapons.GunChanger();
            Assert.Same(weapons.Guns[gun % 5], image.sprite);
            for (int i = 0; i < 4; i++)
                Assert.Equal(i == gun - 1, weapons.GunsObjects[i].activeSelf);
            Assert.Equal(gun < 5, weapons.fireButton1.activeSelf && weapons.fireButton2.activeSelf);
            Assert.Equal(gun == 5, weapons.PunchButton.activeSelf);
            if (gun < 5) Assert.Equal(gun - 1, FireManagerScript.currentGun);
        }

        weapons.Kick();
        Assert.Equal("Kick", weapons.Player.GetComponent<Animator>().played);
        Assert.True(weapons.Cube2.activeSelf && FireManagerScript.ShouldKick);
        // ShouldKick still holds at 1.75 seconds and has cleared by 2.25.
        Run(1.75f);
        Assert.True(FireManagerScript.ShouldKick);
        Run(0.5f);
        Assert.False(FireManagerScript.ShouldKick);

        weapons.ShootStart();
        Assert.True(weapons.FireCam.activeSelf && FireManagerScript.StartShooting);
        Assert.False(weapons.NormalCam.activeSelf);
        weapons.ShootEnd();
        Assert.False(weapons.FireCam.activeSelf || FireManagerScript.StartShooting);
        Assert.True(weapons.NormalCam.activeSelf);
        // After ShootEnd the player and the normal camera both face +x.
        Near(new Vector3(1f, 0f, 0f), weapons.Player.transform.forward);
        Near(new Vector3(1f, 0f, 0f), weapons.NormalCam.transform.forward);

        // played is cleared so the Kick seen after pressing 5 must come from the key.
        weapons.Player.GetComponent<Animator>().played = null;
        Engine.Press(KeyCode.Alpha5);
        Run(0.25f);
        Assert.Equal("Kick", weapons.Player.GetComponent<Animator>().played);
    }

    [Fact]
    public void ShootStartTakesEffectOnceUntilShootEnd()
    {
        FireManagerScript weapons = Weapons();
        // A second ShootStart before ShootEnd changes nothing, so the player's 45° turn leaves the
        // panel facing +z; after ShootEnd, the next ShootStart leaves it facing +x.
        weapons.ShootStart();
        weapons.Player.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        weapons.ShootStart();
        Near(new Vector3(0f, 0f, 1f), weapons.transform.forward);
        weapons.ShootEnd();
        weapons.ShootStart();
        Near(new Vector3(1f, 0f, 0f), weapons.transform.forward);
    }

    [Theory]
    [InlineData(0, false, 0)]
    [InlineData(1, false, 1)]
    [InlineData(2, true, 2)]
    [InlineData(5, false, -1)]
    public void ChosenCharacterGetsItsLookAndTheHealthBarFollowsHealth(int saved, bool yellow, int texture)
    {
        // Saved 0 and 1 tint red and 2 yellow, each with its own texture; 5 matches none and
        // leaves the default color and no texture.
        PlayerPrefs.SetInt("Player", saved);
        Health().HealthBar.fillAmount = 1f;
        characterHandler handler = Make<characterHandler>("Hero");
        handler.gameObject.AddComponent<Invector.vCharacter>().currentHealth = 75f;
        handler.player = handler.gameObject;
        Texture[] textures = { new Texture(), new Texture(), new Texture() };
        handler.playertex1 = textures[0];
        handler.playertex2 = textures[1];
        handler.playertex3 = textures[2];
        GameObject model = Child(handler.gameObject, "Model");
        Child(model, "Head");
        Material[] materials = { new Material(), new Material() };
        // The Body renderer's first material takes the tint as color and emission, the second the
        // texture as main texture and emission map.
        Child(model, "Body").AddComponent<SkinnedMeshRenderer>().materials = materials;
        // After one frame time is stopped, and 75 health brings the bar, started full, down to
        // 0.75.
        Engine.Frame(0.25f);

        Assert.Equal(0f, Time.timeScale);
        Color tint = texture < 0 ? default : yellow ? Color.yellow : Color.red;
        Assert.Equal(tint, materials[0].color);
        Assert.Equal(tint, materials[0].GetColor("_EmissionColor"));
        Assert.Same(texture < 0 ? null : textures[texture], materials[1].mainTexture);
        Assert.Same(texture < 0 ? null : textures[texture], materials[1].GetTexture("_EmissionMap"));
        Assert.Equal(0.75f, GameObject.Find("HealthBar").GetComponent<Image>().fillAmount);
    }
}
