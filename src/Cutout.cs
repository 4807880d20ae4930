/*
 * Serializable holder for one cutout: a name, four floats and an index.
 */
using UnityEngine;
using System;


[Serializable]
public class Cutout
{
	public string Name;
	public float X;
    public float Y;
    public float W;
    public float H;

    public int index;
}
