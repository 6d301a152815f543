using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

/// <summary>
/// Disguises and reveals, the werewolf's chase and health, villagers hurt, and the
/// villagers' patrol and battle.
/// </summary>
public class VillagerTests
{
    /// <summary>
    /// Counts live objects by name, which is how spawned effects such as Dead body, Blood and Boom
    /// are checked.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);

    [Fact]
    public void ADisguisedVillagerTouchedLeavesOneWerewolfAndGoesTwoSecondsLater()
    {
        Game.Play();
        var villagers = Object.FindObjectsOfType<SwapScript>();
        // Tags follow RandomWare: number 1 starts as Enemy, and any other number starts as Player.
        Assert.All(villagers, v => Assert.Equal(v.GetComponent<RandomWare>().number == 1 ? "Enemy" : "Player", v.tag));

        var villager = villagers[0];
        Game.Werewolf();
        // A second touch after the reveal still leaves one werewolf. The villager shows boom and
        // hides its mesh, and it is destroyed between 1.9 and 2 seconds later.
        Game.Touch(villager, Game.Warrior.controller);
        Engine.Frame(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Warewolf"));
        Assert.True(villager.boom.activeSelf);
        Assert.False(villager.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Engine.Run(1.9f);
        Assert.True(villager != null);
        Engine.Run(0.1f);
        Assert.True(villager == null);
    }

    [Fact]
    public void APlainVillagerDropsOneKitHoweverOftenTouched()
    {
        Game.Play();
        var villager = Game.Find<SwapScript>();
        villager.gameObject.tag = "Player";
        // Three touches, a frame apart, drop exactly one Life or Energy pickup in all and leave
        // the villager alive.
        for (int i = 0; i < 3; i++)
        {
            Game.Touch(villager, Game.Warrior.controller);
            Engine.Frame(0.02f);
        }
        Assert.Equal(1, GameObject.FindGameObjectsWithTag("Life").Length + GameObject.FindGameObjectsWithTag("Energy").Length);
        Assert.True(villager != null);
    }

    [Fact]
    public void AWerewolfChasesTheNearerOfTheWarriorAndItsVillager()
    {
        Game.Play();
        var warrior = Game.Warrior.transform;
        var wolf = Game.Werewolf();
        var villager = Object.FindObjectsOfType<SwapScript>()[2];
        float From(Transform t) => Vector3.Distance(t.position, wolf.transform.position);
        villager.GetComponent<NavMeshAgent>().enabled = false;
        // The villager is placed 4 units along x from the wolf.
        villager.transform.position = wolf.transform.position + new Vector3(4, 0, 0);

        // With no villager targeted, the wolf walks toward the warrior and closes more than a unit
        // in half a second.
        var before = From(warrior);
        Engine.Run(0.5f);
        Assert.True(From(warrior) < before - 1);
        Assert.True(wolf.anim.GetBool("IsWalking"));

        // The Detection child's trigger sets the villager as the target. The wolf closes on it
        // and, by 2.5 seconds, stops walking while facing it.
        Game.Touch(wolf.GetComponentInChildren<Detection>(), villager.GetComponent<Collider>());
        Assert.Same(villager.gameObject, wolf.villager);
        before = From(villager.transform);
        Engine.Run(0.5f);
        Assert.True(From(villager.transform) < before - 1);
        Engine.Run(2);
        Game.AssertLooksAt(villager.transform.position, wolf.transform);
        Assert.False(wolf.anim.GetBool("IsWalking"));
        // With the warrior 10 units off the wolf does not attack; at 1 unit it attacks within half
        // a second, facing him.
        warrior.position = wolf.transform.position + new Vector3(0, 0, 10);
        Engine.Frame(0.02f);
        Assert.False(wolf.anim.GetBool("IsAttacking"));

        warrior.position = wolf.transform.position + new Vector3(0, 0, 1);
        Engine.Run(0.5f);
        Assert.True(wolf.anim.GetBool("IsAttacking"));
        Game.AssertLooksAt(warrior.position, wolf.transform);

        // With its target cleared and the warrior's health at 0, the wolf takes the object found
        // by the Player tag as its new villager.
        wolf.villager = null;
        villager.gameObject.tag = "Player";
        CharControl.playerHealth = 0;
        Engine.Frame(0.02f);
        Assert.Same(GameObject.FindGameObjectWithTag("Player"), wolf.villager);
    }

    [Fact]
    public void AClawCostsAVillagerFifteenWhileHittingAndADisguisedOneTurnsAtFifty()
    {
        Game.Play();
        var wolf = Game.Werewolf();
        var villager = Object.FindObjectsOfType<SwapScript>()[1];
        villager.gameObject.tag = "Enemy";
        var body = villager.GetComponentInChildren<VillagerGettingDamage>();
        var claw = Game.Collider("EnemyHit");
        // A claw touch outside the Bite state's hitting costs nothing.
        Game.Touch(body, claw);
        Assert.Equal(100, body.localHealth);

        // During hitting, three touches cost 15 each, taking health from 100 to 55, and this
        // Enemy-tagged villager has not yet turned.
        wolf.anim.SetState("Bite", "hitting");
        for (int i = 0; i < 3; i++)
        {
            Game.Touch(body, claw);
        }
        Engine.Frame(0.02f);
        Assert.Equal(55, body.localHealth);
        Assert.Single(GameObject.FindGameObjectsWithTag("Warewolf"));
        // A fourth touch takes health to 40, below fifty. Within 0.1 second a second werewolf
        // appears, and two seconds later the villager is gone with no dead body left.
        Game.Touch(body, claw);
        Engine.Run(0.1f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Warewolf").Length);
        Engine.Run(2);
        Assert.True(villager == null);
        Assert.Equal(0, Count("Dead body"));
    }

    [Fact]
    public void AVillagerAtZeroLeavesADeadBodyAndGoes()
    {
        Game.Play();
        var villager = Game.Find<SwapScript>();
        villager.gameObject.tag = "Player";
        // At health 0, a plain villager is destroyed within one frame and leaves one Dead body.
        villager.GetComponentInChildren<VillagerGettingDamage>().localHealth = 0;
        Engine.Frame(0.02f);
        Assert.True(villager == null);
        Assert.Equal(1, Count("Dead body"));
    }

    [Fact]
    public void ASwordCostsSevenInALAndFortyInARAndTheWerewolfFallsAtZero()
    {
        Game.Play();
        var wolf = Game.Werewolf();
        var health = wolf.GetComponent<HealthScript>();
        var warriorAnim = Game.Warrior.GetComponent<Animator>();
        var blade = Game.Collider("Sword");
        // Without an attack state, the sword costs nothing.
        Game.Touch(wolf, blade);
        Assert.Equal(100, health.localHealth);

        // In AL a hit costs 7, taking health from 100 to 93. It sets IsGettingDamage for under
        // half a second and spawns one Blood.
        warriorAnim.SetState("Attack Left ", "AL");
        Game.Touch(wolf, blade);
        Assert.Equal(93, health.localHealth);
        Assert.True(wolf.anim.GetBool("IsGettingDamage"));
        Assert.Equal(1, Count("Blood"));
        Engine.Run(0.5f);
        Assert.False(wolf.anim.GetBool("IsGettingDamage"));

        // In AR, the sword hit and the Axe-tagged touch together take 47, from 93 to 46. The
        // wolf's slider shows 46 and is parented to the wolf.
        warriorAnim.SetState("Attack Right", "AR");
        Game.Touch(wolf, blade);
        var axe = new GameObject("Axe") { tag = "Axe" }.AddComponent<Collider>();
        Game.Touch(wolf, axe);
        Engine.Frame(0.02f);
        Assert.Equal(46, health.localHealth);
        Assert.Equal(46, health.slider.value);
        Assert.Same(wolf.transform, health.slider.transform.parent);
        // A second later the SliderControl healthbar shows 46, and the blood is gone.
        Engine.Run(1);
        Assert.Equal(46, Game.Find<SliderControl>().healthbar.value);
        Assert.Equal(0, Count("Blood"));

        // Two more AR hits take 46 past zero. The wolf is destroyed and leaves one Boom and one
        // Dead body.
        Game.Touch(wolf, blade);
        Game.Touch(wolf, blade);
        Engine.Frame(0.02f);
        Assert.True(wolf == null);
        Assert.Equal(1, Count("Boom"));
        Assert.Equal(1, Count("Dead body"));
    }

    [Fact]
    public void AVillagerPatrolsItsWaypointsAndStopsToFaceTheWarrior()
    {
        Game.Play();
        var ai = Game.Find<AIScriptVIll>();
        // The villager starts facing waypoint 0, reaches it within 6 seconds, and faces waypoint 1
        // one frame later.
        var first = ai.waypoints[0].transform.position;
        Game.AssertLooksAt(first, ai.transform);
        Engine.Run(6);
        Assert.Equal(1, ai.waypointInd);
        Engine.Frame(0.02f);
        Game.AssertLooksAt(ai.waypoints[1].transform.position, ai.transform);

        var warrior = Game.Warrior;
        // A warrior 3 units off who enters the trigger stops the villager in place, facing him
        // with Visible set. About two seconds later visible and Visible are both clear.
        warrior.transform.position = ai.transform.position + new Vector3(3, 0, 0);
        Game.Touch(ai, warrior.controller);
        Engine.Frame(0.02f);
        var stopped = ai.transform.position;
        Engine.Run(1);
        Game.AssertNear(stopped, ai.transform.position);
        Game.AssertLooksAt(warrior.transform.position, ai.transform);
        Assert.True(ai.mAnim.GetBool("Visible"));
        Engine.Run(1);
        Assert.False(ai.visible || ai.mAnim.GetBool("Visible"));
    }

    [Fact]
    public void AWerewolfEnteringMakesAVillagerFollowAndAttackIt()
    {
        Game.Play();
        var wolf = Game.Werewolf();
        wolf.GetComponent<NavMeshAgent>().enabled = false;
        var ai = Object.FindObjectsOfType<AIScriptVIll>()[1];
        // The wolf is held 3 units from villager 1. The bool key keeps its trailing space, since
        // "IsAttacking " is a different name from "IsAttacking".
        wolf.transform.position = ai.transform.position + new Vector3(0, 0, 3);
        Game.Touch(ai, wolf.GetComponent<Collider>());
        Engine.Run(2);
        Assert.False(ai.mAnim.GetBool("IsAttacking "));
        Engine.Run(4);
        // At 2 seconds the villager is not yet attacking. By 6 seconds it is within 0.9 units and
        // attacking.
        Assert.True(Vector3.Distance(ai.transform.position, wolf.transform.position) <= 0.9f);
        Assert.True(ai.mAnim.GetBool("IsAttacking "));
    }
}
