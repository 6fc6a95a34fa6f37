using System;
using System.Collections.Generic;
using UnityEngine;
using Zallelia.Common.Diagnostics.Storage;

/// <summary>
/// Класс, хранящий в себе определённый набор контекста.
/// </summary>
[Serializable]
public class SpecialModifiersContext : BaseSpecialModifiersContext {
    /// <summary>
    /// Defaults set here apply only when Unity creates a new instance. Values saved in the data
    /// asset override them. Renaming any field drops its saved value unless the old name is kept
    /// with FormerlySerializedAs.
    /// </summary>
    public bool EnableFpsRestriction60 = true;
    public bool enableSwitchCamByFNKeys;
    [Header("Common")]
    public bool enableDebugTools = true;
    public bool enableLocalizerWarning = true;
    /// <summary>
    /// Whether old Svn revision save file should be deleted
    /// </summary>
    public bool clearSaveFileByOldSvnRevision = true;
    /// <summary>
    /// Debug sounds for all tools
    /// </summary>
    [Header("Common")]
    public bool debugSounds;
    /// <summary>
    /// Параметры обфускации файлов сохраненния
    /// </summary>
    public bool enableSaveObfuscation = true;
    public bool enableSaveCompression = true;
    /// <summary>
    /// Строка, использующая в шифрование файлов сохранения
    /// </summary>
    public string encryptString = "SAVE_ENCRYPTION_KEY_PLACEHOLDER";

    /// <summary>
    /// Ход времени при пропуске единиц моментов хода времени в секундах земли. 
    /// 
    /// </summary>
    public int skipTimeInRealTown = 1;
    /// <summary>
    /// Ход времени при пропуске единиц моментов хода времени в секундах земли.
    /// 
    /// </summary>
    public int skipTimeInNpcTown = 2;
    /// <summary>
    /// Maximum application frame rate in the same units as the frame rate property is specified in. If this is set to -1 then there is no clamp. 
    /// </summary>
    public int maxFps = 60;
    /// <summary>
    /// How many money player has by default in storyline
    /// </summary>
    [Header("Player")]
    public float playerStartMoneyStoryLine;
    /// <summary>
    /// Sandbox starts with 2000 by default, while the storyline start money is 0 unless the asset
    /// sets it.
    /// </summary>
    public float playerStartMoneySandBox = 2000;
    public Reputation playerStartReputation = new Reputation(0, 0, 0, 0, 1);
    public string startSceneName = "Portland";

    [Header("Content")]
    public bool enableTE;
    public bool enableDLC1;
    public bool enableClosedBeta;
    public DifficultyOptionContext[] difficultyOptions;
    public FeatureRef DLC_1_AdventureStarted_Feature;

    [EnumFlag]
    public ETimeEventFlags timeEventFlags;
    /// <summary>
    /// Range only limits the inspector slider. Values assigned from code or already saved in the
    /// asset are not clamped to 0..24.
    /// </summary>
    [Range(0, 24)]
    public int startTimeHoursOffset;

    [Header("Game Score/level")]
    public float playerScoreFromMoney = 1;
    public float playerScoreFromExp = 0.5f;
    /// <summary>
    /// Period of time during which score should be assessed
    /// </summary>
    public int daysCountForScoreAssessment = 7;
    public int startMaxScore = 100;
    /// <summary>
    /// The inspector limits this to 0..0.3, so at most a 30% step per level.
    /// </summary>
    [Range(0, 0.3f)]
    public float levelUpRate = 0.1f;

    /// <summary>
    /// Serializable lets Unity save these nested rows inside the asset. Unity saves a missing array
    /// as empty, not null.
    /// </summary>
    [System.Serializable]
    public class ScoreBoard {
        public enum EMarkType { None, OnVictory }

        public string id;
        public string name;
        public EMarkType markType;
        public int dayMark;
        [Range(0, 1)]
        public float scorePercentage;
        public Color levelColor;

        public ScoreBoard() { }

        public ScoreBoard(ScoreBoard other) {
            id = other.id;
            name = other.name;
            markType = other.markType;
            dayMark = other.dayMark;
            scorePercentage = other.scorePercentage;
            levelColor = other.levelColor;
        }
    }

    public ScoreBoard[] scoreBoards;

    [Header("Scene name")]
    public string WorldMapSceneName = "WorldMap";
    public string MainMenuSceneName = "MainMenu";
    public string PrefaceSceneName = "Preface";

    [Header("URL")]
    public string urlGameSite = "http://www.game-site.example";
    public string urlFacebook = "https://www.facebook.com/examplegame/";
    public string urlTwitter = "https://twitter.com/examplegame";
    public string urlVK = "https://vk.com/examplegame";

    [Header("Common text info")]
    public string txtVersion = "0.9";
    /// <summary>
    /// {currentYear} is plain text here. The string has no $ prefix, so C# does not interpolate it.
    /// </summary>
    public string txtCopyright = "© 2015-{currentYear} Sample Studio Inc. All rights reserved.";
    public string txtTrainiumEdition = "Trainium Edition.";
    public string txtClosedBeta = "Closed Beta Test. Not for public distribution.";

    [Serializable]
    public class CreditsRow {
        /// <summary>
        /// Both fields on this line are public and saved as separate values.
        /// </summary>
        public string Position, Name;
    }
    [Header("Credits")]
    public List<CreditsRow> credits;

    [Header("WorldMap")]
    public DateTimeUnityEditorSpan baseWMNPCAreaRechargeTime;
    public DateTimeUnityEditorSpan baseWMNPCAreaRechargeTimeSpread;
    [Header("WorldMap")]
    public float distanceTownSoundVolumeMax = 10;
    public float distanceTownSoundVolumeMin = 15;
    [Range(0,1)]
    public float usedNpcAreasRatio = 0.9f;
    public ActionsSounds actionsSounds;
    public EventsSounds eventsSounds;
    public TransportSounds transportSounds;
    [Header("Landscape")]
    public float obstacleSectorRotation = 10;
    public float worldLengthHor = 150f;
    public float worldWidthVer = 60f;
    public bool eventMarkierIsVisible = true;
    [Range(0, 200f)]
    public float trainOffsetFromLevelBeginning = 60;
    [Tooltip("Sec")]
    public float defaultEffectDuration = 1;
    public float ambientLerpingSpeed = 1;

    [Header("Horse forces")]
    public float horseMaxTrotSpeed = 3;
    public float horseMinGallopSpeed = 10;
    [Tooltip("0..1")]
    [Range(0, 1)]
    public float projRelativeTrainSpeedCoefficient;

    /// <summary>
    /// NPC ATTITUDES
    /// </summary>
    public DlgAttitudeParams[] dlgAttitudeParams;
    [Header("Other")]
    public AnimationCurve decrementReputation;
    [Header("NPC Conversation")]
    public float passPriceStepPerLevel = 0.1f;
    public float passPriceHardKoeff = 3f;
    [Header("Game levels")]
    public DateTimeUnityEditorSpan L2 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L3 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L4 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L5 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L6 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L7 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L8 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L9 = new DateTimeUnityEditorSpan(0, 1, 0);
    public DateTimeUnityEditorSpan L10 = new DateTimeUnityEditorSpan(0, 1, 0);

    /// <summary>
    /// For damage formula*.
    /// </summary>
    [Tooltip("For damage formula")]
    [Range(0, 1)]
    [Header("Carriage armor")]
    public float maxWallAbsorbtion;
    /// <summary>
    /// For damage formula*.
    /// </summary>
    [Tooltip("For damage formula")]
    public float maxWallArmor;

    [Header("Hospital")]
    [Range(0.0f, 1.0f)]
    public float hospitalMorbidityDependence = 0.75f;
    /// <summary>
    /// The inspector allows up to 2, so the multiplier can at most double.
    /// </summary>
    [Range(0.0f, 2.0f)]
    public float hospitalCivilianChanceMultiplier = 1.0f;

    [Header("Options")]
    public bool useHardwareShadows;
}
