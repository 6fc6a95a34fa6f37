/*
 * Tests for WorldObjectLoader against live Unity objects. One instantiates a prefab world, calls
 * Start and checks what WorldObjectManager and EventMarkerManager hold afterwards. The other
 * starts a loader that lacks its roots and compares the captured log text. Each test destroys what
 * it created in a finally block, even when an assertion fails.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class WorldObjectLoaderTest
{
    [Test]
    public void StartBuildsAndRegistersTheWorld()
    {
        GameObject world = Object.Instantiate(Resources.Load<GameObject>("Test/World"));
        try
        {
            world.GetComponent<WorldObjectLoader>().Start();
            List<WorldObject> objects = WorldObjectManager.instance.WorldObjects;
            // The first two registered objects must be Station then Depot, in that order.
            Assert.AreEqual(new[] { "Station", "Depot" }, objects.Take(2).Select(o => o.GameObject.name));
            Transform landscape = world.transform.Find("LandscapeObjectRoot");
            Assert.AreEqual(6, landscape.childCount);
            Assert.AreEqual(4, objects.Count(o => o.GameObject.name == "Tree(Clone)" && o.RailroadMaxOffset == 60));
            float half = SpecialModifiers.Context.worldLengthHor / 2;
            // Every object after the first two must be parented under LandscapeObjectRoot, lie
            // within half the horizontal world length on x, and lie within its own railroad offset
            // band on z; with a world length of 200, x must stay within -100 to 100.
            foreach (WorldObject wo in objects.Skip(2))
            {
                Vector3 p = wo.GameObject.transform.position;
                Assert.AreEqual(landscape, wo.GameObject.transform.parent);
                Assert.That(p.x, Is.InRange(-half, half));
                Assert.That(p.z, Is.InRange(wo.RailroadMinOffset, wo.RailroadMaxOffset));
            }

            EventMarker marker = EventMarkerManager.instance.EventMarkers.Single();
            Assert.AreEqual("Ambush", marker.GameObject.name);
            // AreSame requires the very instance the holder carries, not an equal one.
            Assert.AreSame(marker.GameObject.GetComponent<EventMarkerHolder>().Context, marker.Context);
            Assert.AreEqual(new Vector3(20, 5, 3), marker.GameObject.transform.position);
            Assert.AreEqual(5, world.transform.Find("Markers/Sign").position.y);
        }
        finally
        {
            Object.Destroy(world);
        }
    }

    [Test]
    public void WhatIsMissingIsLogged()
    {
        var logs = new List<string>();
        // Keeps only each message's text, in arrival order; stack and type are dropped.
        Application.LogCallback capture = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += capture;
        GameObject first = new GameObject("First"), second = new GameObject("Second");
        try
        {
            first.AddComponent<WorldObjectLoader>();
            WorldObjectLoader loader = second.AddComponent<WorldObjectLoader>();
            loader.landscapeDataObjectUri = "Database/World/Landscape/Missing";
            loader.Start();
            // Start leaves a LandscapeObjectsRoot object, which is destroyed here apart from the
            // two hosts.
            Object.Destroy(loader.LandscapeObjectsRoot);
        }
        finally
        {
            Application.logMessageReceived -= capture;
            Object.Destroy(first);
            Object.Destroy(second);
        }
        // The list must match exactly in count and order; the handler is removed first, so
        // messages logged during Destroy are not included.
        Assert.AreEqual(new[]
        {
            "WorldObjectLoader is initialised twice", "StationaryObjectsRoot is null", "EventMarkersRoot is null",
            "Can't load game object: Database/World/Landscape/Missing",
            "LandscapeDataObject is null, path: Database/World/Landscape/Missing"
        }, logs);
    }
}
