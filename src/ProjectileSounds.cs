/*
 * Holds impact SoundDescs for each surface hit, with a default entry and a separate big water
 * impact.
 */
using UnityEngine;

public class ProjectileSounds : MonoBehaviour
{
    #region Sounds
    public SoundDesc defaultImpact;
    public SoundDesc humanImpact;
    public SoundDesc metalImpact;
    public SoundDesc woodImpact;
    public SoundDesc sandImpact;
    public SoundDesc dirtImpact;
    public SoundDesc waterImpact;
    public SoundDesc bigWaterImpact;
    #endregion
}
