/*
 * Serializable parameter with one MainMenu flag, which is false by default.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UIParameters : AbstractParameter
{
    public bool MainMenu = false;
}
