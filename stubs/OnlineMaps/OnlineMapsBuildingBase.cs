// Stand-in for OnlineMapsBuildingBase (Online Maps asset): marks a building object the map placed.
using UnityEngine;

public abstract class OnlineMapsBuildingBase : MonoBehaviour
{
}
