// Stand-in for OnlineMapsTileSetControl (Online Maps asset): the component that would draw the map as a tiled mesh; nothing is drawn.
using UnityEngine;

public class OnlineMapsTileSetControl : MonoBehaviour
{
    public static OnlineMapsTileSetControl instance;

    private void Awake()
    {
        instance = this;
    }
}
