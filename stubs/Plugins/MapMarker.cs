// Stands in for the minimap asset's marker: it shows until hidden.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
    public bool shown = true;

    public void hide() { shown = false; }
}
