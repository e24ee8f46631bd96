/*
 * Checks the hero's combat scripts by building objects as the Inspector would, firing trigger
 * entries by hand and stepping quarter-second frames to see when timed flags clear. Hero, Touched
 * and Touch set up the actor, a tagged target with a collider and 100 health, and the trigger
 * call. Swip, PoliceCar and TrafficCar do the same for the swipe hand and its targets. The
 * AnimHandler flags are static, so each test sets the ones it depends on.
 */
using FluffyUnderware.Curvy.Controllers;
using Invector;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class HeroTests : EngineTest
{
    /// <summary>
    /// The hero is its own Player, and the Animator sits on the same object so the tests read what
    /// it played.
    /// </summary>
    static AnimHandler Hero()
    {
        AnimHandler hero = Make<AnimHandler>("Hero", "Player");
        hero.Player = hero.gameObject;
        hero.gameObject.AddComponent<Animator>();
        hero.mythrow = Make<Button>("Throw");
        return hero;
    }

    /// <summary>
    /// Name and tag match so AssertGoneAfter can find the object by that string; 100 health lets
    /// damage show as a plain difference, such as 100 to 95.
    /// </summary>
    static Animator Touched(string tag)
    {
        Animator touched = Make<Animator>(tag, tag);
        touched.gameObject.AddComponent<BoxCollider>();
        touched.gameObject.AddComponent<vCharacter>().currentHealth = 100f;
        return touched;
    }

    /// <summary>
    /// Delivers OnTriggerEnter to the trigger's object with the other object's Collider, which is
    /// why each touched object gets a BoxCollider.
    /// </summary>
    static void Touch(Component trigger, Component other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    [Fact]
    public void MeleeButtonsPlayTheirMoveAndClearEveryFlagAfterTheirTime()
    {
        AnimHandler hero = Hero();
        Animator animator = hero.GetComponent<Animator>();
        hero.Swip();
        // canThrow is raised and the button disabled after Swip, so the test sees the swipe's end
        // clear canThrow and turn the button back on.
        AnimHandler.canThrow = true;
        hero.mythrow.interactable = false;
        Assert.True(AnimHandler.canSwipe);
        Assert.Equal("Swip", animator.played);
        // Still on at 2.75 seconds and off by 3.25, so the swipe lasts about three seconds; Kick
        // and LiftUp below have both cleared by 1.5.
        Run(2.75f);
        Assert.True(AnimHandler.canSwipe);
        Run(0.5f);
        Assert.False(AnimHandler.canSwipe || AnimHandler.canThrow);
        Assert.True(hero.mythrow.interactable);

        hero.Kick();
        Assert.True(AnimHandler.canKick);
        Assert.Equal("Kick", animator.played);
        Run(1.5f);
        Assert.False(AnimHandler.canKick);

        hero.LiftUp();
        Assert.True(AnimHandler.swordSlash);
        Assert.Equal("SwordAttack", animator.played);
        Run(1.5f);
        Assert.False(AnimHandler.swordSlash);
    }

    [Fact]
    public void ShieldGoesUpDownAndIsThrown()
    {
        AnimHandler hero = Hero();
        Animator animator = hero.GetComponent<Animator>();
        hero.Shield = new GameObject("Shield");
        BoxCollider shieldCollider = hero.Shield.AddComponent<BoxCollider>();
        shieldCollider.enabled = false;
        hero.toInstantiate = new GameObject("FlyingShield");
        hero.shieldSpawnPoint = new GameObject("SpawnPoint");
        hero.shieldSpawnPoint.transform.position = new Vector3(1f, 2f, 3f);
        AnimHandler.canThrow = false;

        hero.ShieldUp();
        Assert.True(AnimHandler.canThrow);
        Assert.Equal("Shield", animator.played);
        Assert.True(shieldCollider.enabled);
        Assert.False(animator.GetBool("ShieldDown"));
        hero.ShieldDown();
        Assert.False(shieldCollider.enabled);
        Assert.True(animator.GetBool("ShieldDown"));

        hero.ThrowShield();
        Assert.True(AnimHandler.ShieldThrow);
        Assert.False(hero.mythrow.interactable);
        Assert.Equal("ShieldThrow", animator.played);
        // The held shield still shows at 0.75 seconds and is hidden by 1 second, when a copy of
        // toInstantiate stands at the spawn point under Unity's clone name.
        Run(0.75f);
        Assert.True(hero.Shield.activeSelf);
        Run(0.25f);
        Assert.False(hero.Shield.activeSelf);
        Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("FlyingShield(Clone)").transform.position);
        // The throw button stays off at 2.75 seconds and is back on by 3.25.
        Run(1.75f);
        Assert.False(hero.mythrow.interactable);
        Run(0.5f);
        Assert.True(hero.mythrow.interactable);
    }

    [Fact]
    public void CaptainsPunchKillsAMutantAndHurtsAnEnemy()
    {
        CaptainPunch punch = Make<CaptainPunch>("Punch");
        Animator mutant = Touched("Mutant");
        Animator enemy = Touched("Enemy");
        AnimHandler.swordSlash = false;
        // With swordSlash off, the punch kills a Mutant outright but takes only 5 health from an
        // Enemy.
        Touch(punch, mutant);
        Touch(punch, enemy);
        Assert.Equal("Death", mutant.played);
        Assert.Equal(95f, enemy.GetComponent<vCharacter>().currentHealth);
        AssertGoneAfter(4f, "Mutant");
    }

    [Fact]
    public void CaptainsPunchNeedsSwordSlashForEnemy1AndSparesAStrafingEnemy()
    {
        CaptainPunch punch = Make<CaptainPunch>("Punch");
        Animator enemy1 = Touched("Enemy1");
        Animator enemy = Touched("Enemy");
        // Strafing is the only difference from the previous test's Enemy, which lost 5 health with
        // swordSlash off as well.
        enemy.SetBool("Strafing", true);
        AnimHandler.swordSlash = false;
        Touch(punch, enemy1);
        Assert.Null(enemy1.played);
        AnimHandler.swordSlash = true;
        Touch(punch, enemy1);
        Assert.Equal("Death", enemy1.played);
        // Killing Enemy1 uses up swordSlash, so the strafing Enemy is touched with it off.
        Assert.False(AnimHandler.swordSlash);
        Touch(punch, enemy);
        Assert.Equal(100f, enemy.GetComponent<vCharacter>().currentHealth);
    }

    [Fact]
    public void KickKillsAMutantOnlyWhileKicking()
    {
        KickTrigger kick = Make<KickTrigger>("Kick");
        Animator mutant = Touched("Mutant");
        AnimHandler.canKick = false;
        Touch(kick, mutant);
        Assert.Null(mutant.played);
        AnimHandler.canKick = true;
        Touch(kick, mutant);
        Assert.Equal("Death", mutant.played);
        AssertGoneAfter(4f, "Mutant");
    }

    /// <summary>
    /// The three flags pick swipe, grab or lift. The AudioSource is named AnimationsHandler because
    /// the tests find it by that name; the camera and health handler with its Stars image exist and
    /// get a frame before the hand is made.
    /// </summary>
    static SwipHandler Swip(bool swipe, bool grab, bool lift)
    {
        AnimHandler.canSwipe = swipe;
        AnimHandler.canThrow = grab;
        AnimHandler.canLift = lift;
        Make<AudioSource>("AnimationsHandler");
        Make<Camera>("Camera", "MainCamera");
        Health();
        Run(0.25f);
        return Make<SwipHandler>("Swip");
    }

    /// <summary>
    /// Two children let a split show as the child count dropping to zero and a detached child
    /// gaining a Rigidbody.
    /// </summary>
    static GameObject PoliceCar()
    {
        GameObject car = Make<SplitCarScript>("PoliceCar", "PoliceCar").gameObject;
        car.AddComponent<BoxCollider>();
        Child(car, "Door");
        Child(car, "Wheel");
        return car;
    }

    static ActiveInactiveHandler TrafficCar()
    {
        ActiveInactiveHandler car = Make<ActiveInactiveHandler>("TrafficCar", "Traffic Car");
        car.gameObject.AddComponent<BoxCollider>();
        car.gameObject.AddComponent<SplineController>();
        return car;
    }

    [Fact]
    public void SwipeSplitsStopsAndKillsWhatItHitsForStars()
    {
        SwipHandler swip = Swip(true, false, false);
        GameObject police = PoliceCar();
        NavMeshAgent agent = police.AddComponent<NavMeshAgent>();
        ActiveInactiveHandler traffic = TrafficCar();
        traffic.DoNotDestroy = true;
        Animator pedestrian = Touched("Pedestrians");
        Animator enemy = Touched("Enemy");
        // The police car goes in by its Transform because Touch needs a Component; GetComponent
        // then finds its BoxCollider.
        foreach (Component other in new Component[] { police.transform, traffic, pedestrian, enemy })
            Touch(swip, other);

        Assert.False(agent.enabled);
        Assert.Equal(0, police.transform.childCount);
        Assert.NotNull(GameObject.Find("Door").GetComponent<Rigidbody>());
        Assert.True(GameObject.Find("AnimationsHandler").GetComponent<AudioSource>().isPlaying);
        Assert.False(traffic.DoNotDestroy);
        Assert.Equal("Death", pedestrian.played);
        Assert.True(pedestrian.GetBool("Die"));
        Assert.True(enemy.GetBool("Die"));
        // Four targets were hit and Stars is expected at 4 × 0.02 = 0.08, checked to five places.
        Assert.Equal(4 * 0.02f, GameObject.Find("Stars").GetComponent<Image>().fillAmount, 5);
        // A swiped Enemy is gone after 3 seconds, one second sooner than a punched or kicked
        // Mutant.
        AssertGoneAfter(3f, "Enemy");
    }

    [Fact]
    public void GrabHoldsTheFirstObjectAndSplitsIt4SecondsLater()
    {
        SwipHandler swip = Swip(false, true, false);
        GameObject police = PoliceCar();
        police.AddComponent<Rigidbody>();
        police.transform.position = new Vector3(2f, 0f, 0f);
        Animator pedestrian = Touched("Pedestrians");
        // Grabbing clears canThrow, so only the first object is held and the pedestrian stays
        // unparented.
        Touch(swip, police.transform);
        Touch(swip, pedestrian);

        Assert.Null(police.GetComponent<Rigidbody>());
        Assert.Same(swip.transform, police.transform.parent);
        Assert.Null(pedestrian.transform.parent);
        Assert.False(AnimHandler.canThrow);
        // Parented at x = 2 under a hand at the origin, the car keeps that offset, so moving the
        // hand to x = 1 puts it at x = 3.
        swip.transform.position = new Vector3(1f, 0f, 0f);
        Assert.Equal(new Vector3(3f, 0f, 0f), police.transform.position);
        // Whole at 3.75 seconds and split by 4.25, about four seconds after the grab.
        Run(3.75f);
        Assert.Equal(2, police.transform.childCount);
        Run(0.5f);
        Assert.Equal(0, police.transform.childCount);
    }

    [Fact]
    public void LiftPushesAlongForwardAndStopsATrafficCar()
    {
        SwipHandler swip = Swip(false, false, true);
        ActiveInactiveHandler traffic = TrafficCar();
        // TrafficCar adds no Rigidbody, yet one is there afterwards, moving at 30 along the
        // unrotated hand's +z.
        Touch(swip, traffic);
        Assert.Equal(new Vector3(0f, 0f, 30f), traffic.GetComponent<Rigidbody>().velocity);
        Assert.False(traffic.DoNotDestroy);
        Assert.True(GameObject.Find("AnimationsHandler").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SwipeComesBeforeGrabAndGrabBeforeLiftAndOtherTagsAreLeftAlone()
    {
        SwipHandler swip = Swip(true, true, true);
        Animator pedestrian = Touched("Pedestrians");
        // With all three flags on, swipe wins: the pedestrian dies and is not parented.
        Touch(swip, pedestrian);
        Assert.Equal("Death", pedestrian.played);
        Assert.Null(pedestrian.transform.parent);

        // With swipe off, a fresh pedestrian is grabbed rather than lifted.
        AnimHandler.canSwipe = false;
        Animator other = Touched("Pedestrians");
        Touch(swip, other);
        Assert.Same(swip.transform, other.transform.parent);
        Assert.Null(other.GetComponent<Rigidbody>());

        AnimHandler.canSwipe = true;
        Animator player = Touched("Player");
        Touch(swip, player);
        Assert.Null(player.played);
        Assert.False(player.GetBool("Die"));
    }

    [Fact]
    public void ThrowReleasesWhatIsHeld()
    {
        ThrowAnimHandler thrower = Make<ThrowAnimHandler>("Hero");
        thrower.swip = new GameObject("Swip");
        thrower.punch = new GameObject("Punch");
        GameObject thrown = Child(thrower.swip, "Thrown");
        GameObject punched = Child(thrower.punch, "Punched");
        // Objects under swip fly off at 20 along +z; those under punch are only released, with no
        // Rigidbody added.
        AnimHandler.canThrow = true;
        thrower.ThrowHandler();
        Assert.False(AnimHandler.canThrow);
        Assert.Null(thrown.transform.parent);
        Assert.Equal(new Vector3(0f, 0f, 20f), thrown.GetComponent<Rigidbody>().velocity);
        Assert.Null(punched.transform.parent);
        Assert.Null(punched.GetComponent<Rigidbody>());
    }
}
