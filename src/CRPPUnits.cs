/*
 * Converts engineering values between US and metric units, supplies the unit labels that go with
 * them, and turns numbers into display strings. The Convert* methods take a value in the US unit
 * and return it either unchanged or in the metric unit; the ConvertTo* methods go back the other
 * way. Each of them rounds its result by printing it with a fixed number of decimals and parsing
 * it again. FormatValue trims a number to a precision that depends on the unit, LocalizeNumber
 * then swaps separators for the chosen number format, and UnLocalizeNumber undoes that swap on
 * text that is read back. GetNumericValue and GetNumericString pick a conversion from a
 * NumericUnit and run it through the one-line factor methods at the end. Apart from those factor
 * methods, each method catches any exception and returns a fallback such as the input, an empty
 * string, zero or false.
 */
using UnityEngine;
using System;

public static class CRPPUnits
{
    public enum Unit { US, Metric }
    /// <summary>
    /// US keeps "." as the decimal point and "," for grouping, Comma swaps the two, and Comma2 uses
    /// "," as the decimal point and a space for grouping, as LocalizeNumber shows.
    /// </summary>
    public enum NumFormat { US, Comma, Comma2 }
    /// <summary>
    /// Each member pairs a US unit with its metric counterpart, and GetNumericValue and
    /// GetNumericUnitLabel switch on it. notSet gets no conversion and an empty label, and Percent
    /// gets no conversion.
    /// </summary>
    public enum NumericUnit { notSet, Degrees, FeetOrMeters, InchesOrCm, PoundsOrMetricTons, TonsOrMetricTons, PsfOrKPa, PsiOrKPa, PsiOrMPa, Percent, PoundFootOrNewtonMeters }

    public static string LocalizeNumber(NumFormat NumFormat, float sngNumber) {
        try {
            // The number is turned into text first and then goes through the string overload. If
            // anything fails, the plain ToString text is returned without any separator swap.
            return LocalizeNumber(NumFormat, sngNumber.ToString());
        } catch (Exception ex) { return sngNumber.ToString(); }    
    }

    public static string LocalizeNumber(NumFormat NumFormat, string sNumber) {
        try {
            switch (NumFormat) {
                case NumFormat.US: return sNumber;
                // "[c]" holds the commas while the dots are changed, so the two separators trade
                // places without colliding. For example, "1,234.5" becomes "1[c]234.5", then
                // "1[c]234,5", then "1.234,5".
                case NumFormat.Comma: return sNumber.Replace(",", "[c]").Replace(".", ",").Replace("[c]", ".");
                // Same placeholder trick, but the grouping commas become spaces: "1,234.5" becomes
                // "1 234,5".
                case NumFormat.Comma2: return sNumber.Replace(",", "[c]").Replace(".", ",").Replace("[c]", " ");
            }
            return sNumber;
        } catch (Exception ex) { return sNumber; }  
    }

    public static string UnLocalizeNumber(NumFormat NumFormat, string sNumber) {
        try {
            switch (NumFormat) {
                case NumFormat.US: return sNumber;
                // Swapping "," and "." is its own inverse, so Comma uses the same chain as
                // LocalizeNumber.
                case NumFormat.Comma: return sNumber.Replace(",", "[c]").Replace(".", ",").Replace("[c]", ".");
                // Reverses Comma2: "1 234,5" becomes "1 234[c]5", then "1,234[c]5", then
                // "1,234.5".
                case NumFormat.Comma2: return sNumber.Replace(",", "[c]").Replace(" ", ",").Replace("[c]", ".");
            }
            return sNumber;
        } catch (Exception ex) { return sNumber; }    
    }

    public static string FormatValue(Unit Unit, NumFormat NumFormat, double Value, bool HideIfZero = false, int Decimals = -1) {
        try {
            // The number is formatted with "." as the decimal point first, and only then
            // localized. The trimming inside FormatValue therefore sees the invariant form.
            string sReturn = FormatValue(Unit, Value, HideIfZero, Decimals);
            return LocalizeNumber(NumFormat, sReturn);
        } catch (Exception ex) { return Value.ToString(); }
    }

    public static string FormatValue(Unit Unit, double Value, bool HideIfZero = false, int Decimals = -1) {
        try {
            if (Decimals < 0) {
                // When no precision is passed, US values get 2 decimals and metric values get 3.
                if (Unit == Unit.US) Decimals = 2; else Decimals = 3;
            }
            string sReturn;
            string sFormat = "#0.";
            // Builds the custom format "#0." plus one "0" per decimal, so 3 decimals gives
            // "#0.000". The leading "0" guarantees at least one digit before the point.
            for (int i = 0; i < Decimals && Decimals != -1; i++) { 
                sFormat += "0";    
            }
            // This always uses "." as the decimal separator, which is what the trimming below
            // looks for.
            sReturn = Value.ToString(sFormat, System.Globalization.CultureInfo.InvariantCulture);
            if (Decimals > 0) {
                // Trailing zeros and then a bare point are stripped. For example, 12.5 with 2
                // decimals prints "12.50" and becomes "12.5", and 10 prints "10.00" and becomes
                // "10". The loop cannot eat into the integer part because it stops at the ".".
                while (sReturn.Substring(sReturn.Length - 1, 1) == "0") {
                    sReturn = Utils.Left(sReturn, sReturn.Length - 1);
                }
                if (sReturn.Substring(sReturn.Length - 1, 1) == ".") {
                    sReturn = Utils.Left(sReturn, sReturn.Length - 1);
                }
            }
            // Only an exact "0" after trimming is hidden. For example, 0.004 with 2 decimals
            // prints "0.00", trims to "0", and shows as "-".
            if (HideIfZero & sReturn == "0") {
                sReturn = "-";
            }
            
            return sReturn;

        } catch (Exception ex) { return Value.ToString(); }     
    }

    public static float ConvertLength(Unit Unit, float  Value) {
        try {
            // The input is in feet, and Metric returns meters. Formatting with F4 and parsing
            // again rounds to four decimals, so 10 gives 3.048.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F4")); else return Convert.ToSingle((Value * 0.3048).ToString("F4"));
        } catch (Exception ex) { return Value; }
    }

    /// <summary>
    /// The inverse of ConvertLength: for metric it divides meters by 0.3048 to give feet.
    /// </summary>
    public static float ConvertToFeet(Unit Unit, float  Value) {
        try {
            // Meters back to feet with the same four-decimal rounding, so 3.048 gives 10.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F4")); else return Convert.ToSingle((Value / 0.3048).ToString("F4"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertLengthSmall(Unit Unit, float  Value) {
        try {
            // The input is in inches, and Metric returns centimeters rounded to four decimals, so
            // 12 gives 30.48.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F4")); else return Convert.ToSingle((Value * 2.54).ToString("F4"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertToInches(Unit Unit, float Value) {
        try {
            // Centimeters back to inches, so 30.48 gives 12.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F4")); else return Convert.ToSingle((Value / 2.54).ToString("F4"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertWeight(Unit Unit, float  Value) {
        try {
            // The input is in pounds, and Metric returns metric tons rounded to three decimals, so
            // 4409.254 gives 2.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value / 2204.627).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertToLBS(Unit Unit, float Value) {
        try {
            // Metric tons back to pounds, so 2 gives 4409.254.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value * 2204.627).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertTonnage(Unit Unit, float  Value) {
        try {
            // The input is in US tons, and Metric returns metric tons using the same 1.1023 factor
            // as MetricTonsToTons, so 11.023 gives 10.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value / 1.1023).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertToUsTons(Unit Unit, float  Value) {
        try {
            // Metric tons back to US tons, so 10 gives 11.023.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value * 1.1023).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertPressure(Unit Unit, float  Value) {
        try {
            // The input is in psi, and Metric returns kPa rounded to three decimals, so 100 gives
            // 689.48.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value * 6.8948).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertToPSI(Unit Unit, float  Value) {
        try {
            // kPa back to psi, so 689.48 gives 100.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value / 6.8948).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertPressurePSF(Unit Unit, float  Value) {
        try {
            // The input is in psf, and Metric returns kPa, so 1000 gives 47.88.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value * .04788).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertToPSF_zzz(Unit Unit, float  Value) {
        try {
            // kPa back to psf, so 47.88 gives 1000.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F3")); else return Convert.ToSingle((Value / .04788).ToString("F3"));
        } catch (Exception ex) { return Value; }
    }

    public static float ConvertTorque(Unit Unit, float Value) {
        try {
            // Torque is rounded to a whole number in both units. For example, 100 lb·ft becomes
            // 135.582 N·m, which is printed as 136.
            if (Unit == Unit.US) return Convert.ToSingle(Value.ToString("F0")); else return Convert.ToSingle(PoundFootToNewtonMeters(Value).ToString("F0"));
        } catch (Exception ex) { return Value; }
    }

    public static bool AlmostEqual(float A, float B, float Tolerance = .01f) {
        try {
            // The comparison is strict, so a difference equal to the tolerance counts as not
            // equal.
            return Math.Abs(A - B) < Tolerance;
        } catch (Exception ex) { return false; }
    }

    public static float CleanAngle(float A) {
        try {
            // The angle is wrapped into the range [0, 360): 725 steps down to 5, and -30 steps up
            // to 330.
            float A2 = A;
            while (A2 >= 360) A2 -= 360;
            while (A2 < 0) A2 += 360;
            return A2;
        } catch (Exception ex) { return A; }    
    }

    public static string strUnitLength(Unit Unit, bool ShortString = false, bool EncloseInParenthesis = false) {
        try {
            // US short forms attach directly to the number as ' or ". Every other label starts
            // with a space. Metric returns " m" whether or not the short form is asked for.
            if (Unit == Unit.US) {
                if (ShortString) {
                    if (EncloseInParenthesis) return " (')"; else return "'";			
                } else {
                    if (EncloseInParenthesis) return " (ft)"; else return " ft";
                }
            } else {
                if (ShortString) {
                    if (EncloseInParenthesis) return " (m)"; else return " m";			
                } else {
                    if (EncloseInParenthesis) return " (m)"; else return " m";
                }		
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitLengthSmall(Unit Unit, bool ShortString = false, bool EncloseInParenthesis = false) {
        try {
            // US short forms attach directly to the number as ' or ". Every other label starts
            // with a space. Metric returns " cm" whether or not the short form is asked for.
            if (Unit == Unit.US) {
                if (ShortString) {
                    if (EncloseInParenthesis) return " (\")"; else return "\"";			
                } else {
                    if (EncloseInParenthesis) return " (in)"; else return " in";
                }
            } else {
                if (ShortString) {
                    if (EncloseInParenthesis) return " (cm)"; else return " cm";			
                } else {
                    if (EncloseInParenthesis) return " (cm)"; else return " cm";
                }		
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitWeight(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                if (EncloseInParenthesis) return " (lbs)"; else return " lbs";			
            } else {
                if (EncloseInParenthesis) return " (t)"; else return " t";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitTonnage(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                // Both unit systems get the same " t" label.
                if (EncloseInParenthesis) return " (t)"; else return " t";			
            } else {
                if (EncloseInParenthesis) return " (t)"; else return " t";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitPressure(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                if (EncloseInParenthesis) return " (psi)"; else return " psi";			
            } else {
                if (EncloseInParenthesis) return " (kPa)"; else return " kPa";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitPressure2(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                if (EncloseInParenthesis) return " (psf)"; else return " psf";			
            } else {
                if (EncloseInParenthesis) return " (kPa)"; else return " kPa";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitMPa(bool EncloseInParenthesis = false) {
        try {
            if (EncloseInParenthesis) return " (MPa)"; else return " MPa";			
        } catch (Exception ex) { return ""; }     
    }

    public static string strUnitTorque(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                if (EncloseInParenthesis) return " (lb·ft)"; else return " lb·ft";			
            } else {
                if (EncloseInParenthesis) return " (N·m)"; else return " N·m";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string FormatKiloOrMegaPascals(float Val, bool IncludeUnitString = false) {
        try {
            // The input is in kPa. From 100 upward the value is divided by 1000 and shown in MPa.
            // The number of decimals shrinks as the magnitude grows.
            int Decimals = 2; bool Mega = false;
            if (Val >= 100000) { Mega = true; Decimals = 0; }
            else if (Val >= 10000) { Mega = true; Decimals = 1; }
            else if (Val >= 100) { Mega = true; Decimals = 2; }
            else if (Val >= 10) { Decimals = 1; }
            else if (Val >= .1) { Decimals = 2; }
            else { Decimals = 3; }
            if (Mega) Val = Val / 1000;
            // Worked examples: 250 becomes 0.25 MPa with 2 decimals, 25000 becomes 25 MPa with 1
            // decimal and shows as "25", and 0.05 kPa gets 3 decimals, so "0.050" trims to "0.05".
            string sReturn = FormatValue(Unit.Metric, Val, false, Decimals);
            if (IncludeUnitString) {
                sReturn += " ";
                if (Mega) sReturn += " MPa"; else sReturn += " kPa";
            }

            return sReturn;

        } catch (Exception ex) { return ""; }    
    }

    public static string strUnitAngle(Unit Unit, bool EncloseInParenthesis = false) {
        try {
            if (Unit == Unit.US) {
                if (EncloseInParenthesis) return " (°)"; else return "°";			
            } else {
                if (EncloseInParenthesis) return " (°)"; else return "°";			
            }
        } catch (Exception ex) { return ""; }     
    }

    public static string CurrencyFormat(float Val, bool ShowIfZero = true) {
        try {
            string S = "$" + Val.ToString("F2");
            // Whole amounts drop their cents, so 12 shows as "$12" while 12.5 stays "$12.50".
            S = S.Replace(".00", "");
            // With ShowIfZero false, a zero amount leaves only the "$" sign.
            if (!ShowIfZero && S == "$0") S = "$";
            return S;
        } catch (Exception ex) { return ""; }    
    }

    public static string GetNumericUnitLabel(Unit U, NumericUnit UnitType, bool ShortString = false) {
        try {
            // Degrees and Percent return the same symbol in both systems, TonsOrMetricTons always
            // returns " t", and notSet falls through to the empty string.
            switch (UnitType) {
                case NumericUnit.Degrees: return "°";
                case NumericUnit.Percent: return "%";
                case NumericUnit.FeetOrMeters:
                    if (ShortString) { if (U == Unit.US) return "'"; else return " m"; } 
                    else { if (U == Unit.US) return " ft"; else return " m"; }

                case NumericUnit.InchesOrCm:
                    if (ShortString) { if (U == Unit.US) return "\""; else return " cm"; }
                    else { if (U == Unit.US) return " in"; else return " cm"; }

                case NumericUnit.PoundsOrMetricTons: if (U == Unit.US) return " lbs"; else return " t";
                case NumericUnit.TonsOrMetricTons: return " t";
                case NumericUnit.PsfOrKPa: if (U == Unit.US) return " psf"; else return " kPa";
                case NumericUnit.PsiOrKPa: if (U == Unit.US) return " psi"; else return " kPa";
                case NumericUnit.PsiOrMPa: if (U == Unit.US) return " psi"; else return " MPa";
                case NumericUnit.PoundFootOrNewtonMeters: if (U == Unit.US) return " lb·ft"; else return " N·m";
            }
            return "";
        } catch (Exception ex) { return ""; }     
    }

    public static double GetNumericValue(string S) {
        try {
            double val = -1;
            // Text that does not parse gives 0, so a caller cannot tell bad input from a real
            // zero.
            if (double.TryParse(S, out val)) return Convert.ToDouble(S);
            else return 0;
        } catch (Exception ex) { return 0; }    
    }
    public static double GetNumericValue(double Value, NumericUnit UnitType, Unit DesiredUnits, Unit InputUnits) {
        try {
            // The number is turned into text so the string overload can apply its parse and
            // conversion.
            return GetNumericValue(Value.ToString(), UnitType, DesiredUnits, InputUnits);        
        } catch (Exception ex) { return Value; }   
    }

    public static double GetNumericValue(string S, NumericUnit UnitType, Unit DesiredUnits, Unit InputUnits) {
        try {
            double val = -1;
            // Text that does not parse yields 0 before any unit handling.
            if (!double.TryParse(S, out val)) return 0;                    // not a valid number
            double n = Convert.ToDouble(S);
            if (InputUnits == DesiredUnits) return n;                    // units are the same, no conversion needed
            // A US target means the input is metric, so the metric-to-US factor for that unit type
            // is applied. For example, FeetOrMeters turns 3.048 into about 10. The value passes
            // through float on the way, so it keeps only float precision.
            if (DesiredUnits == Unit.US) {
                switch (UnitType) {
                    case NumericUnit.Degrees: return n;
                    case NumericUnit.FeetOrMeters: return MetersToFeet((float)n);
                    case NumericUnit.InchesOrCm: return CmToInches((float)n);
                    case NumericUnit.PoundsOrMetricTons: return MetricTonsToPounds((float)n);
                    case NumericUnit.TonsOrMetricTons: return MetricTonsToTons((float)n);
                    case NumericUnit.PsfOrKPa: return KPaToPsf((float)n);
                    case NumericUnit.PsiOrKPa: return KPaToPsi((float)n);
                    case NumericUnit.PsiOrMPa: return MPaToPsi((float)n);
                    case NumericUnit.PoundFootOrNewtonMeters: return NewtonMetersToPoundFoot((float)n);
                }
                // Percent, notSet and any other type without a case come back unchanged.
                return n;
            } else {
                switch (UnitType) {
                    case NumericUnit.Degrees: return n;
                    case NumericUnit.FeetOrMeters: return FeetToMeters((float)n);
                    case NumericUnit.InchesOrCm: return InchesToCm((float)n);
                    case NumericUnit.PoundsOrMetricTons: return PoundsToMetricTons((float)n);
                    case NumericUnit.TonsOrMetricTons: return TonsToMetricTons((float)n);
                    case NumericUnit.PsfOrKPa: return PsfToKPa((float)n);
                    case NumericUnit.PsiOrKPa: return PsiToKPa((float)n);
                    case NumericUnit.PsiOrMPa: return PsiToMPa((float)n);
                    case NumericUnit.PoundFootOrNewtonMeters: return PoundFootToNewtonMeters((float)n);
                }
                return n;
            }
        } catch (Exception ex) { return 0; }     
    }

    public static string GetNumericString(float Value, NumericUnit UnitType, Unit DesiredUnits, Unit InputUnits, int Decimals = -1, bool HideIfZero = false) {
        try {
            // The value is converted from InputUnits to DesiredUnits first and then formatted.
            // When Decimals is -1, the default precision follows the desired units.
            return FormatValue(DesiredUnits, GetNumericValue(Value.ToString(), UnitType, DesiredUnits, InputUnits), HideIfZero, Decimals);        
        } catch (Exception ex) { return Value.ToString(); }
    }
    /// <summary>
    /// Each pair below shares one factor, with one side multiplying and the other dividing, so
    /// applying both returns roughly the original value.
    /// </summary>
    public static float MetersToFeet(float Val) { return (float)(Val / .3048); }
    public static float FeetToMeters(float Val) { return (float)(Val * .3048); }

    public static float CmToInches(float Val) { return (float)(Val / 2.54); }
    public static float InchesToCm(float Val) { return (float)(Val * 2.54); }
    public static float MetricTonsToPounds(float Val) { return (float)(Val * 2204.627); }
    public static float PoundsToMetricTons(float Val) { return (float)(Val / 2204.627); }

    public static float MetricTonsToTons(float Val) { return (float)(Val * 1.1023); }
    public static float TonsToMetricTons(float Val) { return (float)(Val / 1.1023); }

    /// <summary>
    /// One kPa is about 20.885 psf.
    /// </summary>
    public static float KPaToPsf(float Val) { return (float)(Val / .04788); }
    public static float PsfToKPa(float Val) { return (float)(Val * .04788); }

    public static float KPaToPsi(float Val) { return (float)(Val / 6.8948); }
    public static float PsiToKPa(float Val) { return (float)(Val * 6.8948); }

    /// <summary>
    /// One MPa is about 145.04 psi.
    /// </summary>
    public static float MPaToPsi(float Val) { return (float)(Val / .0068948); }
    public static float PsiToMPa(float Val) { return (float)(Val * .0068948); }

    public static float NewtonMetersToPoundFoot(float Val) { return (float)(Val / 1.35582); }
    public static float PoundFootToNewtonMeters(float Val) { return (float)(Val * 1.35582); }
    }
