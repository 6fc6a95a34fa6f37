/// <summary>
/// Called when a dialog closes: true for OK, with the chosen value.
/// </summary>
public delegate void DialogResultInt(bool result, int value);
