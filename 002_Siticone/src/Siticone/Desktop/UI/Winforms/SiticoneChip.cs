/*
 * Draws a filled, optionally rounded chip with text and an optional close glyph; clicking the
 * glyph removes the chip from its parent's Controls collection. Most appearance setters only store
 * a value and call Invalidate, and OnPaint reads them all to draw the chip. Auto-sizing runs from
 * the DefaultAutoSize and Text setters through RegulateAutoSizeSize into SetBoundsCore, which
 * swaps in MeasureAutoSize. With AutoRoundedCorners on, OnResize recomputes BorderRadius from the
 * smaller side, and that setter also pushes the radius to ShadowDecoration. OnMouseMove records
 * the pointer position that OnClick later uses to decide whether a click hit the close glyph.
 */
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Interfaces;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// A clickable label-like control whose painting, sizing and close handling are all done in
    /// this class on top of Control.
    /// </summary>
    [Description("An advanced chip control.")]
    public class SiticoneChip : Control, IControl
    {
        /// <summary>
        /// Point size of the Marlett font used both to measure and to draw the close glyph, so the
        /// hit area and the drawn mark stay the same size.
        /// </summary>
        int closeMarkFontSize = 8;
        /// <summary>
        /// Offscreen surface used by MeasureAutoSize, so measuring text does not depend on the
        /// control's own device context.
        /// </summary>
        Graphics graphics = Graphics.FromImage(new Bitmap(10, 10));
        /// <summary>
        /// Holds the cursor chosen by the user. The control's real cursor switches to Hand over the
        /// close glyph, so this copy is what OnMouseMove restores when the pointer leaves it.
        /// </summary>
        private Cursor _cursor = Cursors.Default;
        public new Cursor Cursor
        {
            get
            {
                return _cursor;
            }
            set
            {
                _cursor = value;
                base.Cursor = value;
            }
        }

        bool _textFormatNoPrefix;
        [Description("Turns off processing of prefix characters. Typically, the ampersand (&amp;) mnemonic-prefix character is interpreted as a directive to underscore the character that follows, and the double-ampersand (&amp;&amp;) mnemonic-prefix characters as a directive to print a single ampersand. By specifying (TextFormatNoPrefix = true), this processing is turned off. For example, an input string of \"A & amp;bc & amp;&amp;d\" with (TextFormatNoPrefix = true) applied would result in output of \"A & amp;bc & amp;&amp;d\"")]
        [DefaultValue(false)]
        public virtual bool TextFormatNoPrefix
        {
            get
            {
                return _textFormatNoPrefix;
            }
            set
            {
                _textFormatNoPrefix = value;
                Invalidate();
            }
        }

        bool _closable = true;
        [Description("If true, the Chip Close button will be displayed.")]
        [Browsable(true)]
        [DefaultValue(true)]
        public virtual bool IsClosable
        {
            get
            {
                return _closable;
            }
            set
            {
                _closable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// ShadowDecoration must exist before AutoRoundedCorners is set, because that setter writes
        /// BorderRadius, which calls ShadowDecoration.RecieveShape. With the 130x40 default size,
        /// turning on auto corners sets BorderRadius to 40/2-1 = 19.
        /// </summary>
        public SiticoneChip()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = GraphicsHelper.DoubleBufferedEnabled;
            _shadowDecoration = new ShadowDecoration(this);
            _customizableEdges = new CustomizableEdges
            {
                ShapeChanged = this
            };
            Size = new Size(130, 40);
            ForeColor = Color.White;
            AutoRoundedCorners = true;
            Font = new Font("Segoe UI", 9.5f);
        }

        /// <summary>
        /// Fires a click when prefix processing is on and the key matches the mnemonic in Text. For
        /// example, "&amp;Tag" answers to T. The click goes through OnClick, which still tests the
        /// last recorded pointer position.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic(char charCode)
        {
            if (!_textFormatNoPrefix && IsMnemonic(charCode, Text))
            {
                PerformClick();
                return true;
            }
            return base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// Calls OnClick directly, so the close hit test in OnClick also applies to programmatic
        /// clicks.
        /// </summary>
        public void PerformClick() => OnClick(EventArgs.Empty);

        /// <summary>
        /// The rectangle is square, using the measured width for both sides, just as
        /// CloseButtonSize does.
        /// </summary>
        private Rectangle CloseButtonBounds()
        {
            var measure = CloseButtonSize();
            var loc = CloseButtonLocation();

            return new Rectangle(loc.X, loc.Y, measure.Width, measure.Width);
        }

        /// <summary>
        /// The glyph sits against the right edge, or the left edge when RightToLeft is on, with a 2
        /// pixel gap inside the padding, and is centred vertically. Example: Width 130, Height 40,
        /// button 18, Padding 0 gives (110, 11).
        /// </summary>
        private Point CloseButtonLocation()
        {
            var measure = CloseButtonSize();

            if (RightToLeft == RightToLeft.No)
            {
                return new Point(Width - (measure.Width + Padding.Right + 2), (Height / 2) - (measure.Width / 2));
            }

            return new Point(Padding.Left + 2, (Height / 2) - (measure.Width / 2));
        }

        /// <summary>
        /// Measures the glyph with a fresh Graphics from the control and pads it by 6. A width of
        /// 12.7 truncates to 12, which makes an 18x18 square. Because the height is taken from the
        /// width, the box is always square.
        /// </summary>
        private Size CloseButtonSize()
        {
            using (Font f = new Font("Marlett", closeMarkFontSize))
            using (Graphics g = CreateGraphics())
            {
                var measure = g.MeasureString("r", f);
                return new Size((int)measure.Width + 6, (int)measure.Width + 6);
            }
        }

        /// <summary>
        /// Draws the glyph centred in a new square bitmap, in ForeColor and one pixel lower. The
        /// caller owns the returned bitmap and must dispose it, as OnPaint does after drawing it.
        /// </summary>
        private Bitmap RenderCloseButton()
        {
            var measure = CloseButtonSize();
            var buttonBitmap = new Bitmap(measure.Width, measure.Width);

            Graphics g = Graphics.FromImage(buttonBitmap);
            g.TextRenderingHint = TextRenderingHint.SystemDefault;
            using (Font f = new Font("Marlett", closeMarkFontSize))
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat()
                {
                    FormatFlags = StringFormatFlags.NoWrap,
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                })
                g.DrawString("r", f, brush, new Rectangle(0, 1, buttonBitmap.Width, buttonBitmap.Width), format);
            g.Dispose();

            return buttonBitmap;
        }

        /// <summary>
        /// Hidden from the property grid. The designer instead sees DefaultAutoSize, which carries
        /// the display name AutoSize and also resizes the control.
        /// </summary>
        [Browsable(false)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [DefaultValue(false)]
        [DisplayName("AutoSize")]
        [Browsable(true)]
        public virtual bool DefaultAutoSize
        {
            get { return base.AutoSize; }
            set
            {
                base.AutoSize = value;
                RegulateAutoSizeSize();
            }
        }

        /// <summary>
        /// Passing the current size with BoundsSpecified.Size makes SetBoundsCore replace it with
        /// the measured size. Nothing happens while AutoSize is off.
        /// </summary>
        void RegulateAutoSizeSize()
        {
            if (AutoSize)
            {
                SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
            }
        }

        /// <summary>
        /// Width is text width plus horizontal padding, 30 and the close button width. Height is
        /// text height plus vertical padding and 12. Text 40x17 with zero padding and an 18 button
        /// gives 88x29. The close width is reserved even when IsClosable is false.
        /// </summary>
        private Size MeasureAutoSize()
        {
            return new Size((int)graphics.MeasureString(Text, Font).Width + Padding.Left +
                                                             Padding.Right + 30 + CloseButtonSize().Width,
                                                             (int)graphics.MeasureString(Text, Font).Height + Padding.Top + Padding.Bottom + 12);
        }

        /// <summary>
        /// The proposed size is ignored, so layout engines always get the measured chip size.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize) => MeasureAutoSize();

        /// <summary>
        /// Only calls that include a size part are overridden while AutoSize is on. Calls that only
        /// move the control keep the width and height passed in.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSize)
            {
                if ((specified & BoundsSpecified.Size) != 0)
                {
                    Size autoSize = MeasureAutoSize();
                    width = autoSize.Width;
                    height = autoSize.Height;
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Removal happens before base.OnClick runs, so Click handlers still fire, but by then the
        /// chip has no parent. Parent must be non-null when the glyph is hit, or the Remove call
        /// throws.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (IsClosable)
            {
                if (IsInCloseButton(_mouseLoc))
                {
                    Parent.Controls.Remove(this);
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// The position is recorded only while IsClosable is true, so OnClick sees the last
        /// position from while it was closable. The cursor is reassigned only when it changes,
        /// which avoids resetting it on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsClosable)
            {
                _mouseLoc = e.Location;
                if (IsInCloseButton(_mouseLoc))
                {
                    if (base.Cursor != Cursors.Hand)
                    {
                        base.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    if (base.Cursor != _cursor)
                    {
                        base.Cursor = _cursor;
                    }
                }
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Only the horizontal coordinate is tested. Left to right, any point past the glyph's left
        /// edge counts, for example X &gt; 110 in the 130-wide chip. Right to left, any point
        /// before its right edge counts.
        /// </summary>
        bool IsInCloseButton(Point p)
        {
            var loc = CloseButtonLocation();

            if (RightToLeft == RightToLeft.No)
            {
                if (p.X > loc.X)
                {
                    return true;
                }
            }
            else
            {
                if (p.X < loc.X + CloseButtonSize().Width)
                {
                    return true;
                }
            }

            return false;
        }

        Point _mouseLoc;

        /// <summary>
        /// True while BorderRadius is derived from the control size instead of set by hand.
        /// </summary>
        private bool _useRoundCorners;

        /// <summary>
        /// The hand-set radius, saved when auto corners are switched on and restored when they are
        /// switched off.
        /// </summary>
        private int _manualRadius;

        [Browsable(true)]
        [Description("If true, the border on the control is rounded off automatically")]
        [DefaultValue(false)]
        public bool AutoRoundedCorners
        {
            get { return _useRoundCorners; }
            set
            {
                // Switching from false to true records the current radius. Switching from true
                // to false restores it and drops the auto radius.
                if (!_useRoundCorners && value)
                    _manualRadius = BorderRadius;
                _useRoundCorners = value;

                if (value == false)
                    BorderRadius = _manualRadius;

                else
                    RegulateBorderRadius();
            }
        }

        /// <summary>
        /// Keeps the automatic radius in step with the new size after the base resize logic has
        /// run.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (_useRoundCorners)
                RegulateBorderRadius();
        }

        /// <summary>
        /// Uses half of the smaller side minus one, so the ends form full semicircles. For 130x40
        /// the radius is 19, and for 30x60 it is 14.
        /// </summary>
        void RegulateBorderRadius()
        {
            if (Width > Height)
            {
                BorderRadius = (Height / 2) - 1;
                return;
            }

            BorderRadius = (Width / 2) - 1;
        }

        /// <summary>
        /// Reads the license manager's usage mode rather than the Site, so it gives a value even
        /// before the control is sited.
        /// </summary>
        public virtual bool IsDesignMode
        {
            get
            {
                return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        private DashStyle _borderStyle = DashStyle.Solid;

        [Browsable(true)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Set in the constructor and read by the BorderRadius setter. Assigning another instance
        /// re-parents it to this control but does not repaint.
        /// </summary>
        ShadowDecoration _shadowDecoration;

        [Description("Shadow property of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get { return _shadowDecoration; }

            set
            {
                if (_shadowDecoration != value)
                {
                    _shadowDecoration = value;
                    if (_shadowDecoration != null)
                        _shadowDecoration.Parent = this;
                }
            }
        }

        Color _fillColor = Color.FromArgb(255, 77, 165);

        [Description("The BackColor that will fill the control.")]
        [DefaultValue(typeof(Color), "255, 77, 165")]
        [Browsable(true)]
        public virtual Color FillColor
        {
            get { return _fillColor; }
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        Color _borderColor = Color.FromArgb(170, 51, 110);

        [Description("The control's border color.")]
        [DefaultValue(typeof(Color), "170, 51, 110")]
        [Browsable(true)]
        public virtual Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        int _borderThickness = 1;

        [Description("The border thickness. The higher the value, the thicker the border.")]
        [DefaultValue(1)]
        [Browsable(true)]
        public virtual int BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                _borderThickness = value;
                Invalidate();
            }
        }


        int _radius = 6;

        [Description("The curve angle of the control on all angles.")]
        [DefaultValue(6)]
        [Browsable(true)]
        public virtual int BorderRadius
        {
            get { return _radius; }
            // Every assignment, including those made by auto corners on resize, is forwarded to
            // the shadow decoration before repainting.
            set
            {
                _radius = value;
                ShadowDecoration.RecieveShape(_radius);
                Invalidate();
            }
        }

        bool _transparentBackground = false;

        [Description("If true, the background will allow a transparent color.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get { return _transparentBackground; }
            set
            {
                _transparentBackground = value;
                Invalidate();
            }
        }

        HorizontalAlignment _textAlign = HorizontalAlignment.Center;

        [DefaultValue(HorizontalAlignment.Center)]
        [Description("The control's text alignment.")]
        [Browsable(true)]
        public virtual HorizontalAlignment TextAlign
        {
            get { return _textAlign; }

            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        TextTransform _transform = TextTransform.None;

        [Description("The control's text-transform property allows you to change the appearance of the text.")]
        [DefaultValue(TextTransform.None)]
        [Browsable(true)]
        public virtual TextTransform TextTransform
        {
            get { return _transform; }

            set
            {
                _transform = value;
                Invalidate();
            }
        }

        Point _textOffset = new Point(0, 0);

        [Description("The control's text position.")]
        [DefaultValue(typeof(Point), "0, 0")]
        [Browsable(true)]
        public virtual Point TextOffset
        {
            get { return _textOffset; }

            set
            {
                _textOffset = value;
                Invalidate();
            }
        }

        TextRenderingHint _textHint = TextRenderingHint.SystemDefault;

        [Description("This property allows you to change how text is printed onto the control.")]
        [DefaultValue(TextRenderingHint.SystemDefault)]
        [Browsable(true)]
        public virtual TextRenderingHint TextRenderingHint
        {
            get { return _textHint; }

            set
            {
                _textHint = value;
                Invalidate();
            }
        }



        public override string Text
        {
            get
            {
                return base.Text;
            }
            // Repaints and re-measures only when the text actually changes, so assigning the same
            // string costs nothing.
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    Invalidate();
                    if (AutoSize)
                        RegulateAutoSizeSize();
                }
            }
        }

        /// <summary>
        /// Receives this control as ShapeChanged in the constructor and in the setter. OnPaint
        /// passes it to the round-rect and border helpers to shape each side.
        /// </summary>
        private CustomizableEdges _customizableEdges;

        [Description("Style the control's border sides.")]
        [TypeConverter(typeof(CustomizableEdgesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public virtual CustomizableEdges CustomizableEdges
        {
            get { return _customizableEdges; }
            set
            {
                if (_customizableEdges != value)
                {
                    _customizableEdges = value;
                    if (_customizableEdges != null)
                        _customizableEdges.ShapeChanged = this;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Does nothing unless UseTransparentBackground is set. Without a parent it sets only the
        /// quality modes. Otherwise it forces BackColor to Transparent and asks
        /// GraphicsHelper.DrawSiblingsBehind to paint what lies behind this control.
        /// </summary>
        private void DrawTransparentBackground(Graphics graph)
        {
            if (!_transparentBackground)
                return;

            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graph.CompositingQuality = CompositingQuality.GammaCorrected;

            if (Parent == null)
                return;

            if (BackColor != Color.Transparent)
                BackColor = Color.Transparent;

            GraphicsHelper.DrawSiblingsBehind(this, graph);
        }

        /// <summary>
        /// The base background is painted first, then any sibling content behind the chip, before
        /// OnPaint draws the fill over it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The order is fill, then border, then text, then the close glyph, so each layer draws
            // over the one before it.
            Rectangle area;
            Graphics graphics = e.Graphics;
            using SolidBrush fillBrush = new SolidBrush(FillColor), borderBrush = new SolidBrush(BorderColor);

            if (BorderRadius > 0)
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                // RoundRect is given twice the radius, presumably a corner diameter, while
                // DrawRoundBorder below gets the plain radius.
                using var path = GraphicsHelper.RoundRect(GraphicsHelper.GetModifiedBoundingRect(ClientRectangle), (BorderRadius * 2), CustomizableEdges);
                graphics.FillPath(fillBrush, path);
                graphics.SmoothingMode = SmoothingMode.HighQuality;

                // With no background image and a zero thickness, the border is drawn with a solid
                // dash. In all other cases BorderStyle is used.
                if (BackgroundImage == null & BorderThickness == 0)
                    GraphicsHelper.DrawRoundBorder(graphics, borderBrush, ClientRectangle, BorderRadius, BorderThickness, DashStyle.Solid, CustomizableEdges);
                else
                    GraphicsHelper.DrawRoundBorder(graphics, borderBrush, ClientRectangle, BorderRadius, BorderThickness, BorderStyle, CustomizableEdges);
            }
            else
            {
                graphics.FillRectangle(fillBrush, ClientRectangle);
                GraphicsHelper.DrawBorder(graphics, borderBrush, ClientRectangle, BorderThickness, BorderStyle);
            }

            string text;

            // The case transform applies only to the drawn string. Text itself is left unchanged,
            // so MeasureAutoSize measures the untransformed text.
            if (TextTransform == TextTransform.UpperCase)
                text = Text.ToUpper();
            else if (TextTransform == TextTransform.LowerCase)
                text = Text.ToLower();
            else
                text = Text;

            // The text box is the full control size, shifted by TextOffset. When the resolved
            // alignment is right, X gets TextOffset.X added a second time. An offset of 5 then
            // moves the text 10 pixels.
            area = new Rectangle(TextOffset.X, TextOffset.Y, Width, Height);
            if (GraphicsHelper.GetStringFormatAlignment(RightToLeft, TextAlign) == HorizontalAlignment.Right)
                area.X += TextOffset.X;
            graphics.TextRenderingHint = TextRenderingHint;
            // Mnemonic prefixes are rendered only when TextFormatNoPrefix is false, matching the
            // rule ProcessMnemonic uses to accept shortcut keys.
            GraphicsHelper.DrawText(this, graphics, text, Font, ForeColor, area, GraphicsHelper.ConvertHorizontalAlignment(GraphicsHelper.GetStringFormatAlignment(RightToLeft, TextAlign)), !_textFormatNoPrefix, Padding, false);

            if (IsClosable)
            {
                // A new bitmap is built on every paint and disposed right after it is drawn at the
                // same spot that the hit test uses.
                var closebtn = RenderCloseButton();
                graphics.DrawImage(closebtn, CloseButtonLocation());
                closebtn.Dispose();
            }

            base.OnPaint(e);
        }
    }
}
