/*
 * Tests that the sound manager picks music and an ambient loop for each scene type, and that music
 * options take effect at once. A test switches scene by setting Game.sceneType and calling Init,
 * then passes time through Update. The teardown finishes the scene's sounds and initialises the
 * main menu again, so every test starts from the menu music.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class SceneMusicTest
{
    private static AudioSource[] Tracks
    {
        // Game.Create made the menu track first, then the station track, on the Music object.
        get { return Game.Instance.transform.Find("Sounds/Music").GetComponents<AudioSource>(); }
    }

    /// <summary>
    /// A track starts its next clip after the settings' delay of 2 s.
    /// </summary>
    private static void Play(float seconds)
    {
        // Time advances in 0.5 s steps. For example, Play(2.5f) runs five updates at t = 0, 0.5,
        // 1, 1.5 and 2, which passes the 2 s delay.
        for (float t = 0; t < seconds; t += 0.5f)
        {
            Game.soundManager.Update(0.5f);
        }
    }

    [TearDown]
    public void BackToTheMenu()
    {
        // The tested scene's sounds are finished before switching back, so they cannot carry over
        // into the next test.
        Game.soundManager.FiniInScene();
        Game.sceneType = ESceneType.MainMenu;
        Game.soundManager.Init();
    }

    [Test]
    public void EachSceneTypePlaysItsMusicAndAmbient()
    {
        Game.sceneType = ESceneType.MainMenu;
        Game.soundManager.Init();
        Play(2.5f);
        Assert.IsTrue(Tracks[0].isPlaying);
        Assert.AreEqual("music_main_menu", Tracks[0].clip.name);
        Assert.IsFalse(Tracks[1].isPlaying);

        // From the menu the station track fades in, with the map's ambient loop.
        Game.sceneType = ESceneType.WorldMap;
        Game.soundManager.Init();
        // Init starts the station track at volume 0 so that it can fade in.
        Assert.AreEqual(0, Tracks[1].volume);
        Play(2.5f);
        Assert.IsFalse(Tracks[0].isPlaying);
        Assert.IsTrue(Tracks[1].isPlaying);
        StringAssert.StartsWith("music_station_", Tracks[1].clip.name);
        Assert.AreEqual("ambient_world_map", Game.soundManager.SoundAmbient.CurrentClip.name);
        Assert.IsTrue(Game.soundManager.SoundAmbient.IsPlaying);
        // After 5.5 s in total, the fade has reached the MusicVolume setting.
        Play(3);
        Assert.AreEqual(SoundManager.MusicVolume, Tracks[1].volume, 1e-5f);

        Game.sceneType = ESceneType.Action;
        Game.soundManager.Init();
        // In an Action scene, one short update leaves no music track playing.
        Game.soundManager.Update(0.1f);
        Assert.IsFalse(Tracks.Any(t => t.isPlaying));
    }

    [Test]
    public void MusicOptionsReachTheTracksAtOnce()
    {
        // The setter stores the value in the options and changes every track's volume without
        // waiting for an Update.
        SoundManager.MusicVolume = 0.3f;
        Assert.AreEqual(0.3f, Options.GetFloat("MusicVolume", 0), 1e-5f);
        Assert.IsTrue(Tracks.All(t => Mathf.Abs(t.volume - 0.3f) < 1e-5f));

        SoundManager.MusicOn = false;
        Assert.IsFalse(Options.GetBool("MusicOn", true));
        // With MusicOn false, every track's AudioSource component is disabled and false is stored
        // in the options.
        Assert.IsTrue(Tracks.All(t => !t.enabled));
        SoundManager.MusicOn = true;
        SoundManager.MusicVolume = 0.5f;
        Assert.IsTrue(Tracks.All(t => t.enabled));
    }

    [Test]
    public void PauseAllStopsTheAmbient()
    {
        Game.sceneType = ESceneType.Station;
        Game.soundManager.Init();
        Game.soundManager.Update(0.1f);
        Sound ambient = Game.soundManager.SoundAmbient;
        Assert.AreEqual("ambient_station", ambient.CurrentClip.name);

        // PauseAll followed by one update stops the ambient sound and every music track.
        Game.soundManager.PauseAll();
        Game.soundManager.Update(0.1f);
        Assert.IsFalse(ambient.IsPlaying);
        Assert.IsFalse(Tracks.Any(t => t.isPlaying));
    }
}
