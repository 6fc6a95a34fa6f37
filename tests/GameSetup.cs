using System.IO;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// What the game makes before its first scene, once for all tests: a fresh folder for saves and
/// options, and Game.Create (the UI, the sound manager and its roots).
/// </summary>
[SetUpFixture]
public class GameSetup
{
    [OneTimeSetUp]
    public void CreateGame()
    {
        Application.persistentDataPath = TestHelper.FreshFolder();
        Game.IsUnitTestRunning = true;
        Game.Create();
    }
}
