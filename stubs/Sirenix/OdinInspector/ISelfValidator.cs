// Stand-in for Sirenix.OdinInspector.ISelfValidator (Odin Inspector asset): an object that checks its own inspector-set values.
namespace Sirenix.OdinInspector
{
    public interface ISelfValidator
    {
        void Validate(SelfValidationResult result);
    }
}
