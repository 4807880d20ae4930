/*
 * An empty subclass of Nova.ItemVisuals that adds no members.
 */
using Battlehub.RTCommon;
using Nova;
using UnityEngine;

public class DraggableValueField : Nova.ItemVisuals
{
}
