using System;
using System.IO;
using UnityEngine;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
    /// <summary>What a new run of the game starts with: no saved prefs, music on, no pending Next.</summary>
    public static void Start()
    {
        Console.SetError(TextWriter.Null);
        PlayerPrefs.DeleteAll();
        MainMenuScripting.Music = true;
        GameManagerScripting.isNext = false;
    }
}
