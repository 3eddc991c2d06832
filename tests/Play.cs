// Plays the build list with the player's own commands, in a fresh world and save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    protected Play()
    {
        Scenes.Register();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Open(int scene)
    {
        Engine.Open(scene);
        Engine.Frame();
    }

    // A level reached from the menu, so that LevelManager is there.
    protected static void Level(int scene)
    {
        Open(1);
        Find<LevelManager>().LoadLevelbyIndex(scene);
        Engine.Frame();
    }

    protected static string Do(params string[] commands)
    {
        string printed = "";
        foreach (string command in commands)
        {
            printed += Program.Command(command);
        }
        return printed;
    }

    protected static void Until(Func<bool> done, float seconds = 10)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject Named(string name)
    {
        return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
    }

    protected static string LastSound(string objectName)
    {
        AudioSource source = Named(objectName).GetComponent<AudioSource>();
        return source.oneShots.Count == 0 ? null : source.oneShots[source.oneShots.Count - 1].name;
    }
}
