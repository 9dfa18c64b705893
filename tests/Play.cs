using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a clean PlayerPrefs file, unpaid and online unless told
/// otherwise, and drives it with the example's commands; what is logged is kept in Log.
/// </summary>
static class Play
{
    internal static StringWriter Log;

    internal static GameStateManager.GameStates State
    {
        get { return GameStateManager.Instance.CurrentGameState; }
    }

    internal static void Start(bool online = true)
    {
        File.Delete(PlayerPrefs.path);
        UM_InAppPurchaseManager.MarkPaidForTest(IAPManager.skuRemoveAds, false);
        Advertisement.isInitialized = false;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Restart();
    }

    /// <summary>
    /// The next start of the game, keeping PlayerPrefs and the store's state.
    /// </summary>
    internal static void Restart()
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        Scene.Load();
        Engine.RunFrame();
    }

    internal static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Program.Execute(command), command);
    }

    internal static string Label(string name)
    {
        return Resources.FindObjectsOfTypeAll<UILabel>().First(label => label.name == name).text;
    }

    internal static bool Shown(int panel)
    {
        return Scene.Panels[panel].gameObject.activeSelf;
    }

    internal static int[] Falling()
    {
        return Enumerable.Range(1, 8).Where(n => Program.IsFalling(Scene.Balls[n - 1])).ToArray();
    }

    /// <summary>
    /// Drops every falling ball until the run ends.
    /// </summary>
    internal static void LoseAllBalls()
    {
        for (int round = 0; round < 10 && State != GameStateManager.GameStates.GameOver; round++)
        {
            foreach (int ball in Falling())
                Run("drop " + ball);
            Run("wait 0.6");
        }
    }
}
