// Stand-in for the minimap asset's item: it holds the GameObject of its icon on the minimap, and
// OnDestroy removes that icon.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject icon;

    public void OnDestroy()
    {
        Destroy(icon);
    }
}
