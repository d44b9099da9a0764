/*
 * Button variant that switches on tile mode in its constructor and starts at 180 by 180 pixels;
 * Tile merely forwards to the base and is hidden from the property grid.
 */
using System.ComponentModel;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms
{
    public class SiticoneTileButton : SiticoneButton
    {
        public SiticoneTileButton()
        {
            Tile = true;
            Size = new Size(180, 180);
        }

        /// <summary>
        /// Matches the constructor's value, so the designer does not serialize Tile while it stays
        /// true.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(false)]
        [Description("If true, tiles will be applied.")]
        public override bool Tile
        {
            get { return base.Tile; }
            set
            {
                base.Tile = value;
            }
        }
    }
}
