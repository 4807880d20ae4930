/*
 * Keeps the parameter as UIParameters and the raw JSON string beside it; Execute does only the
 * base command's work.
 */
using Nova;
using UI.Tooltip;
using UnityEngine;

public class UICommands : AbstractCommand
{
    private UIParameters Settings;
    private string mJsonParams;
    public UICommands(AbstractParameter aNewSettings, string aJsonParams) : base(aNewSettings)
    {
        Settings = aNewSettings as UIParameters;
        mJsonParams = aJsonParams;
    }

    public override void Execute()
    {
        base.Execute();

    }
}
