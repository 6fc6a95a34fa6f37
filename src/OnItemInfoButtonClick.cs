/// <summary>
/// Called when the button of an item's description line is clicked.
/// </summary>
public delegate void OnItemInfoButtonClick(ItemInfo info);
