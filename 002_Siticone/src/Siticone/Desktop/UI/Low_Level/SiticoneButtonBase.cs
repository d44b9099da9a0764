/*
 * Mouse events feed SetState, which stores where the pointer is, starts the fade only when the
 * pointer crosses between outside and inside, and requests a repaint. The hover AnimationManager
 * repaints on every tick. OnPaint combines the stored state with the animation's progress to pick
 * one fill for the whole client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.Material.Animation;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Desktop.UI.Low_Level
{
    /// <summary>
    /// The base of the control box: it follows the mouse in <see cref="State"/> and paints its
    /// background in <see cref="FillColor"/>; while hovered or pressed in <see cref="HoverFillColor"/>
    /// (a shade of FillColor when that is unset), darkened while pressed, and in
    /// <see cref="DisabledFillColor"/> when disabled. When <see cref="Animated"/>, the hover colour
    /// fades in and out.
    /// </summary>
    [ToolboxItem(false)]
    public class SiticoneButtonBase : Control
    {
        private Color fillColor = ThemeColors.Primary;
        private Color hoverFillColor;
        private Color disabledFillColor = UiColors.GrayLight;
        private bool animated = true;
        private MouseState state = MouseState.OUT;
        /// <summary>
        /// Singular, so a fade reverses from wherever it is. With Increment 0.07 a full fade takes
        /// 15 ticks: 14 steps reach 0.98 and the 15th clamps to 1.
        /// </summary>
        private readonly AnimationManager hoverAnimation;

        public SiticoneButtonBase()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw
            // everything into a buffer without a separate background erase. ResizeRedraw repaints
            // on every resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            hoverAnimation = new AnimationManager(true) { Increment = 0.07 };
            // Each tick repaints so that OnPaint reads the new progress.
            hoverAnimation.OnAnimationProgress += sender => Invalidate();
            Size = new Size(45, 29);
        }

        /// <summary>
        /// Where the mouse is: over the control, pressing it, or outside.
        /// </summary>
        protected MouseState State => state;

        [Browsable(true), DefaultValue(true), Description("If true, the control will be animated while interacting with the mouse.")]
        public bool Animated
        {
            get { return animated; }
            set { animated = value; }
        }

        [Browsable(true), Description("The BackColor that will fill the control.")]
        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue(typeof(Color), ""), Description("The BackColor that will fill the control while the cursor is over it.")]
        public Color HoverFillColor
        {
            get { return hoverFillColor; }
            set { hoverFillColor = value; Invalidate(); }
        }

        [Browsable(true), Description("The BackColor that will fill the control when it is disabled.")]
        public Color DisabledFillColor
        {
            get { return disabledFillColor; }
            set { disabledFillColor = value; Invalidate(); }
        }

        private void SetState(MouseState value)
        {
            // Only a crossing between OUT and HOVER or DOWN starts a fade: OUT to HOVER fades in,
            // HOVER to DOWN starts nothing, and DOWN to OUT fades out.
            if (animated && (value == MouseState.OUT) != (state == MouseState.OUT))
                hoverAnimation.StartNewAnimation(value == MouseState.OUT ? AnimationDirection.Out : AnimationDirection.In);
            state = value;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            SetState(MouseState.HOVER);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetState(MouseState.OUT);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                SetState(MouseState.DOWN);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing outside the control, for example after dragging off it while pressed,
            // returns to OUT; e.Location is in client coordinates, like ClientRectangle.
            SetState(ClientRectangle.Contains(e.Location) ? MouseState.HOVER : MouseState.OUT);
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A disabled control ignores the mouse state and the animation.
            Color fill = disabledFillColor;
            if (Enabled)
            {
                // An empty HoverFillColor, the default, counts as unset: the hover colour is then
                // derived from FillColor by AutoShade with amount 15.
                Color hover = hoverFillColor != Color.Empty ? hoverFillColor : ColorHelper.AutoShade(fillColor, Color.Black, Color.White, 15);
                double progress = animated ? hoverAnimation.GetProgress() : state == MouseState.OUT ? 0 : 1;
                // Progress becomes a 0 to 100 blend amount; for example, 0.466 rounds to 47.
                fill = ColorHelper.Blend((int)Math.Round(progress * 100), fillColor, hover);
                // Pressing blends a further 20 of black into the already hover-blended colour, so
                // the pressed look also follows the fade.
                if (state == MouseState.DOWN)
                    fill = ColorHelper.Blend(20, fill, Color.Black);
            }

            using (var brush = new SolidBrush(fill))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            base.OnPaint(e);
        }
    }
}
