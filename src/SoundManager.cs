/*
 * Central audio service. It owns the UI sound table, the registered Sound objects, two static
 * music tracks (main menu and station), one ambient sound and a pool of reusable AudioSource
 * objects. CreateSoundRoot builds the static tracks and the pool root, and the music setters,
 * Init, PauseAll and Update all use them, so it has to run first. A pooled source moves from _pool
 * (idle) to _inUsePool (handed out), and then either straight back, through _playingPool until it
 * stops, or through _fadeOutPool until it is silent. Update with a non-zero dt advances the pools,
 * the fades and the train timer, while the volume and on/off settings are kept in Options.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager
{
	private readonly List<Sound> _sounds = new List<Sound>();
	/// <summary>
	/// Sized to the number of ESoundUI values so that Load can fill one slot for each UI sound.
	/// </summary>
	private readonly Sound[] _uiSounds = new Sound[System.Enum.GetValues(typeof(ESoundUI)).Length];

	/// <summary>
	/// Static so the static MusicVolume and MusicOn setters can reach them; CreateSoundRoot creates
	/// both.
	/// </summary>
	private static SoundTrack _soundTrackMainMenu;
	private static SoundTrack _soundTrackStation;

	public Sound SoundTrack { get; private set; }
	public Sound SoundAmbient { get; private set; }
	public TrainSound TrainSoundObj { get; private set; } = new TrainSound();
	
	private ESceneType _lastSceneType = ESceneType.MainMenu;

	public static float SoundVolume
	{
		// Persisted through Options, with 0.5 as the default when nothing is stored.
		get { return Options.GetFloat("SoundVolume", 0.5f); }
		set { Options.SetFloat("SoundVolume", value); }
	}

	public static float MusicVolume
	{
		get { return Options.GetFloat("MusicVolume", 0.5f); }
		set
		{
			Options.SetFloat("MusicVolume", value);
			// Pushes the new volume straight into both music tracks, which CreateSoundRoot must
			// already have created.
			_soundTrackMainMenu.Volume = value;
			_soundTrackStation.Volume = value;
		}
	}

	public static bool SoundOn
	{
		get { return Options.GetBool("SoundOn", true); }
		set { Options.SetBool("SoundOn", value); }
	}

	public static bool MusicOn
	{
		get { return Options.GetBool("MusicOn", true); }
		set
		{
			Options.SetBool("MusicOn", value);
			// SoundTrack.Enable pauses a track again if it was paused, so turning music back on
			// does not resume a paused track.
			_soundTrackMainMenu.Enable = value;
			_soundTrackStation.Enable = value;
		}
	}

	public static Transform AmbientSoundTr { get; private set; }

	/// <summary>
	/// Write-only. Pauses or resumes every registered sound except the current SoundTrack, so music
	/// keeps playing while the other sounds are paused.
	/// </summary>
	public bool Pause
	{
		set
		{
			for(int i = 0; i < this._sounds.Count; i++)
			{
				Sound sound = this._sounds[i];
				if (sound == SoundTrack)
					continue;
				this._sounds[i].Pause = value;
			}
		}
	}

	public void Load()
	{
		// Returns early when the prefab has no UISounds, which leaves TrainSoundObj with no
		// sounds.
		UISounds uiSounds = SpecialModifiersGUI.Context.PrefUISounds.GetComponent<UISounds>();
		
		if(uiSounds == null)
			return;

		// The pool root from CreateSoundRoot is the transform handed to every UI sound and train
		// sound.
		Transform root = AudioSourcePoolTr;

		SoundHelper.InitSound(_uiSounds, ESoundUI.Purchase, uiSounds.purchase, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.GameWin, uiSounds.gameWin, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.GameOver, uiSounds.gameOver, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.TownClock, uiSounds.townClock, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.TakeLoot, uiSounds.takeLoot, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.Newspaper, uiSounds.newspaper, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.LevelUp, uiSounds.levelUp, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.AddWayPoint, uiSounds.addWayPoint, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.Accident, uiSounds.accident, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.CarriageBreakage, uiSounds.carriageBreakage, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.DragAndDrop, uiSounds.dragAndDrop, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.Select, uiSounds.select, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.ClickButton, uiSounds.clickButton, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.ShowDialog, uiSounds.showDialog, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.CloseDialog, uiSounds.closeDialog, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.ShowHidePanel, uiSounds.showHidePanel, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.Scroll, uiSounds.scroll, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.DisabledScroll, uiSounds.disabledScroll, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.PositiveAlert, uiSounds.positiveAlert, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.NegativeAlert, uiSounds.negativeAlert, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.ActivateQuest, uiSounds.activateQuest, root);
		SoundHelper.InitSound(_uiSounds, ESoundUI.Success, uiSounds.success, root);

		// Replaces the previous TrainSound, so movement sounds added before this point are
		// dropped.
		TrainSoundObj = new TrainSound();
		TrainSoundObj.AddTrainMovementSoundList(uiSounds.trainOnWorldMapList, root);
	}

	/// <summary>
	/// Plays the ambient sound configured for the scene type under AmbientSoundTr. When none is
	/// configured, SoundAmbient keeps its previous value.
	/// </summary>
	private void LoadAmbientSound(ESceneType type)
	{
		SoundDesc desc = SpecialModifiersSound.Context.GetAmbientSound(type);
		if (desc != null)
		{
			SoundAmbient = new Sound(desc, AmbientSoundTr);
			SoundAmbient.Play();
		}
	}

	/// <summary>
	/// Picks the music for Game.sceneType: the menu track in the main menu, the station track on
	/// the world map and in stations, and no music in action scenes.
	/// </summary>
	public void Init()
	{
		switch (Game.sceneType) 
		{
			case ESceneType.MainMenu:
				_soundTrackMainMenu.Pause = false;
				_soundTrackStation.Pause = true;
				break;
			case ESceneType.WorldMap:
			case ESceneType.Station:
				_soundTrackMainMenu.Pause = true;
				_soundTrackStation.Pause = false;
				// Fades in only when coming from a scene where the station track was paused.
				// Moving between the world map and a station leaves the track playing as it was.
				if (_lastSceneType == ESceneType.MainMenu || _lastSceneType == ESceneType.Action) 
				{
					FadeIn(_soundTrackStation.AudioSource, MusicVolume);
				}

				LoadAmbientSound(Game.sceneType);
				break;
			case ESceneType.Action:
				_soundTrackMainMenu.Pause = true;
				_soundTrackStation.Pause = true;
				break;
		}
			
		// Remembered so that the next Init can decide whether to fade in.
		_lastSceneType = Game.sceneType;
	}

	/// <summary>
	/// Pauses both tracks but stops the ambient sound, so the ambient sound does not resume with
	/// the music; registered sounds are left alone.
	/// </summary>
	public void PauseAll()
	{
		_soundTrackMainMenu.Pause = true;
		_soundTrackStation.Pause = true;

		if (SoundAmbient != null) 
			SoundAmbient.Stop();
	}


	/// <summary>
	/// Stops and destroys the ambient sound and each non-null registered sound, walking the list
	/// from its end.
	/// </summary>
	public void FiniInScene()
	{
		if (SoundAmbient!= null)
		{
			SoundAmbient.Stop ();
			SoundAmbient.Destroy ();
		}
		if (_sounds.Count > 0)
		{
			for (int i = _sounds.Count - 1; i >= 0; i--)
			{
				Sound sound = _sounds [i];
				if (sound != null)
				{
					sound.Stop ();
					sound.Destroy ();
				}
			}
		}
	}

	public void Add(Sound sound)
	{
		_sounds.Add(sound);
	}

	/// <summary>
	/// Hands the sound's AudioSource to Release, which parks it while it still plays if
	/// waitWhilePlaying is set, and then unregisters the sound.
	/// </summary>
	public void Remove(Sound sound, bool waitWhilePlaying)
	{
		if(sound.AudioSource != null)
			Release(sound.AudioSource, waitWhilePlaying);
		_sounds.Remove(sound);
	}

	/// <summary>
	/// Music tracks and registered sounds update on every call, even when dt is 0. The pools, fades
	/// and train timer advance only when dt is non-zero.
	/// </summary>
	public void Update(float dt = 0)
	{
		_soundTrackMainMenu.Update(dt);
		_soundTrackStation.Update(dt);

		for (int i = 0; i < _sounds.Count; i++)
			_sounds[i].Update();

		if (MathHelper.IsNotZero(dt))
		{
			UpdateAudioPool(dt);
			TrainSoundObj.Update(dt);
		}
	}

	public void PlayUISound(ESoundUI sound)
	{
		// Plays only when UI sounds are enabled in Options and the testUISounds debug flag is set.
		if (Options.UISoundEnable && (SpecialModifiersDebugFlags.Context.testUISounds))
			Play(sound);
	}
	/// <summary>
	/// Skips the option and debug checks made by PlayUISound.
	/// </summary>
	public void Play(ESoundUI sound)
	{
		SoundHelper.PlaySound(_uiSounds, sound);
	}

	public void Play(Sound sound)
	{
		if(sound == null)
			return;
		sound.Play();
	}

	/// <summary>
	/// If the requested first clip is already the current one, or the desc is empty or has no
	/// sounds, the current track fades back in instead of restarting.
	/// </summary>
	public void PlaySoundTrack(SoundDesc desc, Transform tr = null)
	{
		// Start delay for the new track, taken from what Stop returns for the old one.
		float delay = 0.0f;
		if(SoundTrack != null)
		{
			if(desc.sounds == null || desc.sounds.Length == 0 || SoundTrack.CurrentClip == desc.sounds[0] || desc.sounds[0] == null)
			{
				// With music off the call returns without touching the current track.
				if (MusicOn)
				{
					FadeIn(SoundTrack.AudioSource, MusicVolume);
					SoundTrack.Play();
				}
				return;
			}
			delay = SoundTrack.Stop();
		}

		// Without a transform the new track is attached to the main camera.
		GameObject go = (tr == null) ? Camera.main.gameObject : tr.gameObject;
		if (desc.sounds != null)
		{
			// GetMusicVolume is passed as a callback, and it returns 0 while music is off.
			SoundTrack = new Sound(desc, go.transform, null, GetMusicVolume);
			SoundTrack.Play(delay);
		}
	}

	public float GetMusicVolume()
	{
		return MusicOn ? MusicVolume : 0.0f;
	}


	private AudioSource CreatAudioSource()
	{
		// Objects are numbered by total pool size: with 2 idle and 3 in use, the new object is
		// named Sound_5.
		int count = _pool.Count + _inUsePool.Count;
		GameObject audioSourceObj = new GameObject("Sound_" + count);
		AudioSource source = audioSourceObj.AddComponent<AudioSource>();
		source.dopplerLevel = 0;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.playOnAwake = false;
		// Starts disabled, with no Doppler effect, linear rolloff, no autoplay, and a parent of
		// the pool root.
		source.enabled = false;
		audioSourceObj.transform.parent = AudioSourcePoolTr;

		return source;
	}

	public AudioSource GetAudioSource()
	{
		// The stack hands back the most recently pooled source first, and a new one is created
		// only when it is empty.
		AudioSource source = (_pool.Count == 0)
			? this.CreatAudioSource()
			: _pool.Pop();

		_inUsePool.Add(source);

		return source;
	}

	public void FadeIn(AudioSource audio, float targetVolume)
	{
		if (audio == null)
			return;
		
		// The speed comes from the source's volume before FadeInSound resets it to 0. A source at
		// 0.5 with fadeInTimeSec 2 rises by 0.25 per second toward targetVolume, while a source
		// already at 0 gets speed 0 and jumps to the target after the delay.
		float fadingSpeed = audio.volume / SpecialModifiersSound.Context.fadeInTimeSec;
		float delay = SpecialModifiersSound.Context.fadeInDelaySec;
		_fadeInPool.Add(new FadeInSound(audio, fadingSpeed, targetVolume, delay));
	}

	public void FadeOut(AudioSource audio, float fadingSpeed)
	{
		if (audio == null)
			return;
		// The source leaves in-use tracking now, and UpdateAudioPool pushes it to the idle pool
		// once its volume reaches zero.
		_fadeOutPool.Add(new FadeOutSound(audio, fadingSpeed));
		this._inUsePool.Remove(audio);
	}

	public void Release(AudioSource audio, bool waitWhilePlaying = false)
	{
		// A source that is still playing gets the pool root as its parent and stays in _inUsePool
		// and _playingPool until UpdateAudioPool sees it stop. Any other source goes straight back
		// to the idle pool.
		if (waitWhilePlaying)
		{
			if (audio.isPlaying)
			{
				Vector3 pos = audio.transform.position;
				audio.transform.parent = AudioSourcePoolTr;
				audio.transform.position = pos;
				_playingPool.Add(audio);
			}
			else
			{
				this.Remove(audio);
			}
		}
		else
		{
			this.Remove(audio);
		}
	}

	/// <summary>
	/// Drops the source from in-use tracking and pushes it to the idle pool, which destroys it
	/// instead when the pool is full.
	/// </summary>
	protected void Remove(AudioSource audio)
	{
		this._inUsePool.Remove(audio);
		this.PushToPool(audio);
	}

	private void UpdateAudioPool(float dTime)
	{
		for(int i = 0; i < _playingPool.Count; i++)
		{
			AudioSource audio = _playingPool[i];

			if (audio != null)
			{
				if (!audio.isPlaying)
				{
					this.Remove(audio);
					// Stepping i back keeps the loop on the element that has just shifted into
					// slot i.
					this._playingPool.RemoveAt(i--);
				}
			}
			else
			{
				// Destroyed sources compare equal to null in Unity and are dropped from the list.
				this._playingPool.RemoveAt(i--);
			}
		}

		for(int i = 0; i < _fadeOutPool.Count; i++)
		{
			FadeOutSound sound = _fadeOutPool[i];

			sound.Update(dTime);

			if (sound.IsFinished)
			{
				// FadeOut already removed these from _inUsePool, so they go straight to the idle
				// pool.
				this.PushToPool(sound.AudioSource);
				this._fadeOutPool.RemoveAt(i--);
			}
		}

		for(int i = 0; i < _fadeInPool.Count; i++)
		{
			FadeInSound sound = _fadeInPool[i];

			sound.Update(dTime);

			if (sound.IsFinished)
			{
				// A finished fade-in is simply dropped, and the source stays where it was.
				this._fadeInPool.RemoveAt(i--);
			}
		}
	}

	/// <summary>
	/// Raises a source's volume from 0 up to a target volume after an initial delay.
	/// </summary>
	private class FadeInSound
	{
		public FadeInSound(AudioSource audio, float fadingSpeed, float targetVolume, float delay)
		{
			this.AudioSource = audio;
			this._fadingSpeed = fadingSpeed;
			this._targetVolume = targetVolume;
			this._delay = delay;
			
			AudioSource.volume = 0;
		}

		private AudioSource AudioSource { get; set; }
		private float _delay;
		private readonly float _fadingSpeed;
		private readonly float _targetVolume;

		/// <summary>
		/// A destroyed source counts as finished.
		/// </summary>
		public bool IsFinished { get { return AudioSource == null || AudioSource.volume >= _targetVolume; } }

		public void Update(float dt)
		{
			if (AudioSource == null) return;

			// The delay is used up first, and the frame in which it runs out adds no volume.
			if (_delay > 0)
			{
				_delay -= dt;
				return;
			}
			// A speed of zero or less snaps straight to the target. The clamp caps the volume at
			// the target: 0.48 plus 0.25 × 0.1 gives 0.505, which is clamped to 0.5.
			float next = (_fadingSpeed > 0) ? AudioSource.volume + _fadingSpeed * dt : _targetVolume;

			AudioSource.volume = Mathf.Clamp(next, 0f, _targetVolume);
		}
	}

	private class FadeOutSound
	{
		public FadeOutSound(AudioSource audio, float fadingSpeed)
		{
			AudioSource = audio;
			this._fadingSpeed = fadingSpeed;
		}

		public AudioSource AudioSource { get; private set; }
		
		private readonly float _fadingSpeed;

		/// <summary>
		/// Finished once MathHelper.IsZero reports the volume as zero.
		/// </summary>
		public bool IsFinished { get { return AudioSource == null || MathHelper.IsZero(AudioSource.volume); } }

		public void Update(float dt)
		{
			if(AudioSource == null) return;

			// A speed of zero or less drops the volume to 0 at once. Volume 1, speed 0.5 and dt
			// 0.2 give 0.9.
			float next = (_fadingSpeed > 0) ? AudioSource.volume - _fadingSpeed * dt : 0f;

			// With next as its upper bound the clamp only sets a floor, so negative results become
			// 0.
			AudioSource.volume = Mathf.Clamp(next, 0f, next);
		}
	}

	/// <summary>
	/// Sources handed out by GetAudioSource and not yet released or faded out.
	/// </summary>
	private readonly List<AudioSource> _inUsePool = new List<AudioSource>();
	/// <summary>
	/// Idle sources, reused last in, first out, and kept to at most MaxAudioSourcePoolSize by
	/// PushToPool.
	/// </summary>
	private readonly Stack<AudioSource> _pool = new Stack<AudioSource>();
	/// <summary>
	/// Released sources that are still playing, returned to _pool once they stop.
	/// </summary>
	private readonly List<AudioSource> _playingPool = new List<AudioSource>();
	/// <summary>
	/// Sources that are fading out and sources that are fading in; both lists are advanced in
	/// UpdateAudioPool.
	/// </summary>
	private readonly List<FadeOutSound> _fadeOutPool = new List<FadeOutSound>();
	private readonly List<FadeInSound> _fadeInPool = new List<FadeInSound>();

	/// <summary>
	/// Parent for pooled AudioSources; set by CreateSoundRoot.
	/// </summary>
	public static Transform AudioSourcePoolTr { get; private set; }

	private void PushToPool(AudioSource audio)
	{
		if(audio == null) return;

		// Once the pool is full, the returned source is destroyed instead of kept.
		if(this._pool.Count >= SpecialModifiersSound.Context.MaxAudioSourcePoolSize)
		{
			Object.Destroy(audio.gameObject);
			return;
		}

		// A second push of the same source is logged and ignored, so the stack never holds
		// duplicates.
		if(this._pool.Contains(audio))
		{
			Debug.LogError(audio.name + " is already in Pool");
			return;
		}
		this._pool.Push(audio);

		// Resets the source so that a reused one starts disabled, silent, stopped and under the
		// pool root.
		audio.enabled = false;
		audio.volume = 0;
		audio.transform.parent = AudioSourcePoolTr;
		audio.Stop();
	}

	/// <summary>
	/// Builds a Sounds object under root with AmbientSound, Music and AudioSourcePool children.
	/// Both music tracks get their own AudioSource on the Music object and start with the saved
	/// on/off and volume settings.
	/// </summary>
	public static void CreateSoundRoot(Transform root)
	{
		SpecialModifiersSoundContext context = SpecialModifiersSound.Context;
		Transform soundRoot = new GameObject("Sounds").transform;
		soundRoot.SetParent(root, false);

		AmbientSoundTr = new GameObject("AmbientSound").transform;
		AmbientSoundTr.SetParent(soundRoot, false);
		
		Transform trackMusic = new GameObject("Music").transform;
		trackMusic.SetParent(soundRoot, false);
		AudioSource source = trackMusic.gameObject.AddComponent<AudioSource>();
		AudioClip[] clips = context.musicMainMenu;
		_soundTrackMainMenu = new SoundTrack(source, clips);
		_soundTrackMainMenu.Enable = MusicOn;
		_soundTrackMainMenu.Volume = MusicVolume;
		source = trackMusic.gameObject.AddComponent<AudioSource>();
		clips = context.musicStation;
		_soundTrackStation = new SoundTrack(source, clips);
		_soundTrackStation.Enable = MusicOn;
		_soundTrackStation.Volume = MusicVolume;
		
		AudioSourcePoolTr = new GameObject("AudioSourcePool").transform;
		AudioSourcePoolTr.SetParent(soundRoot, false);
	}

	/// <summary>
	/// Draws the playing pool in a first column 200 units wide and the pool counts in a second
	/// column beside it.
	/// </summary>
	public void DrawDebugInfo(Rect pos)
	{
		float beginPosY = pos.y;
		UIHelper.CurrentWidth = 200;

		UIHelper.DrawLine(ref pos, "Playing pool");
		
		foreach(AudioSource source in _playingPool)
		{
			UIHelper.AlignmentLeft();
			pos.y += 20;
			UIHelper.DrawLine(ref pos, source.name + " - " + source.isPlaying);
		}

		pos.y = beginPosY;
		pos.x += 200;
		UIHelper.AlignmentLeft();
		UIHelper.DrawLine(ref pos, "Sounds: " + _sounds.Count);
		pos.y += 20;
		UIHelper.DrawLine(ref pos, "InUsePool: " + _inUsePool.Count);
		pos.y += 20;
		UIHelper.DrawLine(ref pos, "Pool: " + _pool.Count);
		pos.y += 20;
		UIHelper.DrawLine(ref pos, "PlayingPool: " + _playingPool.Count);
		pos.y += 20;
		UIHelper.DrawLine(ref pos, "FadeOutPool: " + _fadeOutPool.Count);
	}

	/// <summary>
	/// Destroys idle, in-use and fading sources with DestroyImmediate, which also works outside
	/// play mode. Sources in _playingPool are still in _inUsePool, so they are destroyed along with
	/// it.
	/// </summary>
	public void FiniForTests()
	{
		foreach(AudioSource source in _pool)
		{
			if(source == null) continue;
			GameObject.DestroyImmediate(source.gameObject);
		}
		foreach(AudioSource source in _inUsePool)
		{
			if(source == null) continue;
			GameObject.DestroyImmediate(source.gameObject);
		}
		foreach(FadeOutSound fade in _fadeOutPool)
		{
			if(fade.AudioSource)
			GameObject.DestroyImmediate(fade.AudioSource.gameObject);
		}
	}

	/// <summary>
	/// Plays the world-map train movement sounds in turn on a looping 0.2-second timer while
	/// enabled.
	/// </summary>
	public class TrainSound
	{
		private readonly Timer _timer;
		private readonly List<Sound> _trainWorldMapSoundList = new List<Sound>();
		private int _index;
		public TrainSound()
		{
			_timer = new Timer(.2f, this.OnTimer) {isLoop = true};
		}

		public bool IsEnable
		{
			set
			{
				_timer.Enable = value;
				if (value)
				{
					// Enabling restarts the cycle from the first sound.
					_index = 0;
				}
			}
		}

		public void AddTrainMovementSoundList(List<SoundDesc> soundList, Transform rootTr)
		{
			foreach (var item in soundList)
			{
				var sound = SoundHelper.CreateSound(item, rootTr);
				// Descriptions that SoundHelper cannot turn into a sound are skipped.
				if(sound == null)
				 continue;
				_trainWorldMapSoundList.Add(sound);
			}
		}

		public void Update(float dt)
		{
			if(!_timer.Enable)return;
			_timer.Update(dt);
		}

		private void OnTimer()
		{
			// A tick is skipped while the UI dimmer is active, and the index does not advance.
			if(UIManager.instance.Dimmer.isActiveAndEnabled) return;
			if(_trainWorldMapSoundList.Count == 0) return;
			// Wraps around, so with 3 sounds the order is 0, 1, 2, 0.
			if (_index >= _trainWorldMapSoundList.Count) _index = 0;

			Game.soundManager.Play(_trainWorldMapSoundList[_index]);
			_index++;
		}
	}
}
