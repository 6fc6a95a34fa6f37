/*
 * Plays random clips from a fixed list on one AudioSource and avoids repeating the previous clip
 * when there is more than one. Update is called each frame and starts the next clip once the
 * source has stopped: at once when soundTrackDelay is zero, otherwise through a timer that calls
 * OnTimer later. Pause takes priority over both paths.
 */
using UnityEngine;

public class SoundTrack
{
	private bool _isPaused;
	private readonly Timer _timer;

	private readonly AudioSource _source;
	private readonly AudioClip[] _trackList;

	private int _lastIndex;

	public SoundTrack(AudioSource source, AudioClip[] trackList)
	{
		this._source = source;
		this._source.playOnAwake = false;

		this._trackList = trackList;

		this._timer = new Timer(SpecialModifiersSound.Context.soundTrackDelay, this.OnTimer);
	}

	public AudioSource AudioSource
	{
		get { return _source;}
	}

	public bool Enable
	{
		set
		{
			this._source.enabled = value;
			// Keeps a paused track paused after its source is enabled again.
			if (_isPaused)
				this._source.Pause();
		}
	}

	public bool Pause
	{
		get { return _isPaused; }
		set
		{
			this._isPaused = value;

			if (this._isPaused)
			{
				this._source.Pause();
			}
			else
			{
				this._source.UnPause();
			}
		}
	}

	public float Volume
	{
		set { _source.volume = value; }
	}

	public void Update(float dt)
	{
		_timer.Update(dt);

		if(_isPaused || _source.isPlaying)return;

		if (MathHelper.IsZero(_timer.Duration))
			OnTimer();
		else
			_timer.Enable = true;
	}

	private void OnTimer()
	{
		if (_isPaused)
			return;

		AudioClip next = GetNext();

		if (next == null)
			return;

		this._source.clip = next;
		if (this._source.enabled) this._source.Play();
	}

	private AudioClip GetNext()
	{
		int count = _trackList.Length;
		if (count == 0)
			return null;

		int index = Game.random.Range(0, count);

		// A repeat moves to the next index and wraps: with 3 clips and a last index of 2, a roll
		// of 2 becomes 0.
		if (index == _lastIndex && count > 1)
			index = (index >= count - 1) ? 0 : index + 1;

		_lastIndex = index;

		return _trackList[index];
	}
}
