/*
 * Tests the Sound class, SoundTrack, the train sound and UI sounds. Desc builds a description from
 * one-second clips with a fade-out speed of 0.25. Pool is the manager's pool transform, which the
 * tests search for playing sources. Clip endings happen through TestHelper.Frame, while a Sound
 * changes its own state only when its Update is called.
 */
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class SoundTest
{
    private static Transform Pool
    {
        get { return SoundManager.AudioSourcePoolTr; }
    }

    private static SoundDesc Desc(bool looped, params string[] clips)
    {
        // A fadeOutSpeed of 0.25 per second makes Stop report 1 / 0.25 = 4 s.
        var desc = new SoundDesc { looped = looped, fadeOutSpeed = 0.25f, sounds = new AudioClip[clips.Length] };
        for (int i = 0; i < clips.Length; i++)
        {
            desc.sounds[i] = new AudioClip { length = 1 };
            desc.sounds[i].name = clips[i];
        }
        return desc;
    }

    [Test]
    public void UISoundsPlayOnlyWithTheOptionAndTheTestFlag()
    {
        // Play of a UI sound plays it straight away. PlayUISound plays nothing until the
        // testUISounds debug flag is set.
        Game.soundManager.Play(ESoundUI.Purchase);
        Assert.AreEqual(1, TestHelper.Playing(Pool, "ui_purchase").Count);

        Game.soundManager.PlayUISound(ESoundUI.GameWin);
        Assert.AreEqual(0, TestHelper.Playing(Pool, "ui_gameWin").Count);
        SpecialModifiersDebugFlags.Context.testUISounds = true;
        try
        {
            Game.soundManager.PlayUISound(ESoundUI.GameWin);
            Assert.AreEqual(1, TestHelper.Playing(Pool, "ui_gameWin").Count);
        }
        finally
        {
            // The flag is shared, so it is reset in finally to keep it from leaking into other
            // tests.
            SpecialModifiersDebugFlags.Context.testUISounds = false;
        }
    }

    [Test]
    public void SoundPlaysPausesStopsAndLoops()
    {
        var root = new GameObject("Root").transform;
        var sound = new Sound(Desc(true, "a", "b"), root);

        // Play(1) waits 1 s before starting. The first Update still has no source. After 1.5 s of
        // frames, the next Update starts a source parented under root.
        sound.Play(1);
        sound.Update();
        Assert.IsNull(sound.AudioSource);
        TestHelper.Frame(1.5f);
        sound.Update();
        Assert.IsTrue(sound.AudioSource.isPlaying);
        Assert.AreEqual(root, sound.AudioSource.transform.parent);

        // The Pause setter pauses and resumes the source at once, with no Update needed.
        sound.Pause = true;
        Assert.IsFalse(sound.AudioSource.isPlaying);
        sound.Pause = false;
        Assert.IsTrue(sound.AudioSource.isPlaying);

        // A looped sound restarts with its next clip when the clip ends.
        TestHelper.Frame(1.5f);
        sound.Update();
        Assert.IsTrue(sound.AudioSource.isPlaying);

        var at = new Vector3(1, 2, 3);
        // PlayAt moves the playing source to the given position.
        sound.PlayAt(ref at);
        Assert.AreEqual(at, sound.AudioSource.transform.position);

        AudioSource source = sound.AudioSource;
        // Stop returns the fade time, 1 / 0.25 = 4 s, and detaches the source at once. The manager
        // then fades that source to 0 over 4 s of its own Update.
        Assert.AreEqual(4, sound.Stop());
        Assert.IsNull(sound.AudioSource);
        Game.soundManager.Update(4);
        Assert.AreEqual(0, source.volume);

        // Played again and again, both clips come up.
        var played = new HashSet<string>();
        // Ten plays of a two-clip sound gather both clip names in the set.
        for (int i = 0; i < 10; i++)
        {
            sound.Play();
            played.Add(sound.CurrentClip.name);
        }
        Assert.AreEqual(2, played.Count);
        sound.Stop();
        sound.Destroy();
        Object.Destroy(root.gameObject);
    }

    [Test]
    public void SoundFollowsItsVolumeProviders()
    {
        SoundDesc desc = Desc(false, "engine");
        desc.volumeModifier = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        float key = 0.5f;
        // The first delegate gives the key for the volume curve and the second one multiplies the
        // result. With the curve from (0,0) to (1,1), a key of 0.5 gives 0.5 × 0.8 = 0.4, and a
        // key of 1 gives 0.8.
        var sound = new Sound(desc, Pool, () => key, () => 0.8f);
        sound.Play();
        sound.Update();
        Assert.AreEqual(0.4f, sound.AudioSource.volume, 1e-5f);
        key = 1;
        sound.Update();
        Assert.AreEqual(0.8f, sound.AudioSource.volume, 1e-5f);

        // A sound that is not looped gives its source back when the clip ends.
        AudioSource source = sound.AudioSource;
        TestHelper.Frame(1.5f);
        sound.Update();
        Assert.IsNull(sound.AudioSource);
        Assert.IsFalse(source.enabled);

        // A stop drops a pending delay and the pause, so the next clip ends as usual.
        sound.Play(1);
        sound.Stop();
        TestHelper.Frame(1.5f);
        sound.Update();
        // The stop cancelled the pending 1 s delay, so nothing started after the frame.
        Assert.IsFalse(sound.IsPlaying);
        sound.Play();
        sound.Pause = true;
        sound.Stop();
        sound.Play();
        TestHelper.Frame(1.5f);
        sound.Update();
        Assert.IsNull(sound.AudioSource);
        sound.Destroy();
    }

    [Test]
    public void SoundTrackNeverRepeatsAClipAfterItsDelay()
    {
        // Tests that a SoundTrack waits more than its 2 s delay before each clip and never plays
        // the same clip twice in a row, checked over 20 rounds with three clips.
        var source = new GameObject("Track").AddComponent<AudioSource>();
        var clips = new List<AudioClip>();
        for (int i = 0; i < 3; i++)
        {
            clips.Add(new AudioClip { length = 1 });
        }
        var track = new SoundTrack(source, clips.ToArray());
        AudioClip last = null;
        for (int i = 0; i < 20; i++)
        {
            // A zero-length update leaves the track silent. The following 2.1 s crosses the 2 s
            // delay and starts a clip other than the last one.
            track.Update(0);
            Assert.IsFalse(source.isPlaying);
            track.Update(2.1f);
            Assert.IsTrue(source.isPlaying);
            Assert.AreNotEqual(last, source.clip);
            last = source.clip;
            TestHelper.Frame(1.5f);
        }

        // Paused while it waits for the next clip, it stays silent until resumed.
        track.Update(0);
        // While paused, 2.1 s does not start a clip. After resuming, a zero update followed by 2.1
        // s starts one.
        track.Pause = true;
        track.Update(2.1f);
        Assert.IsFalse(source.isPlaying);
        track.Pause = false;
        track.Update(0);
        track.Update(2.1f);
        Assert.IsTrue(source.isPlaying);
        Object.Destroy(source.gameObject);
    }

    [Test]
    public void TrainSoundPlaysInTurnUnlessTheDimmerShows()
    {
        // Each 0.2 s update plays the next wheels clip in turn: first train_wheels_1, then
        // train_wheels_2.
        SoundManager.TrainSound train = Game.soundManager.TrainSoundObj;
        train.IsEnable = true;
        train.Update(0.2f);
        Assert.AreEqual(1, TestHelper.Playing(Pool, "train_wheels_1").Count);
        train.Update(0.2f);
        Assert.AreEqual(1, TestHelper.Playing(Pool, "train_wheels_2").Count);

        // One second ends the one-second clips, and the manager update collects them. With the
        // dimmer shown, the train update starts no train_wheels_1 clip.
        TestHelper.Frame(1);
        Game.soundManager.Update(0);
        UIManager.instance.Dimmer.gameObject.SetActive(true);
        train.Update(0.2f);
        UIManager.instance.Dimmer.gameObject.SetActive(false);
        train.IsEnable = false;
        Assert.AreEqual(0, TestHelper.Playing(Pool, "train_wheels_1").Count);
    }

    [Test]
    public void DebugInfoPrintsThePoolCounts()
    {
        // DrawDebugInfo writes to the console. Console.Out is redirected to capture that text and
        // restored in finally so that later output is not lost.
        var output = new StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            Game.soundManager.DrawDebugInfo(new Rect(0, 0, 100, 20));
        }
        finally
        {
            System.Console.SetOut(console);
        }
        StringAssert.Contains("Playing pool", output.ToString());
        StringAssert.Contains("Pool: ", output.ToString());
        StringAssert.Contains("FadeOutPool: ", output.ToString());
    }
}
