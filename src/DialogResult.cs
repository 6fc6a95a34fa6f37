/// <summary>
/// Called when a dialog closes: true for OK, false for Cancel or Close.
/// </summary>
public delegate void DialogResult(bool result);
