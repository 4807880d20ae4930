/*
 * Serializable map settings on top of the ground settings: address, latitude and longitude,
 * integer map provider and type, area, labels, building display with height scale and floor
 * limits, colliders and a locked flag.
 */
using System;

[Serializable]
public class MapObjectSettingsParameter : GroundSettingsParameter {
    public string Address;

    public float Latitude;

    public float Longitude;

    public bool ShowMap;

    public int MapProvider;

    public int MapType;

    public bool Locked;

    public float MapArea;

    public bool Labels;

    public bool ShowBuildings;

    public float HeightScale;

    public float MinFloors;

    public float MaxFloors;

    public float FloorHeight;

    public bool UseColliders;
}
