using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the program afresh, with its own save folder, and reads what it prints
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore the real console.
    /// </summary>
    readonly TextWriter stdout = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        // A fresh folder per test keeps saves from leaking between tests, which share static state
        // and so run one at a time.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "soul-test-" + Guid.NewGuid());
        Scenes.Register();
        Console.SetOut(output);
    }

    // console commands, one a line, as a player types them
    protected string Play(string commands)
    {
        // Cleared so each Play returns only its own output.
        output.GetStringBuilder().Clear();
        // Only "; " with the space splits commands.
        Engine.Run(new StringReader(commands.Replace("; ", "\n")));
        return output.ToString();
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }
}
