using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine's state is global, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the scenes as the start builds them and plays them through the stand-in engine.
/// </summary>
static class Game
{
    static Game() => Scenes.Register();

    /// <summary>
    /// The scene is loaded and awake after one frame; its Start runs in the next.
    /// </summary>
    public static void Open(string scene)
    {
        foreach (var axis in new[] { "Vertical", "Horizontal", "Mouse X", "Mouse Y" })
        {
            Input.SetAxis(axis, 0);
        }
        SceneManager.LoadScene(scene);
        Engine.Frame(0.02f);
    }

    public static void Round(int controller = 0, int cardboard = 0)
    {
        PlayerPrefs.SetInt("Controller", controller);
        PlayerPrefs.SetInt("Cardboard", cardboard);
        Open("WindowsScene");
    }

    /// <summary>
    /// The round with its intro skipped by a press, once the attack that the press starts is over.
    /// </summary>
    public static void Play(int controller = 0, int cardboard = 0)
    {
        Round(controller, cardboard);
        Input.Press("Fire");
        Engine.Run(3);
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    public static CharControl Warrior => Find<CharControl>();
    public static Collider Collider(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Collider>();

    public static void Touch(Component target, Collider by) => target.gameObject.SendMessage("OnTriggerEnter", by);

    /// <summary>
    /// The first villager, disguised and touched by the warrior: the werewolf it leaves, a frame on.
    /// </summary>
    public static EnemyAI Werewolf()
    {
        var villager = Find<SwapScript>();
        villager.gameObject.tag = "Enemy";
        Touch(villager, Warrior.controller);
        Engine.Frame(0.02f);
        return Find<EnemyAI>();
    }

    public static void AssertNear(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, was {actual}");

    public static void AssertLooksAt(Vector3 point, Transform looking)
    {
        var direction = point - looking.position;
        AssertNear(direction / direction.magnitude, looking.forward);
    }

    /// <summary>
    /// Angles compared on the circle, so that 359.99 is near 0.
    /// </summary>
    public static void AssertAngles(Vector3 expected, Vector3 actual)
    {
        var d = actual - expected;
        foreach (var a in new[] { d.x, d.y, d.z })
        {
            Assert.True(System.Math.Abs(((a % 360) + 540) % 360 - 180) < 0.1f, $"expected {expected}, was {actual}");
        }
    }
}
