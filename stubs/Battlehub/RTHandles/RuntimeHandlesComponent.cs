// Stand-in for the runtime-editor asset's handles settings (Battlehub.RTHandles): holds the handles' colours.
namespace Battlehub.RTHandles
{
    public class RuntimeHandlesComponent : IRuntimeHandlesComponent
    {
        private readonly RTHColors m_colors = new RTHColors();
        public RTHColors Colors
        {
            get { return m_colors; }
        }
    }
}
