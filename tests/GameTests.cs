using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the example's scene with typed commands as a user plays them.
/// </summary>
public class GameTests
{
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    static T Get<T>(string name)
    {
        return Engine.objects.Find(o => o.name == name).GetComponent<T>();
    }

    static bool Active(string name)
    {
        return Engine.objects.Find(o => o.name == name).activeSelf;
    }

    [Fact]
    public void J1_RepairingStationsOpensThePuzzlesInTurn()
    {
        Program.BuildGameScene();
        Play("wait 0.1", "enter Station0", "hold Space 2");
        Assert.Equal(40f, Get<Slider>("Bar0").value, 0.5f);
        Assert.True(Get<MeshRenderer>("Repair0").enabled);
        Assert.Equal(40f, Get<ScoreCounter>("Score").score, 0.5f);
        Assert.False(Active("WirePuzzle"));

        Play("hold Space 3.1");
        Assert.True(Get<ProgBar>("Bar0").progBarFull);
        Assert.True(Active("WirePuzzle"));
        Assert.False(Get<Target>("Pointer0").enabled);
        Assert.True(Get<Target>("Pointer1").enabled && Get<Target>("Pointer2").enabled);

        Play("exit Station0", "enter Station1", "hold Space 5.1");
        Assert.True(Active("MemoryPuzzle"));
        Assert.True(Get<Target>("Pointer5").enabled);
        Assert.True(Get<TaskInput>("Player").tasksDone);
    }
}
