/*
 * The mSun field initializer looks up Sun_LightObject's Light when each command is constructed;
 * Execute does only the base command's work.
 */
using UnityEngine;

class SetSunPositionCommand : AbstractCommand
{
    private SunPositionParameter mSunParam;
    private Vector3 mRelativePosition;
    private Light mSun = GameObject.Find("Sun_LightObject").GetComponent<Light>();

    public SetSunPositionCommand(AbstractParameter aParam) : base(aParam)
    {
        mSunParam = aParam as SunPositionParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
