// Stand-in for Nova.Length (Nova UI asset): one layout length, either a value in units or a percent of the parent.
namespace Nova
{
    public struct Length
    {
        float raw;
        bool relative;

        public float Value
        {
            get { return relative ? 0f : raw; }
            set { raw = value; relative = false; }
        }

        public float Percent
        {
            get { return relative ? raw : 0f; }
            set { raw = value; relative = true; }
        }

        public static implicit operator Length(float value)
        {
            return new Length { raw = value };
        }
    }
}
