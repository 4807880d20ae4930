/*
 * Carries a rigging type integer, set through the constructor or left at 0 by the parameterless
 * one.
 */
using Sirenix.OdinInspector;
public class SetRiggingTypeParameter : AbstractParameter
{
    public int riggingType;
    public SetRiggingTypeParameter()
    {

    }

    public SetRiggingTypeParameter(int riggingType)
    {
        this.riggingType = riggingType;
    }
}
