/*
 * Each test starts a scene with Game.Play, sets camera rotations, input axes, presses or contacts,
 * and advances simulated time with Engine.Frame or Engine.Run. It then checks the warrior's
 * position, Animator booleans, static CharControl fields and the camera transforms. Health, energy
 * and alive are static fields, so tests assign them directly to reach edge cases such as zero
 * health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Walking and the VR view, the attacks, hurt and death, the pickups and the
/// third-person camera.
/// </summary>
public class WarriorTests
{
    [Fact]
    public void LookingDownWalksForwardAndLookingUpStops()
    {
        Game.Play();
        var warrior = Game.Warrior;
        // A pitch of 40 looks down and a yaw of 90 faces +x, so one second of walking must move
        // along x only, keeping z near zero and y at 0.
        warrior.vrCamera.rotation = Quaternion.Euler(40, 90, 0);
        Engine.Run(1);
        var walked = warrior.transform.position;
        Assert.True(walked.x > 1 && System.Math.Abs(walked.z) < 0.01f && walked.y == 0, $"walked to {walked}");
        Assert.True(warrior.GetComponent<Animator>().GetBool("IsRunning"));

        // A pitch of -30 looks up, which stops the walk: IsWalking drops to 0 and the position
        // stays where the first second ended.
        warrior.vrCamera.rotation = Quaternion.Euler(-30, 90, 0);
        Engine.Run(1);
        Assert.Equal(0, warrior.IsWalking);
        Game.AssertNear(walked, warrior.transform.position);

        // Looking down again with a new yaw of 0 restarts the run.
        warrior.vrCamera.rotation = Quaternion.Euler(40, 0, 0);
        Engine.Run(1);
        Assert.True(warrior.GetComponent<Animator>().GetBool("IsRunning"));
    }

    [Fact]
    public void WithAGamepadTheVerticalAxisDrivesAndBackwardGoesAtHalfSpeed()
    {
        Game.Play(controller: 1);
        var warrior = Game.Warrior;
        warrior.vrCamera.rotation = Quaternion.Euler(0, 90, 0);
        // One frame runs before the axis is set, so the warrior takes its yaw-90 facing from the
        // camera before it is driven.
        Engine.Frame(0.02f);
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        // Full forward for one second reaches x ≈ 6, which is 6 units per second.
        Assert.Equal(6, warrior.transform.position.x, 1);

        Input.SetAxis("Vertical", -1);
        Engine.Run(1);
        // Full backward for one second goes from 6 back to 3, which is 3 units per second, half
        // the forward speed.
        Assert.Equal(3, warrior.transform.position.x, 1);
        Assert.True(warrior.GetComponent<Animator>().GetBool("IsRunningBack"));
    }

    [Fact]
    public void TheViewSitsAtTheHeadTurnsTheWarriorAndMovesBackDuringAttacksAndAfterDeath()
    {
        Game.Play();
        var view = Game.Find<VRcontrol>();
        view.vrcamera.rotation = Quaternion.Euler(10, 60, 0);
        Engine.Frame(0.02f);
        // Only the camera's yaw of 60 reaches the player; its pitch of 10 is dropped.
        Game.AssertAngles(new Vector3(0, 60, 0), view.player.eulerAngles);
        Game.AssertNear(view.head.position, view.vrcamera.position);

        // The state name keeps its trailing space. In this state, tagged "AL", the view moves the
        // camera to secondPosition instead of the head.
        view.playerAnim.SetState("Attack Left ", "AL");
        Engine.Frame(0.02f);
        Game.AssertNear(view.secondPosition.position, view.vrcamera.position);

        view.playerAnim.SetState("Idle", "");
        // Zero health pulls the camera back as well, even though the state is Idle.
        CharControl.playerHealth = 0;
        Engine.Frame(0.02f);
        Game.AssertNear(view.secondPosition.position, view.vrcamera.position);
    }

    [Fact]
    public void APressAttacksLeftForASecondAndTheStateAdvancesTheCombo()
    {
        Game.Play();
        var anim = Game.Warrior.GetComponent<Animator>();
        Input.Press("Fire");
        Engine.Frame(0.02f);
        Assert.True(anim.GetBool("AttackLeft"));
        // A first press sets AttackLeft alone.
        Assert.False(anim.GetBool("SecondAttack"));

        // Each combo step is reached from the state before it. A Mouse0 press in "Attack Left "
        // sets SecondAttack, and a viewer trigger in attack04 sets ThirdAttack.
        anim.SetState("Attack Left ", "AL");
        Input.Press("Mouse0");
        Engine.Frame(0.02f);
        Assert.True(anim.GetBool("SecondAttack"));
        anim.SetState("attack04", "AL");
        GvrViewer.Instance.Triggered = true;
        Engine.Frame(0.02f);
        Assert.True(anim.GetBool("ThirdAttack"));

        // After one second AttackLeft and SecondAttack are cleared, but ThirdAttack outlasts them
        // and is off within another 1.5 seconds.
        Engine.Run(1);
        Assert.False(anim.GetBool("AttackLeft") || anim.GetBool("SecondAttack"));
        Assert.True(anim.GetBool("ThirdAttack"));
        Engine.Run(1.5f);
        Assert.False(anim.GetBool("ThirdAttack"));
    }

    [Fact]
    public void WithEnergyAPressAttacksRightAndSpendsIt()
    {
        Game.Play();
        var warrior = Game.Warrior;
        var anim = warrior.GetComponent<Animator>();
        // With a charge, the same press attacks right and shows the particle.
        CharControl.energy = true;
        Input.Press("Fire");
        Engine.Frame(0.02f);
        Assert.True(anim.GetBool("AttackRight"));
        Assert.False(anim.GetBool("AttackLeft"));
        Assert.True(warrior.energyParticle.activeSelf);

        // Within 1.1 seconds the right attack ends, the charge is spent and the particle is
        // hidden.
        Engine.Run(1.1f);
        Assert.False(anim.GetBool("AttackRight") || CharControl.energy || warrior.energyParticle.activeSelf);

        // Mouse1 still attacks right after the charge is gone. AttackVR then adds a left attack,
        // and both clear within a second.
        Input.Press("Mouse1");
        Engine.Frame(0.02f);
        Assert.True(anim.GetBool("AttackRight"));
        warrior.AttackVR();
        Assert.True(anim.GetBool("AttackLeft"));
        Engine.Run(1);
        Assert.False(anim.GetBool("AttackLeft") || anim.GetBool("AttackRight"));
    }

    [Fact]
    public void WithTheViewerAPressStartsTheRandomPhase()
    {
        Game.Play(cardboard: 1);
        var warrior = Game.Warrior;
        var anim = warrior.GetComponent<Animator>();
        // The order matches warrior.phase, so exactly the flag at that index is set and the other
        // two stay false.
        var phases = new[] { "AttackLeft", "SecondAttack", "ThirdAttack" };
        GvrViewer.Instance.Triggered = true;
        Engine.Frame(0.02f);
        Assert.Equal(new[] { phases[warrior.phase] }, phases.Where(anim.GetBool));
    }

    [Fact]
    public void AClawHitCostsTenOnlyWhileTheWerewolfIsHittingAndZeroKills()
    {
        Game.Play();
        var warrior = Game.Warrior;
        var wolf = Game.Werewolf();
        var claw = Game.Collider("EnemyHit");
        // The claw costs nothing while the werewolf's state lacks the "hitting" tag, so health
        // stays at its starting 200.
        Game.Touch(warrior, claw);
        Engine.Frame(0.02f);
        Assert.Equal(200, CharControl.playerHealth);

        wolf.anim.SetState("Bite", "hitting");
        Game.Touch(warrior, claw);
        Engine.Frame(0.02f);
        // With the tag, one contact takes 10: 200 becomes 190, and the slider shows the same
        // value.
        Assert.Equal(190, CharControl.playerHealth);
        Assert.Equal(190, warrior.healthbar.value);

        // A hit at 10 brings health to 0, which clears alive and sets Dead.
        CharControl.playerHealth = 10;
        Game.Touch(warrior, claw);
        Engine.Frame(0.02f);
        Assert.False(CharControl.alive);
        Assert.True(warrior.GetComponent<Animator>().GetBool("Dead"));
    }

    [Fact]
    public void ALifePackHealsOnlyBelowTwoHundredAndAnEnergyPackOnlyWithoutACharge()
    {
        Game.Play();
        var warrior = Game.Warrior.controller;
        var kits = Game.Find<SwapScript>().kits;
        var life = Object.Instantiate(kits[0], Vector3.zero, Quaternion.identity);
        // At full health of 200 the pack is left in place.
        Game.Touch(life.transform, warrior);
        Engine.Frame(0.02f);
        Assert.True(life != null);
        // From 150 the pack restores health to 200 and is destroyed.
        CharControl.playerHealth = 150;
        Game.Touch(life.transform, warrior);
        Engine.Frame(0.02f);
        Assert.Equal(200, CharControl.playerHealth);
        Assert.True(life == null);

        // Both packs touch in the same frame. The first sets the charge and is destroyed, and the
        // second then remains because a charge is already held.
        var energy = new[] { Object.Instantiate(kits[1], Vector3.zero, Quaternion.identity), Object.Instantiate(kits[1], Vector3.zero, Quaternion.identity) };
        Game.Touch(energy[0].transform, warrior);
        Game.Touch(energy[1].transform, warrior);
        Engine.Frame(0.02f);
        Assert.True(CharControl.energy);
        Assert.True(energy[0] == null && energy[1] != null);
    }

    [Fact]
    public void TheThirdPersonCameraOrbitsWithItsPitchHeldFromTenToFifty()
    {
        Game.Play();
        var view = Game.Find<CameraController>();
        Input.SetAxis("Mouse X", 90);
        Input.SetAxis("Mouse Y", 30);
        // A Mouse Y of 30 clamps the pitch to 50. At distance 1 that gives height sin 50 ≈ 0.766
        // and horizontal cos 50 ≈ 0.643 along -x, and the camera aims 0.5 above the target.
        Engine.Frame(0.02f);
        Assert.Equal(50, view.currentY);
        var target = view.lookAt.position;
        Game.AssertNear(target + new Vector3(-0.643f, 0.766f, 0), view.transform.position);
        Game.AssertLooksAt(target + new Vector3(0, 0.5f, 0), view.transform);

        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", -100);
        Engine.Frame(0.02f);
        // A Mouse Y of -100 clamps the pitch to the lower bound of 10.
        Assert.Equal(10, view.currentY);
    }
}
