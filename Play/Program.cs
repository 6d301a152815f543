/*
 * Plays a seeded round from the menu to the end screen. It picks Cardboard, skips the intro,
 * walks, and touches villagers until a werewolf appears. It then takes a claw hit, swings until
 * the werewolf is gone, and walks through the gates. Step advances the player loop, and Report
 * reads ui and warrior, so Report works only after those two are found.
 */
using static System.Console;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: the game's scenes on the stand-in engine, and one short round played as a player would.
// Contacts and animator states, which physics and the animator controller would give, are played here.
Random.InitState(1);
Scenes.Register();
SceneManager.LoadScene("NewGame");
// Each Step(0.1f) is five frames of 0.02 s, and a frame ends with SceneManager.LoadPending, where
// a requested scene can open.
Step(0.1f);
Object.FindObjectOfType<MenuScript>().PlayWithOutController();
Step(0.1f);
Object.FindObjectOfType<Cardboard>().WithCardboard();
Step(0.1f);

var ui = Object.FindObjectOfType<UIManager>();
var warrior = Object.FindObjectOfType<CharControl>();
var warriorAnim = warrior.GetComponent<Animator>();
WriteLine($"intro plays, time scale {Time.timeScale}; the viewer's button skips it");
// The player loop clears this at the end of the next frame, so it counts as a single press.
GvrViewer.Instance.Triggered = true;
Step(0.1f);
Report("round starts");

// Pitch 40° down and turned 30°, held for 100 frames, then levelled again.
warrior.vrCamera.rotation = Quaternion.Euler(40, 30, 0);
Step(2);
warrior.vrCamera.rotation = Quaternion.Euler(0, 30, 0);
Step(0.1f);
WriteLine($"looked down and walked to {warrior.transform.position}");

foreach (var villager in Object.FindObjectsOfType<SwapScript>())
{
    // Tag lookups skip objects outside the scene, so the tagged werewolf prefab does not end the
    // loop; only an instantiated copy does.
    if (GameObject.FindGameObjectWithTag("Warewolf"))
    {
        break;
    }
    WriteLine($"touches {villager.gameObject.name}, tagged {villager.tag}");
    villager.gameObject.SendMessage("OnTriggerEnter", warrior.controller);
    Step(0.1f);
}
Step(2);
Report("a werewolf is out");

var wolf = Object.FindObjectOfType<EnemyAI>();
// The claw contact is played only while the werewolf's animator is in its claw-attack state,
// tagged hitting.
wolf.anim.SetState("Claw attack", "hitting");
warrior.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("EnemyHit").GetComponent<Collider>());
wolf.anim.SetState("Run", "");
Step(0.1f);
Report("the werewolf's claw hits");

var blade = GameObject.FindGameObjectWithTag("Sword").GetComponent<Collider>();
var wolfHealth = wolf.GetComponent<HealthScript>();
// A destroyed object tests false, so this loop runs until the werewolf is removed.
while (wolf)
{
    GvrViewer.Instance.Triggered = true;
    Step(0.1f);
    if (warriorAnim.GetBool("AttackLeft") || warriorAnim.GetBool("SecondAttack") || warriorAnim.GetBool("ThirdAttack"))
    {
        warriorAnim.SetState("Attack Left ", "AL");
        wolf.gameObject.SendMessage("OnTriggerEnter", blade);
        WriteLine($"the sword strikes: werewolf health {wolfHealth.localHealth}");
    }
    Step(1);
    warriorAnim.SetState("Idle", "");
}
Report("the werewolf falls");

foreach (var gate in Object.FindObjectsOfType<Stages>())
{
    gate.gameObject.SendMessage("OnTriggerEnter", warrior.controller);
    Step(0.5f);
    // Lists the active stages by number, for example "1, 2" when only the first two are active.
    var open = new[] { ui.FirstStage, ui.SecondStage, ui.ThirdStage, ui.ForthStage }.Select((stage, i) => stage.activeSelf ? i + 1 : 0).Where(n => n > 0);
    WriteLine($"walks through {gate.tag}: stages open {string.Join(", ", open)}");
}
Step(2);
WriteLine($"win text shows: {ui.WinText.gameObject.activeSelf}, Win {PlayerPrefs.GetInt("Win")}");
// Build index 3 is GameOverScene, the fourth scene registered.
while (SceneManager.GetActiveScene().buildIndex != 3)
{
    Step(1);
}
var end = Object.FindObjectOfType<MenuScript>();
WriteLine($"end screen shows: win text {end.winText.activeSelf}, lose text {end.loseText.activeSelf}");

void Step(float seconds)
{
    var scene = SceneManager.GetActiveScene().name;
    Engine.Run(seconds);
    if (SceneManager.GetActiveScene().name != scene)
    {
        WriteLine($"== {SceneManager.GetActiveScene().name} (scene {SceneManager.GetActiveScene().buildIndex}) opens");
    }
}

void Report(string what) =>
    WriteLine($"{what}: werewolves {ui.enemyCount.text}, villagers {ui.villagerCount.text}, warrior health {warrior.healthbar.value}");
