/// <summary>
/// The UI and gameplay sounds that SoundManager loads from the UISounds prefab.
/// </summary>
public enum ESoundUI
{
    Purchase,
    GameWin,
    GameOver,
    TownClock,
    TakeLoot,
    Newspaper,
    LevelUp,
    AddWayPoint,
    Accident,
    CarriageBreakage,
    DragAndDrop,
    Select,
    ClickButton,
    ShowDialog,
    CloseDialog,
    ShowHidePanel,
    Scroll,
    DisabledScroll,
    PositiveAlert,
    NegativeAlert,
    ActivateQuest,
    Success
}
