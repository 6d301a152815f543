/*
 * Checks sounds through each AudioSource's played list, which records the clip and volume of every
 * play, after Game.Play has started the round. Animation events and trigger enter and exit are
 * sent directly with SendMessage under the method names they use, so no animation or physics has
 * to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The theme, the animation events' sounds and the legacy animations.
/// </summary>
public class SoundTests
{
    [Fact]
    public void TheThemeTurnsToWarWhileAWerewolfLivesAndBackToPeace()
    {
        Game.Play();
        var theme = Game.Find<AudioControlTheme>();
        var source = theme.GetComponent<AudioSource>();
        Assert.Same(theme.peace, source.clip);

        // Revealing a werewolf switches the theme to war at volume 1.2, and a second later war is
        // still the only play recorded.
        var wolf = Game.Werewolf();
        Assert.Same(theme.war, source.clip);
        Assert.Equal(1.2f, source.volume, 3);
        Engine.Run(1);
        Assert.Single(source.played);

        Object.Destroy(wolf.gameObject);
        // Within 0.1 second of the last werewolf's destroy, peace is back and has been played
        // after war.
        Engine.Run(0.1f);
        Assert.Same(theme.peace, source.clip);
        Assert.Equal(new[] { theme.war, theme.peace }, source.played.Select(p => p.clip));
    }

    [Fact]
    public void AnimationEventsPlayTheirSoundsFootstepsAtARandomVolume()
    {
        Game.Play();
        var warrior = Game.Warrior.gameObject;
        var steps = warrior.GetComponent<Audio_Footseps>();
        warrior.SendMessage("PlayWalkSound");
        warrior.SendMessage("PlayAttackSound");
        var played = warrior.GetComponent<AudioSource>().played;
        Assert.Equal(new[] { steps.walkSound, steps.attackSounds }, played.Select(p => p.clip));
        // Only the footstep volume is checked, within 0.1 to 1. The attack sound's volume is left
        // unchecked.
        Assert.InRange(played[0].volume, 0.1f, 1f);

        var wolf = Game.Werewolf();
        var monster = wolf.GetComponent<Monsterwalk>();
        foreach (var sound in new[] { "PlayMonsterWalkSound", "MonsterHurt", "AttackPlay", "RoarWhilePlaying" })
        {
            wolf.gameObject.SendMessage(sound);
        }
        played = wolf.GetComponent<AudioSource>().played;
        Assert.Equal(new[] { monster.walkSound, monster.hurt, wolf.attack, wolf.roar }, played.Select(p => p.clip));
        // Of the four monster sounds, only the walk and hurt volumes are checked against the 0.1
        // to 1 range.
        Assert.All(played.Take(2), p => Assert.InRange(p.volume, 0.1f, 1f));
    }

    [Fact]
    public void AChildSalutesWhileTheWarriorIsInItsTriggerAndTheClipsLoop()
    {
        Game.Play();
        var child = Game.Find<ChildLegacyAnim>();
        var animation = child.GetComponent<Animation>();
        // The child's and the LoopCrossfade object's legacy animations are both set to loop.
        Assert.Equal(WrapMode.Loop, animation.wrapMode);
        Assert.Equal(WrapMode.Loop, Game.Find<LoopCrossfade>().GetComponent<Animation>().wrapMode);

        // The warrior entering the trigger plays salute, and leaving it returns the child to idle.
        Game.Touch(child, Game.Warrior.controller);
        Assert.True(animation.IsPlaying("salute"));
        child.gameObject.SendMessage("OnTriggerExit", Game.Warrior.controller);
        Assert.True(animation.IsPlaying("idle"));
    }
}
