// Stand-in for UnityEngine.ParticleSystem (Unity engine): a particle effect component and its module types. The
// files name them only in the save-file type model; the headless host emits nothing.
namespace UnityEngine
{
    /// <summary>
    /// Each nested struct here is empty, unlike Unity's, which carry the effect's settings.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public struct Burst
        {
        }

        public struct CollisionModule
        {
        }

        public struct ColorBySpeedModule
        {
        }

        public struct ColorOverLifetimeModule
        {
        }

        public struct CustomDataModule
        {
        }

        public struct EmissionModule
        {
        }

        public struct ExternalForcesModule
        {
        }

        public struct ForceOverLifetimeModule
        {
        }

        public struct InheritVelocityModule
        {
        }

        public struct LightsModule
        {
        }

        public struct LimitVelocityOverLifetimeModule
        {
        }

        public struct MainModule
        {
        }

        public struct MinMaxCurve
        {
        }

        public struct MinMaxGradient
        {
        }

        public struct NoiseModule
        {
        }

        public struct RotationBySpeedModule
        {
        }

        public struct RotationOverLifetimeModule
        {
        }

        public struct ShapeModule
        {
        }

        public struct SizeBySpeedModule
        {
        }

        public struct SizeOverLifetimeModule
        {
        }

        public struct SubEmittersModule
        {
        }

        public struct TextureSheetAnimationModule
        {
        }

        public struct TrailModule
        {
        }

        public struct TriggerModule
        {
        }

        public struct VelocityOverLifetimeModule
        {
        }
    }
}
