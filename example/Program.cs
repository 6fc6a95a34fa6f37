using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part, as Unity plays it for the boot scene: it makes the scene's SteamManager (Awake
/// runs at once), then each frame calls Start once and Update on the live behaviours, until the
/// game quits or the frame bound is reached.
/// </summary>
internal static class Program
{
    private const float FrameTime = 1 / 60f;

    private static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        new GameObject("SteamManager").AddComponent(Type.GetType("SteamManager, Game", true));
        var started = new HashSet<MonoBehaviour>();
        for (int frame = 0; frame < frames && Application.quitCount == 0; frame++)
        {
            Time.Tick(FrameTime);
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (started.Add(behaviour))
                {
                    behaviour.SendMessage("Start");
                }
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.SendMessage("Update");
                }
            }
        }
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                Object.Destroy(t.gameObject);
            }
        }
    }
}
