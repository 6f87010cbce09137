using System.Drawing;

namespace EvdeRex.ClientApp.Properties
{
    /// <summary>
    /// Icons of the site list buttons. Blank placeholders: the art is not part of the sources.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap FileNewIcon { get { return new Bitmap(32, 32); } }
        internal static Bitmap FileDeleteIcon { get { return new Bitmap(32, 32); } }
    }

    /// <summary>
    /// Customer logo. Blank placeholder: the art is not part of the sources.
    /// </summary>
    internal static class Resources_custom
    {
        internal static Bitmap LOGO { get { return new Bitmap(128, 64); } }
    }
}
