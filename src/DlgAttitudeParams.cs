using System;

/// <summary>
/// Attitude parameters of NPC conversations.
/// </summary>
[Serializable]
public class DlgAttitudeParams
{
}
