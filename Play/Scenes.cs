using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The game's scenes in build order, each built as its scene file would set it up: the objects, their
/// components and the fields that the scene sets. Sounds and art are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scenes are registered in build order, so NewGame is index 0 and GameOverScene is index 3,
    /// the index the play run waits on.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("NewGame", () => Menu(false));
        SceneManager.AddScene("Cardboard", () => Make("Canvas").AddComponent<Cardboard>());
        SceneManager.AddScene("WindowsScene", Round);
        SceneManager.AddScene("GameOverScene", () => Menu(true));
    }

    /// <summary>
    /// The position is set before the parent, and setting a parent keeps the world position, so x,
    /// y and z are world coordinates. For example, Child, made under the first villager at (-6, 0,
    /// 6) with x = -5 and z = 7, sits at (-5, 0, 7), one unit right of and ahead of the villager
    /// locally.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, z);
        made.transform.parent = parent?.transform;
        return made;
    }

    /// <summary>
    /// A clip is only a name, which is enough to tell the recorded sounds apart.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A pickup prefab carrying HealthPack, tagged with its kind, Life or Energy.
    /// </summary>
    static GameObject Kit(string tag)
    {
        var kit = GameObject.Prefab(tag + " kit");
        kit.tag = tag;
        kit.AddComponent<HealthPack>();
        return kit;
    }

    /// <summary>
    /// Builds both the start menu and the end screen; only the end screen gets the win and lose
    /// texts, as children of the panel.
    /// </summary>
    static void Menu(bool end)
    {
        var menu = Make("Menu").AddComponent<MenuScript>();
        menu.head = Make("Head");
        menu.parent = Make("Menu panel");
        if (end)
        {
            menu.winText = Make("Win text", menu.parent);
            menu.loseText = Make("Lose text", menu.parent);
        }
    }

    static void Round()
    {
        var warrior = Make("Warrior", tag: "Warrior");
        var warriorAnim = warrior.AddComponent<Animator>();
        warrior.AddComponent<CharacterController>();
        warrior.AddComponent<AudioSource>();
        var steps = warrior.AddComponent<Audio_Footseps>();
        steps.walkSound = Clip("footstep");
        steps.attackSounds = Clip("sword swing");
        var player = warrior.AddComponent<CharControl>();
        player.moveAngle = 20;
        player.energyParticle = Make("Energy particle", warrior);
        // The blade is tagged Sword; the play run finds its collider by that tag.
        Make("Blade", warrior, "Sword", 0.4f, 1, 0.6f).AddComponent<Collider>();

        var rig = Make("VR rig").AddComponent<VRcontrol>();
        var vrCamera = Make("VR camera", rig.gameObject);
        player.firstPersonCam = vrCamera.AddComponent<Camera>();
        // The warrior and the rig share this one camera transform, so turning it through either
        // one turns both.
        player.vrCamera = rig.vrcamera = vrCamera.transform;
        rig.player = warrior.transform;
        // Head and second position are children of the warrior, 1.7 above it, and 2.5 above and
        // 1.5 behind it.
        rig.head = Make("Head", warrior, y: 1.7f).transform;
        rig.secondPosition = Make("Second position", warrior, y: 2.5f, z: -1.5f).transform;
        rig.playerAnim = warriorAnim;

        var thirdPerson = Make("Third-person camera");
        player.thirdPersonCam = thirdPerson.AddComponent<Camera>();
        thirdPerson.AddComponent<CameraController>().lookAt = warrior.transform;

        var theme = Make("Music").AddComponent<AudioControlTheme>();
        theme.peace = Clip("peace theme");
        theme.war = Clip("war theme");
        theme.gameObject.AddComponent<AudioSource>().clip = theme.peace;

        // The prefabs.
        var boom = GameObject.Prefab("Boom");
        var deadBody = GameObject.Prefab("Dead body");
        var blood = GameObject.Prefab("Blood");
        blood.AddComponent<DestroyBloodPartice>().destroyTimer = 1;
        // One array shared by all four SwapScripts.
        var kits = new[] { Kit("Life"), Kit("Energy") };
        var ware = GameObject.Prefab("Werewolf");
        // Spelled Warewolf, the tag the play run searches for.
        ware.tag = "Warewolf";
        ware.AddComponent<Animator>();
        ware.AddComponent<NavMeshAgent>();
        ware.AddComponent<AudioSource>();
        ware.AddComponent<Collider>();
        var ai = ware.AddComponent<EnemyAI>();
        ai.roar = Clip("roar");
        ai.attack = Clip("claw");
        var walk = ware.AddComponent<Monsterwalk>();
        walk.walkSound = Clip("monster step");
        walk.hurt = Clip("monster hurt");
        var health = ware.AddComponent<HealthScript>();
        health.boom = boom;
        health.deadVillager = deadBody;
        health.blood = blood;
        // The bar is a child of the werewolf, so each instantiated werewolf points at its own bar,
        // while boom, deadVillager and blood still point at the prefabs.
        health.slider = Make("Health bar", ware, y: 2.2f).AddComponent<Slider>();
        Make("Detection", ware).AddComponent<Detection>();
        // The claw collider is tagged EnemyHit and is found by that tag when the claw contact is
        // played.
        Make("Claw", ware, "EnemyHit", 0.3f, 1, 0.8f).AddComponent<Collider>();

        for (int i = 0; i < 4; i++)
        {
            // Villagers stand at x = -6, -2, 2 and 6 along z = 6, tagged Player.
            var villager = Make("Villager " + (i + 1), tag: "Player", x: 4 * i - 6, z: 6);
            var villagerAnim = villager.AddComponent<Animator>();
            villager.AddComponent<NavMeshAgent>();
            villager.AddComponent<ThirdPersonCharacter>();
            villager.AddComponent<Collider>();
            villager.AddComponent<RandomWare>();
            var villagerBoom = Make("Villager boom", villager);
            // The villager boom starts hidden; SwapScript and VillagerGettingDamage both hold it.
            villagerBoom.SetActive(false);
            var swap = villager.AddComponent<SwapScript>();
            swap.ware = ware;
            swap.boom = villagerBoom;
            swap.kits = kits;
            // Each villager gets two top-level waypoints: for the first, (-6, 0, 12) and (-4, 0,
            // 2).
            villager.AddComponent<AIScriptVIll>().waypoints = new[] { Make("Waypoint", x: 4 * i - 6, z: 12), Make("Waypoint", x: 4 * i - 4, z: 2) };
            var villagerBody = Make("Body", villager);
            villagerBody.AddComponent<SkinnedMeshRenderer>();
            villagerBody.AddComponent<Collider>();
            // The body's damage script gets the villager's animator, plus the same boom, werewolf
            // prefab and dead-body prefab as that villager's SwapScript.
            var damage = villagerBody.AddComponent<VillagerGettingDamage>();
            damage.vAnim = villagerAnim;
            damage.ware = ware;
            damage.boom = villagerBoom;
            damage.deadVillager = deadBody;
            // Only the first villager gets the child and the flag.
            if (i == 0)
            {
                var child = Make("Child", villager, x: -5, z: 7);
                child.AddComponent<Animation>();
                child.AddComponent<ChildLegacyAnim>();
                var flag = Make("Flag", villager, x: -6, z: 8);
                flag.AddComponent<Animation>();
                flag.AddComponent<LoopCrossfade>();
            }
        }

        // The HUD.
        var ui = Make("HUD").AddComponent<UIManager>();
        ui.gameObject.AddComponent<AudioSource>();
        ui.firstText = Make("First text");
        ui.skipText = Make("Skip text").AddComponent<Text>();
        ui.controlsGamepad = Make("Gamepad guide");
        ui.controlsCardboard = Make("Cardboard guide");
        ui.otherUI = Make("Other UI");
        // The counters, the health bar and the werewolf health are children of Other UI, so they
        // share its active state.
        ui.villagerCount = Make("Villager count", ui.otherUI).AddComponent<Text>();
        ui.enemyCount = Make("Enemy count", ui.otherUI).AddComponent<Text>();
        player.healthbar = Make("Health bar", ui.otherUI).AddComponent<Slider>();
        var werewolfHealth = Make("Werewolf health", ui.otherUI);
        werewolfHealth.AddComponent<Slider>();
        werewolfHealth.AddComponent<SliderControl>();
        // The win and lose texts are sprite objects; the play run reads the win text's active
        // flag.
        ui.WinText = Make("Win text").AddComponent<SpriteRenderer>();
        ui.LoseText = Make("Lose text").AddComponent<SpriteRenderer>();
        ui.firstAudio = Clip("intro");
        ui.controllerGuide = Clip("gamepad guide");
        ui.cardboardGuide = Clip("cardboard guide");
        ui.secondLong = Clip("round start");
        ui.winClip = Clip("win");
        ui.stageOneEnd = Clip("stage one cleared");
        ui.stageTwoEnd = Clip("stage two cleared");

        // The stages: the second to fourth open as the warrior walks through the 2c, 3c and 4c triggers.
        var stages = new[] { Make("Stage 1"), Make("Stage 2"), Make("Stage 3"), Make("Stage 4") };
        (ui.FirstStage, ui.SecondStage, ui.ThirdStage, ui.ForthStage) = (stages[0], stages[1], stages[2], stages[3]);
        var arrow = Make("Arrow", y: 2);
        // The gates lie ahead at z 15, 25 and 35, tagged 2c, 3c and 4c.
        var triggers = new[] { Make("Gate 2", tag: "2c", x: 5, z: 15), Make("Gate 3", tag: "3c", x: -5, z: 25), Make("Gate 4", tag: "4c", z: 35) };
        foreach (var trigger in triggers)
        {
            trigger.AddComponent<Collider>();
            var gate = trigger.AddComponent<Stages>();
            (gate.first, gate.second, gate.third, gate.fourth) = (stages[0], stages[1], stages[2], stages[3]);
            gate.arrow = arrow;
            // Every gate holds the same array of all three gate objects.
            gate.colls = triggers;
        }
        // Only Stage 1 starts active; the others are switched off after the gates already hold
        // references to them.
        for (int i = 1; i < 4; i++)
        {
            stages[i].SetActive(false);
        }
    }
}
