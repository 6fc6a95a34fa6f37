/*
 * MonoBehaviours that hold sound descriptions set in the inspector, grouped by owner: train,
 * transport, weapon and UI. SoundManager.Load reads UISounds from a prefab, fills each ESoundUI
 * slot from the matching field and builds the train movement sounds from trainOnWorldMapList.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainSounds : MonoBehaviour {
	public SoundDesc onBridge;
	public SoundDesc braking;
	public SoundDesc handleBreak;
	public SoundDesc speedup;
	public SoundDesc turn;
	public SoundDesc ambient;
	public SoundDesc blow;
}

public class TransportSounds : MonoBehaviour {
	public SoundDesc walk;
	public SoundDesc trot;
	public SoundDesc gallop;
}

public class WeaponSounds : MonoBehaviour {
	public SoundDesc shoot;
	public SoundDesc select;
}

public class UISounds : MonoBehaviour {
	[Header("Gameplay")]
	public SoundDesc purchase;
	public SoundDesc gameWin;
	public SoundDesc gameOver;
	public SoundDesc townClock;
	public SoundDesc takeLoot;
	public SoundDesc newspaper;
	public SoundDesc levelUp;
	public SoundDesc addWayPoint;
	public SoundDesc accident;
	public SoundDesc carriageBreakage;

	[Header("UI")]
	public SoundDesc dragAndDrop;
	public SoundDesc select;
	public SoundDesc clickButton;
	public SoundDesc showDialog;
	public SoundDesc closeDialog;
	public SoundDesc showHidePanel;
	public SoundDesc scroll;
	public SoundDesc disabledScroll;

	[Header("Alerts")]
	public SoundDesc positiveAlert;
	public SoundDesc negativeAlert;
	public SoundDesc activateQuest;
	public SoundDesc success;
	
	[Header("Train")]
	public List<SoundDesc> trainOnWorldMapList;
	public List<SoundDesc> trainOnStationList;

	[Header("Common")]
	[Tooltip("character panel in fight scenes")]
	public AudioClip buttonSlideIn;
	[Tooltip("character panel in fight scenes")]
	public AudioClip buttonSlideOut;
}
