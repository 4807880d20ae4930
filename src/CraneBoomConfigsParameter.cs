/// <summary>
/// Carries fifty-two string fields, _1 through _52, and no other members. CraneBoomConfigsCommand
/// stores this parameter but reads none of its fields.
/// </summary>
public class CraneBoomConfigsParameter : AbstractParameter
{
    /// <summary>
    /// Each field is independent; one left unset stays null.
    /// </summary>
    public string _1;
    public string _2;
    public string _3;
    public string _4;
    public string _5;
    public string _6;
    public string _7;
    public string _8;
    public string _9;
    public string _10;
    public string _11;
    public string _12;
    public string _13;
    public string _14;
    public string _15;
    public string _16;
    public string _17;
    public string _18;
    public string _19;
    public string _20;
    public string _21;
    public string _22;
    public string _23;
    public string _24;
    public string _25;
    public string _26;
    public string _27;
    public string _28;
    public string _29;
    public string _30;
    public string _31;
    public string _32;
    public string _33;
    public string _34;
    public string _35;
    public string _36;
    public string _37;
    public string _38;
    public string _39;
    public string _40;
    public string _41;
    public string _42;
    public string _43;
    public string _44;
    public string _45;
    public string _46;
    public string _47;
    public string _48;
    public string _49;
    public string _50;
    public string _51;
    public string _52;
}
