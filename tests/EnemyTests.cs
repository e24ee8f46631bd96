/*
 * Checks the mission trigger, the soldier squad, the cannon shot, the gunman and the firing
 * soldier on the stub engine. Each test builds its objects by hand, passes trigger and collision
 * contacts with SendMessage, lets scaled time pass, and then asserts on positions, animator
 * states, health bars and removal. Shot and Gunman build setups that several tests share. The
 * numbers are linked: the player stands at the origin unless moved, and the gunman and the firing
 * soldier start at z = 10 with a stopping distance of 5. Moving them to z = 4 or 3 puts them
 * within range, after which each shot lowers the health bar by a fixed amount.
 */
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : EngineTest
{
    [Fact]
    public void ArmyMissionStartsWhenThePlayerEntersOnly()
    {
        ArmyMisssionStart trigger = Make<ArmyMisssionStart>("ArmyTrigger");
        trigger.gameObject.AddComponent<bl_MiniMapItem>().icon = new GameObject("Icon");
        trigger.StartMissionPanel = Hidden("StartMissionPanel");
        MissionHandler.MissionDefiner = null;
        // A collider with a tag other than Player must leave the trigger, the panel and the
        // mission as they were.
        trigger.gameObject.SendMessage("OnTriggerEnter", Make<BoxCollider>("Car", "Traffic Car"));
        Assert.True(trigger.gameObject.activeSelf);
        Assert.False(trigger.StartMissionPanel.activeSelf);
        Assert.Null(MissionHandler.MissionDefiner);

        trigger.gameObject.SendMessage("OnTriggerEnter", Make<BoxCollider>("Hero", "Player"));
        Assert.False(trigger.gameObject.activeSelf);
        // Entering also removes the trigger's minimap icon, so looking it up by name finds
        // nothing.
        Assert.Null(GameObject.Find("Icon"));
        Assert.True(trigger.StartMissionPanel.activeSelf);
        Assert.Equal("Army", MissionHandler.MissionDefiner);
    }

    [Fact]
    public void SoldiersGoForThePlayerWhenItEnters()
    {
        BoxCollider player = Make<BoxCollider>("Hero", "Player");
        // The player stands away from the soldiers, so equal destinations show that each agent was
        // sent to where the player stood.
        player.transform.position = new Vector3(10f, 0f, 0f);
        ArmySoldiersScript army = Make<ArmySoldiersScript>("ArmyTrigger");
        army.soliderParent = Hidden("Soldiers");
        NavMeshAgent[] agents = new NavMeshAgent[2];
        for (int i = 0; i < agents.Length; i++)
        {
            GameObject soldier = Child(army.soliderParent, "Soldier");
            soldier.tag = "Solider";
            soldier.AddComponent<EnemyFiringScript>();
            agents[i] = soldier.AddComponent<NavMeshAgent>();
        }
        army.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(army.soliderParent.activeSelf);
        Assert.All(agents, agent => Assert.Equal(player.transform.position, agent.destination));
    }

    static CannonMovement Shot()
    {
        new GameObject("Target") { tag = "Target" }.transform.position = new Vector3(10f, 0f, 0f);
        CannonMovement shot = Make<CannonMovement>("Shot");
        shot.shieldHit = new GameObject("ShieldHit");
        shot.playerHit = new GameObject("PlayerHit");
        Run(0.25f);
        return shot;
    }

    [Fact]
    public void CannonShotHomesOnTheTargetAndIsGoneAfter3Seconds()
    {
        CannonMovement shot = Shot();
        // Moving 2.5 units in 0.25 s toward the target at x = 10 means the shot flies 10 units a
        // second.
        Assert.Equal(new Vector3(2.5f, 0f, 0f), shot.transform.position);
        AssertGoneAfter(3f, "Shot");
    }

    [Fact]
    public void CannonShotHitsTheShieldThePlayerOrAnythingElse()
    {
        Shot();
        BoxCollider shield = Make<BoxCollider>("Shield", "Shield");
        shield.transform.position = new Vector3(0f, 5f, 0f);
        GameObject.Find("Shot").SendMessage("OnCollisionEnter", new Collision { collider = shield });
        // The shield-hit effect is a copy made where the shield stands, named with the (Clone)
        // suffix that the stub's Instantiate adds.
        Assert.Equal(shield.transform.position, GameObject.Find("ShieldHit(Clone)").transform.position);
        Assert.Null(GameObject.Find("Shot"));

        Shot();
        BoxCollider player = Make<BoxCollider>("Hero", "Player");
        player.gameObject.AddComponent<Invector.vCharacter>().currentHealth = 100f;
        GameObject.Find("Shot").SendMessage("OnCollisionEnter", new Collision { collider = player });
        // One hit takes 5 from 100 health.
        Assert.Equal(95f, player.GetComponent<Invector.vCharacter>().currentHealth);
        Assert.Equal(new Vector3(10f, 0f, 0f), GameObject.Find("PlayerHit(Clone)").transform.position);
        Assert.Null(GameObject.Find("Shot"));

        Shot();
        // A collider tagged neither Shield nor Player still removes the shot.
        GameObject.Find("Shot").SendMessage("OnCollisionEnter", new Collision { collider = Make<BoxCollider>("Wall") });
        Assert.Null(GameObject.Find("Shot"));
    }

    static CharacterCall Gunman(out HealthStaminaHandler health)
    {
        Make<BoxCollider>("Hero", "Player");
        health = Health();
        CharacterCall gunman = Make<CharacterCall>("Gunman");
        gunman.transform.position = new Vector3(0f, 0f, 10f);
        gunman.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 5f;
        gunman.gameObject.AddComponent<SplineController>();
        gunman.gameObject.AddComponent<Animator>();
        gunman.gameObject.AddComponent<AudioSource>();
        // The pistol starts hidden; Muzzle is its first child and Flash its second, which the
        // other test reads with GetChild(1).
        gunman.Pistol = Child(gunman.gameObject, "Pistol", false);
        Child(gunman.Pistol, "Muzzle").transform.position = new Vector3(0f, 1f, 10f);
        Child(gunman.Pistol, "Flash", false);
        return gunman;
    }

    [Fact]
    public void GunmanChasesThePlayerShootsAndLeaves30SecondsAfterReachingIt()
    {
        CharacterCall gunman = Gunman(out HealthStaminaHandler health);
        Animator animator = gunman.GetComponent<Animator>();
        NavMeshAgent agent = gunman.GetComponent<NavMeshAgent>();
        // The agent is pointed at where the gunman stands, so a destination still unchanged after
        // a second shows that no chase began before GoTrue.
        agent.destination = gunman.transform.position;
        Run(1f);
        Assert.True(gunman.GetComponent<SplineController>().enabled);
        Assert.False(animator.GetBool("Run"));
        Assert.Equal(gunman.transform.position, agent.destination);

        gunman.GoTrue();
        Run(0.25f);
        // With the gunman at z = 10 and the player at the origin, facing the player means looking
        // along -z.
        Near(new Vector3(0f, 0f, -1f), gunman.transform.forward);
        Assert.False(gunman.GetComponent<SplineController>().enabled);
        Assert.True(animator.GetBool("Run"));
        Assert.Equal(new Vector3(0f, 0f, 0f), agent.destination);
        Assert.Equal("Running", animator.played);
        Assert.False(gunman.Pistol.activeSelf);

        // z = 4 is inside the stopping distance of 5, which the test takes as reaching the player
        // and starting to fire.
        gunman.transform.position = new Vector3(0f, 0f, 4f);
        Run(0.25f);
        Assert.True(gunman.Pistol.activeSelf);
        Assert.True(animator.GetBool("GunFire"));
        // One shot of 0.02 lands at once, none lands in the next 0.75 s and a second lands by 1.5
        // s, so shots come between 1 and 1.5 s apart; comparing to 5 decimals absorbs float error.
        Assert.Equal(1f - 0.02f, health.HealthBar.fillAmount, 5);
        Run(0.75f);
        Assert.Equal(1f - 0.02f, health.HealthBar.fillAmount, 5);
        Run(0.5f);
        Assert.Equal(1f - 0.04f, health.HealthBar.fillAmount, 5);
        // 1.5 s have already run since the gunman was put within range, so 28.75 more bring the
        // total past the 30 s of the name.
        AssertGoneAfter(28.75f, "Gunman");
    }

    [Fact]
    public void GunmanFiresOnlyWhileThePlayerIsInsideFlashesAndDiesAtTheSecondGoTrue()
    {
        CharacterCall gunman = Gunman(out HealthStaminaHandler health);
        BoxCollider player = GameObject.Find("Hero").GetComponent<BoxCollider>();
        Animator animator = gunman.GetComponent<Animator>();
        gunman.transform.position = new Vector3(0f, 0f, 4f);
        Run(0.25f);
        // Leaving the trigger mutes the gunman and keeps GoTrue from restarting fire until the
        // player enters again.
        gunman.gameObject.SendMessage("OnTriggerExit", player);
        Assert.True(gunman.GetComponent<AudioSource>().mute);
        gunman.GoTrue();
        Run(0.25f);
        Assert.False(animator.GetBool("GunFire"));
        gunman.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.False(gunman.GetComponent<AudioSource>().mute);
        Run(0.25f);
        Assert.True(animator.GetBool("GunFire"));

        gunman.InstantiateMuzleFlash();
        Assert.True(gunman.Pistol.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(gunman.GetComponent<AudioSource>().isPlaying);
        Run(0.5f);
        Assert.False(gunman.Pistol.transform.GetChild(1).gameObject.activeSelf);

        // A second GoTrue is the death the name speaks of, and the stars bar reads 0.04
        // afterwards.
        gunman.GoTrue();
        Assert.Equal("Death", animator.played);
        Assert.Equal(0.04f, health.Stars.fillAmount, 5);
        AssertGoneAfter(2f, "Gunman");
    }

    [Fact]
    public void FiringEnemyShootsWithinRangeUntilItDiesAndLeaves3SecondsAfterThePlayer()
    {
        BoxCollider player = Make<BoxCollider>("Hero", "Player");
        HealthStaminaHandler health = Health();
        EnemyFiringScript enemy = Make<EnemyFiringScript>("Soldier");
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        enemy.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 5f;
        Animator animator = enemy.gameObject.AddComponent<Animator>();
        GunScript gun = Make<GunScript>("Gun");
        gun.gameObject.AddComponent<AudioSource>();
        gun.MuzzleFlash = Hidden("MuzzleFlash");
        enemy.Gun = gun.gameObject;
        Run(0.25f);
        // At z = 10 the soldier faces the origin along -z, but at 10 units, beyond its stopping
        // distance of 5, no state plays yet.
        Near(new Vector3(0f, 0f, -1f), enemy.transform.forward);
        Assert.Null(animator.played);

        enemy.transform.position = new Vector3(0f, 0f, 3f);
        Run(0.25f);
        Assert.Equal("Fire", animator.played);
        // Each soldier shot takes 0.08, four times the gunman's 0.02, and again the second one
        // lands between 1 and 1.5 s after the first.
        Assert.Equal(1f - 0.08f, health.HealthBar.fillAmount, 5);
        Assert.True(gun.MuzzleFlash.activeSelf);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying);
        Run(0.75f);
        Assert.Equal(1f - 0.08f, health.HealthBar.fillAmount, 5);
        Run(0.5f);
        Assert.Equal(1f - 0.16f, health.HealthBar.fillAmount, 5);

        // played is cleared so that any state played after Die is set would show; the flash is
        // expected off as well.
        animator.SetBool("Die", true);
        animator.played = null;
        Run(1f);
        Assert.Null(animator.played);
        Assert.False(gun.MuzzleFlash.activeSelf);

        enemy.gameObject.SendMessage("OnTriggerExit", player);
        // The body stays until the player leaves and goes 3 s after that.
        AssertGoneAfter(3f, "Soldier");
    }
}
