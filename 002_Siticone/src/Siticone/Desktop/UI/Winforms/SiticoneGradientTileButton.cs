/*
 * Gradient button that turns tiling on and starts as a 180 by 180 square; its Tile override only
 * forwards to the base property, hidden from the designer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Siticone.Desktop.UI.WinForms
{
    public class SiticoneGradientTileButton : SiticoneGradientButton
    {
        public SiticoneGradientTileButton()
        {
            // These run after the base constructor, so they replace whatever Tile and Size it set.
            Tile = true;
            Size = new Size(180, 180);
        }

        [
            Description("If true, tiles will be applied."),
            DefaultValue(true),
            Browsable(false)
        ]
        public override bool Tile
        {
            get => base.Tile;
            set => base.Tile = value;
        }
    }
}
