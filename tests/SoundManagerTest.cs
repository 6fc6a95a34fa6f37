/*
 * Tests SoundManager's audio source pool, its delayed release and its fade-in. Each test uses a
 * new manager, which is finished after the test. Fades move only by the delta passed to Update,
 * while a clip ends only when TestHelper.Frame advances the clock.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;

[TestFixture]
public class SoundManagerTest
{
    private SoundManager _manager;

    [SetUp]
    public void CreateManager()
    {
        _manager = new SoundManager();
    }

    [TearDown]
    public void FiniManager()
    {
        _manager.FiniForTests();
    }

    private static AudioClip Clip(string name, float length)
    {
        // Setting the length lets TestHelper.Frame run the clip to its end.
        var clip = new AudioClip { length = length };
        clip.name = name;
        return clip;
    }

    [Test]
    public void ReleaseWhilePlayingWaitsForTheEnd()
    {
        AudioSource source = _manager.GetAudioSource();
        source.enabled = true;
        source.clip = Clip("shot", 1);
        source.Play();
        // Releasing with true while the clip plays keeps the source out of the pool until the clip
        // ends. The next GetAudioSource therefore hands out a different source.
        _manager.Release(source, true);

        _manager.Update(0.1f);
        AudioSource other = _manager.GetAudioSource();
        Assert.AreNotEqual(source, other);

        // 1.5 s runs past the 1 s clip. The next update returns the source to the pool disabled,
        // and it is handed out again.
        TestHelper.Frame(1.5f);
        _manager.Update(0.1f);
        Assert.AreEqual(source, _manager.GetAudioSource());
        Assert.IsFalse(source.enabled);
        _manager.Release(other);
    }

    [Test]
    public void FadeInWaitsForTheDelayThenReachesTheTarget()
    {
        // fadeInDelaySec 0.5 and fadeInTimeSec 2 in the settings: speed is volume 1 / 2 s.
        AudioSource source = _manager.GetAudioSource();
        source.volume = 1;
        _manager.FadeIn(source, 0.8f);
        Assert.AreEqual(0, source.volume);

        // These updates add up to 0.6 s, which covers the 0.5 s delay. The update that ends the
        // delay adds no volume. The next 1 s at 0.5 per second brings the volume to 0.5. The 1 s
        // after that would reach 1, but the volume stops at the 0.8 target.
        _manager.Update(0.4f);
        _manager.Update(0.2f);
        Assert.AreEqual(0, source.volume);
        _manager.Update(1);
        Assert.AreEqual(0.5f, source.volume, 1e-5f);
        _manager.Update(1);
        Assert.AreEqual(0.8f, source.volume, 1e-5f);
        _manager.Release(source);
    }

    [Test]
    public void PoolDestroysTheSurplus()
    {
        // A source released twice is pooled once.
        AudioSource once = _manager.GetAudioSource();
        _manager.Release(once);
        _manager.Release(once);
        // A source released twice is pooled only once, so two GetAudioSource calls return two
        // different sources.
        Assert.AreNotSame(_manager.GetAudioSource(), _manager.GetAudioSource());

        int max = SpecialModifiersSound.Context.MaxAudioSourcePoolSize;
        // max + 1 sources are released. The pool keeps max of them and destroys the extra one,
        // which Unity's == then reports as null.
        AudioSource[] sources = Enumerable.Range(0, max + 1).Select(i => _manager.GetAudioSource()).ToArray();
        foreach (AudioSource source in sources)
        {
            _manager.Release(source);
        }
        Assert.IsTrue(sources.Take(max).All(s => s != null));
        Assert.IsTrue(sources[max] == null);
    }
}
