using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: its own empty data folder, the scenes as the start builds them, the Game scene
// loaded behind the Loading scene (which keeps the ad manager), and the start's typed commands.
public abstract class GameTest : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "raft-tests", Guid.NewGuid().ToString("N"));
    protected readonly StringWriter output = new StringWriter();
    readonly Shell shell;

    protected GameTest(bool boot = true)
    {
        Directory.CreateDirectory(dir);
        Console.SetOut(output);
        shell = new Shell(output);
        Boot(boot);
    }

    // Starts over as the program does: the Loading scene, then, with game, the Game scene.
    protected void Boot(bool game = true)
    {
        Host.Reset(dir);
        Scenes.Register();
        Host.Load("Loading");
        if (!game) return;
        Host.Frames(1);
        Host.Load("Game");
        Host.Frames(1);
    }

    protected string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines) shell.Run(line);
        return output.ToString().Substring(start);
    }

    protected string NewGame(string name)
    {
        return Run("click NewGameButton", "type NameInput " + name, "click CreateButton");
    }

    protected string Read(string file)
    {
        return File.ReadAllText(Path.Combine(dir, file));
    }

    protected static PlayerBehaviour Player { get { return PlayerBehaviour.instance; } }

    protected static Item Give(string name)
    {
        Item item = ItemHolder.instance.GetNewItem(name);
        Inventory.instance.AddItemToInventory(item);
        return item;
    }

    protected static Buildable[] Parts()
    {
        return MapController.instance.mapObject.GetComponentsInChildren<Buildable>();
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }
}
