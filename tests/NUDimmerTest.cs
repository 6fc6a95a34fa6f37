/*
 * Checks the shared dimmer behind modal dialogs. Showing a dialog turns the dimmer on at half
 * alpha, pauses game time and disables pinch input on the main camera. Closing the last dialog
 * restores all three, unless time was already stopped. Each test gets a fresh tagged main camera
 * with a PinchRecognizer from SetUp, and TearDown destroys it and resumes time, so a failed
 * assertion can't leave later tests paused. Fades are driven by hand: TestHelper.Frame advances
 * real time, then Update is sent to the dimmer, so fades progress while game time is stopped.
 */
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class NUDimmerTest
{
    private GameObject _camera;

    [SetUp]
    public void CreateCamera()
    {
        // Tagged MainCamera so Camera.main resolves to this object; the tests assert that its
        // PinchRecognizer is switched off while any dialog is shown.
        _camera = new GameObject("Main Camera") { tag = "MainCamera" };
        _camera.AddComponent<Camera>();
        _camera.AddComponent<PinchRecognizer>();
    }

    [TearDown]
    public void DestroyCamera()
    {
        Object.Destroy(_camera);
        Game.ResumeTime();
    }

    /// <summary>
    /// Builds a dialog under the NUI root, the same parent as the dimmer, so the sibling-order
    /// assertions compare children of one parent. It starts inactive, so only Show(true) brings it
    /// up.
    /// </summary>
    private static NUDialogBase Dialog(string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(UIManager.instance.NURoot, false);
        go.SetActive(false);
        return go.AddComponent<NUDialogBase>();
    }

    [Test]
    public void DialogsStackAboveTheDimmerAndStopTime()
    {
        NUDimmer dimmer = UIManager.instance.Dimmer;
        Assert.AreEqual(UIManager.instance.NURoot, dimmer.transform.parent);
        Assert.IsFalse(NUDimmer.Activated());
        NUDialogBase first = Dialog("First"), second = Dialog("Second"), queued = Dialog("Queued");

        first.Show(true);
        Assert.IsTrue(NUDimmer.Activated());
        Assert.IsTrue(Game.IsPaused);
        Assert.IsFalse(_camera.GetComponent<PinchRecognizer>().enabled);
        Assert.AreEqual(0.5f, dimmer.GetComponent<UnityEngine.UI.Image>().color.a);
        second.Show(true);
        Transform root = UIManager.instance.NURoot;
        // The newest dialog becomes the last child and the dimmer sits directly below it, covering
        // every older dialog; with two shown, the last two children are the dimmer, then second.
        Assert.AreEqual(second.transform, root.GetChild(root.childCount - 1));
        Assert.AreEqual(dimmer.transform, root.GetChild(root.childCount - 2));

        second.Show(false);
        // Closing the top dialog makes the previous one the top again and moves it back to the
        // last child.
        Assert.AreEqual(first, NUDimmer.Top());
        Assert.AreEqual(first.transform, root.GetChild(root.childCount - 1));
        first.Show(false);
        Assert.IsFalse(NUDimmer.Activated());
        Assert.IsFalse(Game.IsPaused);
        Assert.IsTrue(_camera.GetComponent<PinchRecognizer>().enabled);

        // A queued dialog shows once the stack is empty, once.
        NUDimmer.CallWhenInactive = queued;
        // Showing and closing first empties the stack. That triggers the queued dialog and clears
        // CallWhenInactive, so it can't fire a second time.
        first.Show(true);
        first.Show(false);
        Assert.AreEqual(queued, NUDimmer.Top());
        Assert.IsNull(NUDimmer.CallWhenInactive);
        queued.Show(false);
        Assert.IsFalse(NUDimmer.Activated());

        // Time stopped before the first dialog stays stopped after the last.
        Game.StopTime();
        first.Show(true);
        first.Show(false);
        Assert.IsTrue(Game.IsPaused);
        foreach (NUDialogBase d in new[] { first, second, queued })
        {
            Object.Destroy(d.gameObject);
        }
    }

    [Test]
    public void FadesMoveTheAlphaWithRealTime()
    {
        NUDimmer dimmer = UIManager.instance.Dimmer;
        var image = dimmer.GetComponent<UnityEngine.UI.Image>();
        bool black = false, clear = false;
        Game.StopTime();
        // FadeOut turns the dimmer on at alpha 0 and raises alpha with elapsed real time over the
        // duration. 0.6 s of a 1 s fade gives 0.6. The next 0.6 s passes the end, so alpha stops
        // at 1, the callback runs, and Activated reports false although the screen stays black.
        NUDimmer.FadeOut(1, () => black = true);
        Assert.IsTrue(NUDimmer.Activated());
        Assert.AreEqual(0, image.color.a);
        TestHelper.Frame(0.6f);
        dimmer.SendMessage("Update");
        Assert.AreEqual(0.6f, image.color.a, 1e-5f);
        Assert.IsFalse(black);
        TestHelper.Frame(0.6f);
        dimmer.SendMessage("Update");
        Assert.IsTrue(black);
        Assert.AreEqual(1, image.color.a);
        Assert.IsFalse(NUDimmer.Activated());

        NUDimmer.FadeIn(2, () => clear = true);
        Assert.AreEqual(1, image.color.a);
        TestHelper.Frame(0.6f);
        dimmer.SendMessage("Update");
        Assert.IsTrue(clear);
        Assert.AreEqual(0, image.color.a);
        Assert.IsFalse(NUDimmer.Activated());

        // The last dialog closed while black fades back and resumes time.
        Game.ResumeTime();
        NUDialogBase dialog = Dialog("Dialog");
        dialog.Show(true);
        // The fade starts while a dialog is up. Closing that dialog mid-fade is expected to leave
        // the dimmer off, time running and pinch input back on.
        NUDimmer.FadeOut(2);
        TestHelper.Frame(0.6f);
        dimmer.SendMessage("Update");
        dialog.Show(false);
        TestHelper.Frame(0.6f);
        dimmer.SendMessage("Update");
        Assert.IsFalse(NUDimmer.Activated());
        Assert.IsFalse(Game.IsPaused);
        Assert.IsTrue(_camera.GetComponent<PinchRecognizer>().enabled);
        Object.Destroy(dialog.gameObject);
    }
}
