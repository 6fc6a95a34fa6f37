/*
 * NUnit tests for the AudioSource pool in SoundManager. They check that a released source is
 * handed out again on the next request, and that FadeOut lowers the volume at the given speed per
 * second and returns the source to the pool once it is silent.
 */
using UnityEngine;
using NUnit.Framework;


[TestFixture]
public class SoundPoolTest
{
	private SoundManager soundManager;
	
	[SetUp]
	public void SetupTest()
	{
		soundManager = new SoundManager();
	}

	[TearDown]
	public void FinalizeTest()
	{
		// Destroys the pooled objects immediately so they do not outlive the test.
		soundManager.FiniForTests();
		soundManager = null;
	}

	[Test]
	public void GetterTest()
	{
		AudioSource source = soundManager.GetAudioSource();
		Assert.IsNotNull(source);

		soundManager.Release (source);

		AudioSource another = soundManager.GetAudioSource();
		Assert.IsNotNull (another);
		Assert.AreEqual (source, another);
		soundManager.Release(another);
	}

	[Test]
	public void FadoutTest()
	{
		// one sound
		AudioSource source = soundManager.GetAudioSource();
		Assert.IsNotNull(source);
		source.volume = 1;

		soundManager.FadeOut(source, 0.5f);
		soundManager.Update(2);
		Assert.AreEqual(source.volume, 0);
		// After fading to zero the source is back in the idle pool, so the next request reuses it.
		Assert.AreEqual(source, soundManager.GetAudioSource());

		// clamp sound
		source.volume = 1;
		soundManager.FadeOut(source, 0.5f);
		// Four seconds at 0.5 per second would reach -1, and the clamp stops the volume at 0.
		soundManager.Update(4);
		Assert.AreEqual(source.volume, 0);

		// two sounds
		source = soundManager.GetAudioSource();
		source.volume = 1;
		soundManager.FadeOut(source, 0.5f);
		soundManager.Update(0.2f);
		// 0.5 per second for 0.2 seconds takes the volume from 1 to 0.9. The source is still
		// fading, so a new request gets a different one.
		Assert.AreEqual(source.volume, 0.9f);
		Assert.AreNotEqual(source, soundManager.GetAudioSource());
	}
}
