/*
 * Plays WindowsScene through Game.Round and Game.Play and times each phase with Engine.Run. Waits
 * are split just either side of each threshold, for example 8.9 seconds and then 0.2 more for a
 * change near 9 seconds, so both the early and the late state are checked. Audio is checked
 * through the AudioSource's played list, which Plays counts by clip. Game.Play skips the intro
 * with a Fire press and waits three seconds, so the later tests start in normal play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// In WindowsScene: the intro and its skip, the HUD counts, the stages, the win and the lose.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// Counts every start of the clip on this source since the round loaded.
    /// </summary>
    static int Plays(AudioSource source, AudioClip clip) => source.played.Count(p => p.clip == clip);

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void IntroShowsTheControllersGuideThenStartsTheRound(int controller)
    {
        // Win is set to 1 beforehand, so the -1 read after Round shows that loading the round
        // resets it.
        PlayerPrefs.SetInt("Win", 1);
        Game.Round(controller);
        var ui = Game.Find<UIManager>();
        var source = ui.GetComponent<AudioSource>();
        Assert.Equal(-1, PlayerPrefs.GetInt("Win"));
        // Time.timeScale stays 0 during the intro, yet the guide still appears after about 9
        // seconds of Engine.Run, so the intro's waits keep running while time is frozen.
        Assert.Equal(0, Time.timeScale);
        Assert.False(ui.controlsCardboard.activeSelf || ui.controlsGamepad.activeSelf || ui.otherUI.activeSelf);
        Assert.False(ui.WinText.gameObject.activeSelf || ui.LoseText.gameObject.activeSelf);

        // The guide matching the Controller pref appears between 8.9 and 9.1 seconds. firstAudio
        // is the first clip played, and exactly one guide clip follows it.
        Engine.Run(8.9f);
        Assert.False(ui.controlsCardboard.activeSelf || ui.controlsGamepad.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(controller == 0, ui.controlsCardboard.activeSelf);
        Assert.Equal(controller == 1, ui.controlsGamepad.activeSelf);
        Assert.Equal(ui.firstAudio, source.played[0].clip);
        Assert.Equal(controller == 0 ? 1 : 0, Plays(source, ui.cardboardGuide));
        Assert.Equal(controller == 1 ? 1 : 0, Plays(source, ui.controllerGuide));

        // About 8 seconds later the intro ends: time resumes, and the guides and the skip text are
        // destroyed, so they compare equal to null. The HUD shows, and secondLong is the latest
        // clip.
        Engine.Run(8);
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.controlsCardboard == null && ui.controlsGamepad == null && ui.skipText == null);
        Assert.True(ui.otherUI.activeSelf);
        Assert.Equal(ui.secondLong, source.played.Last().clip);
        // firstText is destroyed between 4.9 and 5.1 seconds after that.
        Engine.Run(4.9f);
        Assert.True(ui.firstText != null);
        Engine.Run(0.2f);
        Assert.True(ui.firstText == null);
    }

    [Fact]
    public void APressWhileFrozenStartsTheRoundAtOnceAndOneDuringPlayChangesNothing()
    {
        Game.Round();
        var ui = Game.Find<UIManager>();
        var source = ui.GetComponent<AudioSource>();
        // The extra frame lets the scene's Start run before the viewer trigger is set while time
        // is still frozen.
        Engine.Frame(0.02f);
        GvrViewer.Instance.Triggered = true;
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.otherUI.activeSelf);
        // By this count the skip has played secondLong twice. The later block checks that the
        // count stays at two.
        Assert.Equal(2, Plays(source, ui.secondLong));

        // A Mouse0 press well into play neither plays a guide nor adds another secondLong, so a
        // press changes nothing once the round runs.
        Engine.Run(10);
        Input.Press("Mouse0");
        Engine.Run(1);
        Assert.Equal(0, Plays(source, ui.cardboardGuide));
        Assert.Equal(2, Plays(source, ui.secondLong));
    }

    [Fact]
    public void CountsShowTheWerewolvesAndTheVillagersPlusOne()
    {
        Game.Play();
        // Every villager is made plain first, so only the one that Werewolf retags as Enemy turns,
        // and the werewolf count reads 1.
        foreach (var villager in Object.FindObjectsOfType<SwapScript>())
        {
            villager.gameObject.tag = "Player";
        }
        Game.Werewolf();
        var ui = Game.Find<UIManager>();
        Assert.Equal("1", ui.enemyCount.text);
        // The villager count drops from 5 to 4 between 0 and 2.1 seconds after the reveal, when
        // the revealed villager goes.
        Assert.Equal("5", ui.villagerCount.text);
        Engine.Run(2.1f);
        Assert.Equal("4", ui.villagerCount.text);
    }

    [Fact]
    public void StagesOpenOnlyWhenNoWerewolfLivesAndTheArrowPointsAtTheNextGate()
    {
        Game.Play();
        var ui = Game.Find<UIManager>();
        var source = ui.GetComponent<AudioSource>();
        var gates = Game.Find<Stages>().colls;
        var arrow = Game.Find<Stages>().arrow.transform;
        var warrior = Game.Warrior.controller;
        // This local check passes when the arrow's forward matches the unit direction from the
        // arrow to the gate.
        void AssertPointsAt(GameObject gate) => Game.AssertLooksAt(gate.transform.position, arrow);
        AssertPointsAt(gates[0]);

        // While a werewolf lives, touching the first gate leaves SecondStage hidden.
        var wolf = Game.Werewolf();
        Game.Touch(gates[0].transform, warrior);
        Engine.Frame(0.02f);
        Assert.False(ui.SecondStage.activeSelf);

        Object.Destroy(wolf.gameObject);
        Engine.Frame(0.02f);
        // With no werewolf left, the same touch opens SecondStage, and the arrow turns to the next
        // gate.
        Game.Touch(gates[0].transform, warrior);
        Engine.Frame(0.02f);
        Assert.True(ui.SecondStage.activeSelf);
        AssertPointsAt(gates[1]);

        // Each later gate shows the stage two ahead and hides the one two back: gate 1 pairs
        // ThirdStage with FirstStage, and gate 2 pairs ForthStage with SecondStage.
        Game.Touch(gates[1].transform, warrior);
        Engine.Frame(0.02f);
        Assert.True(ui.ThirdStage.activeSelf && !ui.FirstStage.activeSelf);
        AssertPointsAt(gates[2]);

        Game.Touch(gates[2].transform, warrior);
        Engine.Frame(0.02f);
        Assert.True(ui.ForthStage.activeSelf && !ui.SecondStage.activeSelf);
        // After the last gate the arrow hides, and the three gates have played stageOneEnd and
        // stageTwoEnd once each.
        Assert.False(arrow.gameObject.activeSelf);
        Assert.Equal(1, Plays(source, ui.stageOneEnd));
        Assert.Equal(1, Plays(source, ui.stageTwoEnd));
    }

    [Fact]
    public void WinShowsTwoSecondsAfterTheFourthStageOpensAndEndsOnGameOver()
    {
        Game.Play();
        var ui = Game.Find<UIManager>();
        // Touching every gate in order, one frame apart, opens the fourth stage.
        foreach (var gate in Game.Find<Stages>().colls)
        {
            Game.Touch(gate.transform, Game.Warrior.controller);
            Engine.Frame(0.02f);
        }
        // WinText shows between 1.9 and 2.1 seconds later, with Win stored as 1 and winClip as the
        // latest clip.
        Engine.Run(1.9f);
        Assert.False(ui.WinText.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(ui.WinText.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
        Assert.Equal(ui.winClip, ui.GetComponent<AudioSource>().played.Last().clip);

        // GameOverScene, at build index 3, opens between 11.9 and 12.1 seconds after the gates,
        // and winClip does not replay before then.
        Engine.Run(9.8f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Plays(ui.GetComponent<AudioSource>(), ui.winClip));
        Engine.Run(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("Win"));
    }

    [Fact]
    public void LoseShowsAtZeroHealthAndEndsOnGameOverFiveSecondsLater()
    {
        Game.Play();
        var ui = Game.Find<UIManager>();
        // The health is a static field. At 0 it shows LoseText within one frame and stores Win 0,
        // and GameOverScene follows between 4.9 and 5.1 seconds later.
        CharControl.playerHealth = 0;
        Engine.Frame(0.02f);
        Assert.True(ui.LoseText.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Win"));

        Engine.Run(4.9f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("Win"));
    }
}
