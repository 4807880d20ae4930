// Stand-in for TMPro.FontStyles (TextMesh Pro): the style flags of a text (the package's values).
using System;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Underline = 4
    }
}
