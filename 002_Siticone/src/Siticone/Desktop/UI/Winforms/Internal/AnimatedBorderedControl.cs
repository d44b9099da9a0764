using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Material.Animation;

namespace Siticone.Desktop.UI.WinForms.Internal
{
    /// <summary>
    /// A <see cref="BorderedControl"/> whose border takes a dash style and can round itself off, and
    /// whose hover can fade in and out when <see cref="Animated"/>: the base of the text box and the
    /// date-time picker.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class AnimatedBorderedControl : BorderedControl
    {
        private int _SavedBorderRadius;
        private DashStyle _BorderStyle = DashStyle.Solid;
        private bool _AutoRoundedCorners;
        private readonly AnimationManager _HoverAnimation = new AnimationManager(true);

        private protected AnimatedBorderedControl()
        {
            _HoverAnimation.OnAnimationProgress += s => Invalidate();
        }

        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle BorderStyle
        {
            get => _BorderStyle;
            set { _BorderStyle = value; Invalidate(); }
        }

        [Description("If true, the border on the control is rounded off automatically.")]
        [DefaultValue(false)]
        public bool AutoRoundedCorners
        {
            get => _AutoRoundedCorners;
            set
            {
                if (!_AutoRoundedCorners)
                    _SavedBorderRadius = BorderRadius;
                _AutoRoundedCorners = value;
                BorderRadius = value ? Math.Min(Width, Height) / 2 - 1 : _SavedBorderRadius;
            }
        }

        [Description("If true, the control will be animated while interacting with the mouse.")]
        [DefaultValue(false)]
        public bool Animated { get; set; }

        /// <summary>How far the hover has come, 0 to 100: by its fade when Animated, else all or nothing.</summary>
        private protected int HoverProgress => Animated ? (int)(_HoverAnimation.GetProgress() * 100) : Hovered ? 100 : 0;

        /// <summary>Starts <paramref name="animation"/> in or out when Animated, and repaints.</summary>
        private protected void Animate(AnimationManager animation, bool on)
        {
            if (Animated)
                animation.StartNewAnimation(on ? AnimationDirection.In : AnimationDirection.Out);
            Invalidate();
        }

        private protected override void SetHovered(bool hovered)
        {
            base.SetHovered(hovered);
            Animate(_HoverAnimation, hovered);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_AutoRoundedCorners)
                BorderRadius = Math.Min(Width, Height) / 2 - 1;
        }
    }
}
