/*
 * Small shared helpers for splitting a "name=value" line and converting degrees to radians.
 */
using System;
using UnityEngine;
using Nova;
using TMPro;
using _03_Scripts.CodeConverters;
using EM_Texture;
using Application = UnityEngine.Application;

public static class Crpp_Helper
{
    public const int SmallAmountOfCranes = 50;

    public static void GetVarAndVal(string S, ref string sVar, ref string sVal) {
        try {
            // The string is split at the first "=", so "Crane=Red" gives "Crane" and "Red". With
            // no "=", sVar is empty and sVal is the whole string.
            int eqLoc = S.IndexOf("=");
            if (eqLoc >= 1) {
                sVar = S.Left(eqLoc);
            }
            else {
                sVar = "";
            }

            sVal = S.Substring(eqLoc + 1);
        }
        catch (Exception ex) {
        }
    }

    public static float DegreesToRadians(float Val)
    {
        try {
            return (float)((Val * Math.PI) / 180);
        } catch (Exception ex) {
            return 0;
        }
    }
}
