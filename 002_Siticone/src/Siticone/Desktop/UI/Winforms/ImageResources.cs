using System.Drawing;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The image button's default image, a blank placeholder (see <see cref="Properties.Resources"/>).
    /// </summary>
    internal static class ImageResources
    {
        internal static Bitmap ImageButtonDefault => Properties.Resources.Blank();
    }
}
