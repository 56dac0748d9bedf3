using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a freshly built scene of the example with typed lines.
public abstract class Play
{
    /// <summary>
    /// Screen size, held keys, the quit flag and the random seed are static and carry over between
    /// tests, so each test resets them. The fixed seed makes random rolls repeat from run to run.
    /// </summary>
    protected Play()
    {
        Application.quitCalled = false;
        Screen.width = 1024;
        Screen.height = 768;
        Input.Hold(new KeyCode[0]);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// Each line is one Game.Play call, played in order.
    /// </summary>
    protected static void Lines(params string[] lines)
    {
        foreach (var line in lines) Game.Play(line);
    }

    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();
    protected static string Hud(string name) => Get<Text>(name).text;
    /// <summary>
    /// Puts the player on the corridor axis at ground level; the facing is unchanged.
    /// </summary>
    protected static void At(float z) => Obj("Player").transform.position = new Vector3(0, 0, z);

    // Takes the pistol and the bullets, equips the pistol and loads a magazine.
    protected static void Pistol() => Lines("mouse0", "10 w", "mouse0", "1 2", "r", "q", "r");

    // Enters the encounter, whose populate point spawns a zombie.
    protected static zombieBody Zombie()
    {
        // z 24 is inside the trigger's radius of 1.5 around z 25. Two frames let the encounter
        // start and the first zombie appear.
        At(24);
        Lines("", "");
        // Single fails the test unless exactly one zombie is live.
        return Engine.components.OfType<zombieBody>().Single();
    }
}
