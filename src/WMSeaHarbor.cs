/*
 * Unity component storing a town and a ship cap, with empty callbacks.
 */
using UnityEngine;

public class WMSeaHarbor : MonoBehaviour
{
    public TownRef town;

    public int maxShipsCount = 3;

    void Start()
    {
    
    }

    void Update()
    {
    
    }
}
