/*
 * Checks that adding a SteamManager to a new object runs the licence check at once. Without a
 * licence it logs the failure, asks once to quit and loads no scene. Log messages are captured
 * through logMessageReceived, and the handler is removed in finally together with the object.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

[TestFixture]
public class SteamManagerTest
{
    [Test]
    public void BootStopsAtTheLicenceCheck()
    {
        var logs = new List<string>();
        Application.LogCallback capture = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += capture;
        // The boot scene starts with no SteamManager.
        foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Existing SteamManagers are matched by type name, since the type itself is only
            // looked up by name from the Game assembly.
            if (behaviour.GetType().Name == "SteamManager")
            {
                Object.Destroy(behaviour.gameObject);
            }
        }
        // The counters are read first so that the asserts check only what this component changes.
        int quits = Application.quitCount;
        int loads = SceneManager.loadCount;
        var go = new GameObject("SteamManager");
        try
        {
            // Passing true to Type.GetType makes the test throw if the type cannot be found.
            go.AddComponent(Type.GetType("SteamManager, Game", true));
        }
        finally
        {
            Application.logMessageReceived -= capture;
            Object.Destroy(go);
        }
        Assert.AreEqual(quits + 1, Application.quitCount);
        Assert.AreEqual(loads, SceneManager.loadCount);
        Assert.Contains("User don't have license - k_EUserHasLicenseResultDoesNotHaveLicense", logs);
        Assert.IsFalse(logs.Contains("License is Ok"));
    }
}
