using System.Drawing;

namespace Siticone.Desktop.UI.Properties
{
    /// <summary>
    /// The images that the controls load as resources. No image files ship with the library, so
    /// each one is a blank placeholder: a transparent 32x32 bitmap, made fresh on every read as a
    /// resource read would.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap radio_checked => Blank();

        internal static Bitmap placeholder => Blank();

        internal static Bitmap compare_2_32px => Blank();

        internal static Bitmap unchecked_32px => Blank();

        internal static Bitmap Blank() => new Bitmap(32, 32);
    }
}
