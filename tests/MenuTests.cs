/*
 * Tests the viewer choice, the main menu and the end screen through the Game helpers. Each test
 * opens a scene, calls the menu method a button would call, then runs one frame so the queued
 * scene change takes effect before it checks the active scene and the stored prefs. Prefs are
 * often set just before a step so that a 0 read afterwards shows which step cleared them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The viewer choice, the main menu and the end screen.
/// </summary>
public class MenuTests
{
    [Fact]
    public void ViewerChoiceStoresItsPrefAndOpensTheRoundAfterTheFrame()
    {
        // The pref is set to 1 first, so the 0 read after Open shows that loading the Cardboard
        // scene clears it.
        PlayerPrefs.SetInt("Cardboard", 1);
        Game.Open("Cardboard");
        Assert.Equal(0, PlayerPrefs.GetInt("Cardboard"));

        Game.Find<Cardboard>().WithCardboard();
        Assert.Equal(1, PlayerPrefs.GetInt("Cardboard"));
        // The choice only queues the load, so until the next frame the active scene is still
        // Cardboard, at build index 1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Engine.Frame(0.02f);
        Assert.Equal("WindowsScene", SceneManager.GetActiveScene().name);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

        Game.Open("Cardboard");
        // The pref is set after Open, so the 0 read later comes from WithoutCardboard and not from
        // the scene's own reset.
        PlayerPrefs.SetInt("Cardboard", 1);
        Game.Find<Cardboard>().WithoutCardboard();
        Engine.Frame(0.02f);
        Assert.Equal(0, PlayerPrefs.GetInt("Cardboard"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MainMenuClearsThePrefsTurnsToTheHeadsYawAndOpensTheChosenScene()
    {
        PlayerPrefs.SetInt("Cardboard", 1);
        PlayerPrefs.SetInt("Controller", 1);
        Game.Open("NewGame");
        Assert.Equal(0, PlayerPrefs.GetInt("Cardboard"));
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));

        var menu = Game.Find<MenuScript>();
        // The head is pitched and rolled, and the parent is expected to take only its 70° yaw,
        // with pitch and roll at 0.
        menu.head.transform.rotation = Quaternion.Euler(30, 70, 10);
        Engine.Frame(0.02f);
        Game.AssertAngles(new Vector3(0, 70, 0), menu.parent.transform.eulerAngles);
        // After the frame in which Start runs, a new head yaw of 120 is not followed in the next
        // frame, and the parent stays at 70.
        menu.head.transform.rotation = Quaternion.Euler(0, 120, 0);
        Engine.Frame(0.02f);
        Game.AssertAngles(new Vector3(0, 70, 0), menu.parent.transform.eulerAngles);

        menu.PlayWithController();
        Engine.Frame(0.02f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
        // A second frame is needed before the warrior's altInput reflects the Controller pref
        // stored by PlayWithController.
        Engine.Frame(0.02f);
        Assert.True(Game.Warrior.altInput);

        Game.Open("NewGame");
        // Going without a controller leads to the Cardboard scene, whose load clears the Cardboard
        // pref that was set just before.
        PlayerPrefs.SetInt("Cardboard", 1);
        Game.Find<MenuScript>().PlayWithOutController();
        Engine.Frame(0.02f);
        Assert.Equal("Cardboard", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cardboard"));
    }

    [Fact]
    public void EndScreenShowsTheResultFollowsTheHeadAndRestarts()
    {
        // Win 1 shows only winText and Win 0 shows only loseText. Each Open rebuilds the scene, so
        // the menu is looked up again.
        PlayerPrefs.SetInt("Win", 1);
        Game.Open("GameOverScene");
        var menu = Game.Find<MenuScript>();
        Assert.True(menu.winText.activeSelf);
        Assert.False(menu.loseText.activeSelf);

        PlayerPrefs.SetInt("Win", 0);
        Game.Open("GameOverScene");
        menu = Game.Find<MenuScript>();
        Assert.False(menu.winText.activeSelf);
        Assert.True(menu.loseText.activeSelf);

        // Start has run before the head turns here, and the parent still takes the 200° yaw with
        // pitch and roll dropped.
        Engine.Frame(0.02f);
        menu.head.transform.rotation = Quaternion.Euler(-20, 200, 5);
        Engine.Frame(0.02f);
        Game.AssertAngles(new Vector3(0, 200, 0), menu.parent.transform.eulerAngles);

        // Restarting opens NewGame, whose load clears both prefs, as the Controller 1 set here
        // shows.
        PlayerPrefs.SetInt("Controller", 1);
        menu.RestartScene();
        Engine.Frame(0.02f);
        Assert.Equal("NewGame", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));
        Assert.Equal(0, PlayerPrefs.GetInt("Cardboard"));
    }
}
