/*
 * Draws a tab control entirely by hand, with a colored strip holding the tab buttons and the
 * selected page's background filling the remaining area. A 180x40 logical button size is kept in
 * two forms: as given for a top or bottom strip, and with width and height swapped for a left or
 * right strip, because the base control reads its item size along the rotated axis. Mouse and
 * focus events record a hover index and a mouse state, then request a repaint. Each paint fills
 * the strip and then asks DrawTab for every page. DrawTab chooses the selected, hover or idle
 * TabButtonState, whose color and font setters also trigger a repaint of the owning control.
 */
using Siticone.Desktop.UI.WinForms.Helpers;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Base options that would stop the owner-drawn layout from working are pinned in the
    /// constructor and hidden behind setters that do nothing.
    /// </summary>
    public class SiticoneTabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Image and text placement inside each button is passed unchanged to
        /// GraphicsHelper.DrawImageAndText.
        /// </summary>
        private HorizontalAlignment _tabButtonImageAlign = HorizontalAlignment.Center;
        private HorizontalAlignment _tabButtonTextAlign = HorizontalAlignment.Center;
        private TextRenderingHint _tabButtonTextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        private bool _tabMenuVisible = true;
        private Color _tabMenuBackColor = Color.FromArgb(33, 42, 57);
        /// <summary>
        /// Paint-time cache of the selected page's background color. DrawTab overwrites it before
        /// each use.
        /// </summary>
        private Color _tabPageBackColor = Color.White;

        /// <summary>
        /// Public and writable from outside. DrawTab reads it to choose between the hover look and
        /// the idle look for the tab under the cursor.
        /// </summary>
        public Siticone.Desktop.UI.WinForms.Enums.MouseState MouseState = Siticone.Desktop.UI.WinForms.Enums.MouseState.OUT;

        /// <summary>
        /// Index of the last tab the cursor passed over. It is never cleared, so it keeps pointing
        /// at that tab after the mouse leaves, and MouseState alone decides whether the hover look
        /// is drawn.
        /// </summary>
        internal int _hoveredTabIndex;
        /// <summary>
        /// Logical button size, width along the button's long side, as set through ItemSize or
        /// TabButtonSize.
        /// </summary>
        private Size _itemSize;
        /// <summary>
        /// The same size with width and height swapped, applied to the base control when the strip
        /// is on the left or right.
        /// </summary>
        private Size _itemSizeRotated;
        private Point _tabButtonImageOffset;
        private Point _tabButtonTextOffset;
        private TabButtonState _tabButtonHoverState;
        private TabButtonState _tabButtonIdleState;
        private TabButtonState _tabButtonSelectedState;
        private bool _isMouseInside;

        [System.ComponentModel.Browsable(false)]
        public new TabAlignment Alignment
        {
            get
            {
                return base.Alignment;
            }
            set
            {
                // The assignment expression yields the new value, so the base alignment is stored
                // first and the matching item size is then chosen for it.
                switch ((base.Alignment = value))
                {
                    case TabAlignment.Top:
                    case TabAlignment.Bottom:
                        base.ItemSize = _itemSize;
                        break;
                    default:
                        base.ItemSize = _itemSizeRotated;
                        break;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public new Size ItemSize
        {
            // Returns the logical, unswapped size, whatever the current alignment.
            get { return _itemSize; }
            set
            {
                _itemSize = value;
                // Example: a value of 180x40 stores 40x180 here. A left or right strip then hands
                // 40x180 to the base control.
                _itemSizeRotated = new Size(value.Height, value.Width);
                // This puts the new size on the base control right away, even when TabMenuVisible
                // is false and the base size is meant to stay 1x1.
                if (Alignment == TabAlignment.Bottom || Alignment == TabAlignment.Top)
                    base.ItemSize = _itemSize;
                else
                    base.ItemSize = _itemSizeRotated;
            }
        }

        /// <summary>
        /// Height of a button as drawn on screen. For a side strip the base size is the swapped
        /// one, so its Width holds the logical height. Example: ItemSize 180x40 on the left gives
        /// base 40x180, and this returns 40.
        /// </summary>
        private int ButtonHeight
        {
            get
            {
                if (this.Alignment == System.Windows.Forms.TabAlignment.Left | this.Alignment == System.Windows.Forms.TabAlignment.Right)
                {
                    return base.ItemSize.Width;
                }
                return base.ItemSize.Height;
            }
        }

        /// <summary>
        /// Width of a button as drawn on screen, and therefore also the thickness of a side strip.
        /// With the same 180x40 example on the left, this returns 180.
        /// </summary>
        private int ButtonWidth
        {
            get
            {
                if (this.Alignment == System.Windows.Forms.TabAlignment.Left | this.Alignment == System.Windows.Forms.TabAlignment.Right)
                {
                    return base.ItemSize.Height;
                }
                return base.ItemSize.Width;
            }
        }

        [System.ComponentModel.Description("The control's image alignment")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(2)]
        public HorizontalAlignment TabButtonImageAlign
        {
            get { return _tabButtonImageAlign; }
            set
            {
                if (_tabButtonImageAlign != value)
                {
                    _tabButtonImageAlign = value;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(typeof(Point), "0, 0")]
        [System.ComponentModel.Description("Setting the position of the control's image")]
        [System.ComponentModel.Browsable(true)]
        public Point TabButtonImageOffset
        {
            get { return _tabButtonImageOffset; }
            set
            {
                // Point is a value type, so Equals compares the coordinates, and a repaint happens
                // only when the offset really changes.
                if (!_tabButtonImageOffset.Equals(value))
                {
                    _tabButtonImageOffset = value; Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(typeof(Point), "0, 0")]
        [System.ComponentModel.Description("The control's text position")]
        [System.ComponentModel.Browsable(true)]
        public Point TabButtonTextOffset
        {
            get { return _tabButtonTextOffset; }
            set
            {
                if (!_tabButtonTextOffset.Equals(value))
                {
                    _tabButtonTextOffset = value;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(HorizontalAlignment.Center)]
        [System.ComponentModel.Description("The control's text alignment")]
        [System.ComponentModel.Browsable(true)]
        public HorizontalAlignment TabButtonTextAlign
        {
            get { return _tabButtonTextAlign; }
            set
            {
                if (_tabButtonTextAlign != value)
                {
                    _tabButtonTextAlign = value;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(TextRenderingHint.ClearTypeGridFit)]
        [System.ComponentModel.Description("This property allows you to change how text is printed onto the control")]
        [System.ComponentModel.Browsable(true)]
        public TextRenderingHint TabButtonTextRenderingHint
        {
            get { return _tabButtonTextRenderingHint; }
            set
            {
                if (_tabButtonTextRenderingHint != value)
                {
                    _tabButtonTextRenderingHint = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// This converts by a plain numeric cast in both directions. Each orientation therefore
        /// maps to the TabAlignment member with the same underlying value, and the alignment rules
        /// for item size apply.
        /// </summary>
        [System.ComponentModel.DefaultValue(TabMenuOrientation.VerticalLeft)]
        public TabMenuOrientation TabMenuOrientation
        {
            get
            {
                return (TabMenuOrientation)this.Alignment;
            }
            set
            {
                this.Alignment = (TabAlignment)value;
            }
        }

        /// <summary>
        /// Another name for ItemSize, so it stores the logical size and updates the swapped copy as
        /// well.
        /// </summary>
        public Size TabButtonSize
        {
            get { return this.ItemSize; }
            set { this.ItemSize = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool TabMenuVisible
        {
            get { return _tabMenuVisible; }
            // The stored flag is set even when it does not change, and a repaint always follows.
            set
            {
                _tabMenuVisible = value;

                // When shown again, the base size is restored from the stored logical or swapped
                // size, so hiding the strip loses nothing.
                if (value)
                {
                    if (this.Alignment == TabAlignment.Bottom || this.Alignment == TabAlignment.Top)
                        base.ItemSize = _itemSize;
                    else
                        base.ItemSize = _itemSizeRotated;
                }
                else
                    base.ItemSize = new System.Drawing.Size(1, 1);
                Invalidate();
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public TabButtonState TabButtonHoverState
        {
            // Built on first read with default colors and font, and bound to this control so that
            // later changes to its properties cause a repaint.
            get
            {
                if (_tabButtonHoverState == null)
                    _tabButtonHoverState = new TabButtonState { OwnerControl = this, InnerColor = Color.FromArgb(40, 52, 70), FillColor = Color.FromArgb(40, 52, 70), ForeColor = Color.White, Font = new System.Drawing.Font("Segoe UI Semibold", 10) };

                return _tabButtonHoverState;
            }
            set
            {
                // Assigning null is allowed. The next read then builds a fresh default state.
                _tabButtonHoverState = value;
                if (_tabButtonHoverState != null)
                    _tabButtonHoverState.OwnerControl = this;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public TabButtonState TabButtonIdleState
        {
            get
            {
                if (_tabButtonIdleState == null)
                    _tabButtonIdleState = new TabButtonState { OwnerControl = this, UseBorder = true, ForeColor = Color.FromArgb(156, 160, 167), FillColor = Color.FromArgb(33, 42, 57), InnerColor = Color.FromArgb(33, 42, 57), Font = new System.Drawing.Font("Segoe UI Semibold", 10) };

                return _tabButtonIdleState;
            }
            set
            {
                // A replacement state is bound to this control and has UseBorder forced on,
                // matching the default idle state.
                _tabButtonIdleState = value;
                if (_tabButtonIdleState != null)
                {
                    _tabButtonIdleState.OwnerControl = this;
                    _tabButtonIdleState.UseBorder = true;
                }
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public TabButtonState TabButtonSelectedState
        {
            get
            {
                // The default selected state is the only default whose InnerColor differs from its
                // FillColor, so the 4-pixel indicator band is visible only on the selected button.
                if (_tabButtonSelectedState == null)
                    _tabButtonSelectedState = new TabButtonState { OwnerControl = this, FillColor = Color.FromArgb(29, 37, 49), InnerColor = Color.FromArgb(76, 132, 255), ForeColor = Color.White, Font = new System.Drawing.Font("Segoe UI Semibold", 10) };

                return _tabButtonSelectedState;
            }
            set
            {
                _tabButtonSelectedState = value;
                if (_tabButtonSelectedState != null)
                    _tabButtonSelectedState.OwnerControl = this;
            }
        }

        /// <summary>
        /// Fill color of the whole button strip. It shows in the areas not covered by buttons.
        /// </summary>
        public System.Drawing.Color TabMenuBackColor
        {
            get { return _tabMenuBackColor; }
            set
            {
                if (_tabMenuBackColor != value)
                {
                    _tabMenuBackColor = value;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(TabSizeMode.Fixed)]
        [System.ComponentModel.Browsable(false)]
        public new System.Windows.Forms.TabSizeMode SizeMode
        {
            // The setter throws away any value, so the Fixed mode set in the constructor stays in
            // place. Every button then has the same size, and ButtonWidth and ButtonHeight rely on
            // that.
            get { return base.SizeMode; }
            set { }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(TabAppearance.Normal)]
        public new TabAppearance Appearance
        {
            // The setter ignores assignments, so the base appearance cannot be changed through
            // this control.
            get { return base.Appearance; }
            set { }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(true)]
        public new bool Multiline
        {
            // Assignments are ignored, and the base multiline setting stays as it was.
            get { return base.Multiline; }
            set { }
        }

        [System.ComponentModel.DefaultValue(TabDrawMode.OwnerDrawFixed)]
        [System.ComponentModel.Browsable(false)]
        public new TabDrawMode DrawMode
        {
            // Ignoring assignments keeps the OwnerDrawFixed mode set in the constructor.
            get { return base.DrawMode; }
            set { }
        }

        public SiticoneTabControl()
        {
            // UserPaint makes OnPaint responsible for the whole surface. Double buffering and
            // painting everything during WM_PAINT keep the frequent Invalidate calls from mouse
            // movement from flickering.
            this.SetStyle(ControlStyles.UserPaint |
            ControlStyles.ResizeRedraw |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer, true);

            base.DrawMode = TabDrawMode.OwnerDrawFixed;
            base.SizeMode = TabSizeMode.Fixed;
            this.Size = new Size(500, 300);
            // Must come before the orientation is set. The Alignment setter applies the swapped
            // size, which exists only once ItemSize has stored it, and without this order a 0x0
            // size would be used.
            this.ItemSize = new Size(180, 40);
            this.TabMenuOrientation = TabMenuOrientation.VerticalLeft;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // In the designer nothing happens here, and the base handler is not called either.
            if (this.DesignMode)
                return;
            this.Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // Losing focus clears the hover state as if the mouse had left, so no tab stays
            // highlighted.
            this._isMouseInside = false;
            this.MouseState = Siticone.Desktop.UI.WinForms.Enums.MouseState.OUT;
            this.Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // A press also counts as being inside. OnMouseUp then goes back to HOVER and not OUT.
            this._isMouseInside = true;
            this.MouseState = Siticone.Desktop.UI.WinForms.Enums.MouseState.DOWN;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            // After the button is released, the hover look comes back only while the pointer is
            // still over the control.
            this.MouseState = this._isMouseInside ? Siticone.Desktop.UI.WinForms.Enums.MouseState.HOVER : Siticone.Desktop.UI.WinForms.Enums.MouseState.OUT;
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            this._isMouseInside = true;
            this.MouseState = Siticone.Desktop.UI.WinForms.Enums.MouseState.HOVER;
            this.Invalidate();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.DesignMode)
            {
                return;
            }
            this._isMouseInside = false; this.MouseState = Siticone.Desktop.UI.WinForms.Enums.MouseState.OUT;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.DesignMode)
                return;
            // With no tabs there is nothing to hit-test, and in that case the base handler is
            // skipped.
            if (this.TabCount == 0) return;
            base.OnMouseMove(e);
            // The cursor is represented as a 1x1 rectangle so that the base control's tab
            // rectangles can be tested with IntersectsWith.
            System.Drawing.Rectangle pointRect = new Rectangle(e.X, e.Y, 1, 1);
            int i = 0;
            // No break, so if tab rectangles overlap the last matching index wins. If no tab is
            // hit, the previous index is kept.
            for (i = 0; i < this.TabCount; i++)
            {
                System.Drawing.Rectangle tabRect = this.GetTabRect(i);
                if (tabRect.IntersectsWith(pointRect))
                    _hoveredTabIndex = i;
            }

            // A repaint is requested on every mouse move, even when the hovered index has not
            // changed.
            this.Invalidate();
        }

        protected override void OnSelected(TabControlEventArgs e)
        {
            this.Invalidate();
            base.OnSelected(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The custom drawing comes first, so Paint event handlers that run from the base call
            // draw on top of it.
            DrawTabControl(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Fills bands of the given thickness along the edges of rect. Zero or negative values skip
        /// a band. The top and bottom bands are shortened by the left and right widths so that
        /// corners are not painted twice. Example: rect (0,0,180,40) with bottom 1 fills
        /// (0,39,180,1).
        /// </summary>
        private void FillSides(Graphics graphics, Brush brush, Rectangle rect, int top, int left, int right, int bottom)
        {
            if (top > 0) graphics.FillRectangle(brush, new Rectangle(rect.X + (left > 0 ? left : 0), rect.Y, rect.Width - ((right > 0 ? right : 0) + (left > 0 ? left : 0)), top));
            if (left > 0) graphics.FillRectangle(brush, new Rectangle(rect.X, rect.Y, left, rect.Height));
            if (right > 0) graphics.FillRectangle(brush, new Rectangle(rect.X + (rect.Width - right), rect.Y, right, rect.Height));
            if (bottom > 0) graphics.FillRectangle(brush, new Rectangle(rect.X + (left > 0 ? left : 0), rect.Y + (rect.Height - bottom), rect.Width - ((right > 0 ? right : 0) + (left > 0 ? left : 0)), bottom));
        }

        /// <summary>
        /// The strip is painted once behind all buttons. Each tab then draws its own button, and
        /// the selected tab also draws the page area.
        /// </summary>
        private void DrawTabControl(Graphics graphics)
        {
            // The switch covers all four alignments. With the strip hidden, this band is still
            // painted, and the selected page's full-size fill covers it afterwards.
            using var menuBrush = new SolidBrush(_tabMenuBackColor);
            switch (Alignment)
            {
                case TabAlignment.Top:
                    {
                        graphics.FillRectangle(menuBrush, new Rectangle(0, 0, this.Width, this.ButtonHeight));
                        break;
                    }
                case TabAlignment.Bottom:
                    {
                        graphics.FillRectangle(menuBrush, new Rectangle(0, this.Height - this.ButtonHeight, this.Width, this.ButtonHeight));
                        break;
                    }
                case TabAlignment.Left:
                    {
                        graphics.FillRectangle(menuBrush, new Rectangle(0, 0, ButtonWidth, Height));
                        break;
                    }
                case TabAlignment.Right:
                    {
                        graphics.FillRectangle(menuBrush, new Rectangle(Width - ButtonWidth, 0, ButtonWidth, Height));
                        break;
                    }
            }
            // Pages are drawn in index order. The selected page fills only the area outside the
            // strip, so the order does not change the result while the strip is shown.
            for (int n = 0; n <= TabPages.Count - 1; n++)
            {
                DrawTab(graphics, n); // Invoke draw tab
            }
        }

        /// <summary>
        /// Layers, bottom to top: the fill color, the 4-pixel indicator band, the 1-pixel
        /// separator, and then the page's text and image. The later layers are drawn over the
        /// bands.
        /// </summary>
        private void DrawTabButton(Graphics graphics, int index, TabButtonState state, Rectangle rect, Image image, Size imageSize)
        {
            using (var fill = new SolidBrush(state.FillColor))
                graphics.FillRectangle(fill, rect);
            DrawIndicator(graphics, state, rect);
            DrawSeparator(graphics, state, rect);

            Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.DrawImageAndText(graphics, this.TabPages[index].Text, state.ForeColor, state.Font, this.TabButtonTextAlign, this.TabButtonTextRenderingHint, this.TabButtonTextOffset, image, imageSize, this.TabButtonImageAlign, this.TabButtonImageOffset, false, new Padding(0), rect);
        }

        /// <summary>
        /// A 1-pixel line in BorderColor. Buttons in a horizontal strip get it on their right edge,
        /// and buttons in a vertical strip on their bottom edge, so it sits between neighbouring
        /// buttons.
        /// </summary>
        private void DrawSeparator(Graphics graphics, TabButtonState state, Rectangle rect)
        {
            using var brush = new SolidBrush(state.BorderColor);
            switch (TabMenuOrientation)
            {
                case TabMenuOrientation.HorizontalTop:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 1, 0);
                        break;
                    }
                case TabMenuOrientation.HorizontalBottom:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 1, 0);
                        break;
                    }
                case TabMenuOrientation.VerticalLeft:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 0, 1);
                        break;
                    }
                case TabMenuOrientation.VerticalRight:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 0, 1);
                        break;
                    }
            }
        }

        /// <summary>
        /// A 4-pixel band in InnerColor. It goes on the bottom edge for HorizontalTop, the top edge
        /// for HorizontalBottom, the left edge for VerticalLeft and the right edge for
        /// VerticalRight.
        /// </summary>
        private void DrawIndicator(Graphics graphics, TabButtonState state, Rectangle rect)
        {
            using var brush = new SolidBrush(state.InnerColor);
            switch (TabMenuOrientation)
            {
                case TabMenuOrientation.HorizontalTop:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 0, 4);
                        break;
                    }
                case TabMenuOrientation.HorizontalBottom:
                    {
                        FillSides(graphics, brush, rect, 4, 0, 0, 0);
                        break;
                    }
                case TabMenuOrientation.VerticalLeft:
                    {
                        FillSides(graphics, brush, rect, 0, 4, 0, 0);
                        break;
                    }
                case TabMenuOrientation.VerticalRight:
                    {
                        FillSides(graphics, brush, rect, 0, 0, 4, 0);
                        break;
                    }
            }
        }

        /// <summary>
        /// Draws one tab. The button uses the selected, hover or idle state, and the selected tab
        /// also paints the page area in its page's background color.
        /// </summary>
        private void DrawTab(Graphics graphics, int index)
        {
            System.Drawing.Rectangle rect = GetTabRect(index);
            System.Drawing.Image image = null;
            Size imageSize = new Size(0, 0);

            // Without an ImageList the image stays null and its size stays 0x0, so only text is
            // drawn.
            if (ImageList != null)
            {
                imageSize = ImageList.ImageSize;

                if (ImageList.Images.Count > 0)
                {
                    // The image is looked up by ImageIndex first. If that lookup throws, ImageKey
                    // is used instead, and an exception from that second lookup is not caught
                    // here.
                    try
                    {
                        image = ImageList.Images[this.TabPages[index].ImageIndex];
                    }
                    catch
                    {
                        image = ImageList.Images[this.TabPages[index].ImageKey];
                    }
                }
            }

            // Only the position along the strip comes from GetTabRect, shifted back 2 pixels. The
            // other axis is pinned to the control edge and the size comes from ButtonWidth and
            // ButtonHeight. Example: Left alignment, a tab rect at Y 42 and ItemSize 180x40 give
            // (0,40,180,40).
            switch (this.Alignment)
            {
                case TabAlignment.Top:
                    {
                        rect = new System.Drawing.Rectangle(rect.X - 2, 0, this.ButtonWidth, this.ButtonHeight);
                        break;
                    }
                case TabAlignment.Bottom:
                    {
                        rect = new System.Drawing.Rectangle(rect.X - 2, this.Height - this.ButtonHeight, this.ButtonWidth, this.ButtonHeight);
                        break;
                    }
                case TabAlignment.Left:
                    {
                        rect = new System.Drawing.Rectangle(0, rect.Y - 2, this.ButtonWidth, this.ButtonHeight);
                        break;
                    }
                case TabAlignment.Right:
                    {
                        rect = new System.Drawing.Rectangle(this.Width - this.ButtonWidth, rect.Y - 2, this.ButtonWidth, this.ButtonHeight);
                        break;
                    }
            }

            if (index == this.SelectedIndex)
            {
                // This check is always true here, because DrawTab is only called for existing
                // pages.
                if (this.TabCount > 0)
                {
                    // A Transparent page background would paint nothing, so white is used instead.
                    if (TabPages[SelectedIndex].BackColor == System.Drawing.Color.Transparent)
                        _tabPageBackColor = System.Drawing.Color.White;
                    else
                        _tabPageBackColor = TabPages[SelectedIndex].BackColor;
                }

                using var pageBrush = new SolidBrush(_tabPageBackColor);

                // With the strip hidden, the page color covers the whole control and no button is
                // drawn for the selected tab.
                if (!this.TabMenuVisible)
                {
                    graphics.FillRectangle(pageBrush, new Rectangle(0, 0, this.Width, this.Height));
                    return;
                }

                // Covers the control minus the strip. Example: a 500x300 control with a left strip
                // 180 wide gets a fill of (180,0,320,300).
                switch (this.Alignment)
                {
                    case TabAlignment.Top:
                        {
                            graphics.FillRectangle(pageBrush, new Rectangle(0, this.ButtonHeight, this.Width, this.Height - this.ButtonHeight));
                            break;
                        }
                    case TabAlignment.Bottom:
                        {
                            graphics.FillRectangle(pageBrush, new Rectangle(0, 0, this.Width, this.Height - this.ButtonHeight));
                            break;
                        }
                    case TabAlignment.Left:
                        {
                            graphics.FillRectangle(pageBrush, new Rectangle(this.ButtonWidth, 0, this.Width - this.ButtonWidth, this.Height));
                            break;
                        }
                    case TabAlignment.Right:
                        {
                            graphics.FillRectangle(pageBrush, new Rectangle(0, 0, this.Width - this.ButtonWidth, this.Height));
                            break;
                        }
                }

                DrawTabButton(graphics, index, TabButtonSelectedState, rect, image, imageSize);
            }
            else if (this.TabMenuVisible)
            {
                // The hover look needs both conditions: this tab is the last one hit by the mouse,
                // and MouseState is HOVER. During a press MouseState is DOWN, so the tab under the
                // cursor falls back to the idle look.
                if (index == this._hoveredTabIndex)
                {
                    if (this.MouseState == Siticone.Desktop.UI.WinForms.Enums.MouseState.HOVER)
                        DrawTabButton(graphics, index, TabButtonHoverState, rect, image, imageSize);
                    else
                        DrawTabButton(graphics, index, TabButtonIdleState, rect, image, imageSize);
                }
                else
                {
                    DrawTabButton(graphics, index, TabButtonIdleState, rect, image, imageSize);
                }
            }
        }

        /// <summary>
        /// Holds the colors and font for one button state. The ExpandableObjectConverter lets a
        /// property grid open its members under the owning property.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class TabButtonState
        {
            internal bool UseBorder;
            /// <summary>
            /// Set by the owning control's state properties. While it is null, changes still update
            /// the values but cause no repaint.
            /// </summary>
            private SiticoneTabControl _ownerControl;

            private System.Drawing.Color _foreColor,
                       _fillColor,
                       _borderColor,
                       _innerColor;

            private System.Drawing.Font _font;

            public override string ToString() { return ""; }

            /// <summary>
            /// Redraws the owning control, if there is one, after a visible property has changed.
            /// </summary>
            private void InvalidateOwner()
            {
                if (_ownerControl != null)
                    _ownerControl.Invalidate();
            }

            internal SiticoneTabControl OwnerControl
            {
                get { return this._ownerControl; }
                set
                {
                    _ownerControl = value;
                }
            }

            public System.Drawing.Color ForeColor
            {
                get { return _foreColor; }
                set { if (_foreColor != value) { _foreColor = value; InvalidateOwner(); } }
            }

            public System.Drawing.Color FillColor
            {
                get { return _fillColor; }
                set { if (_fillColor != value) { _fillColor = value; InvalidateOwner(); } }
            }

            public System.Drawing.Color BorderColor
            {
                get { return _borderColor; }
                set { if (_borderColor != value) { _borderColor = value; InvalidateOwner(); } }
            }

            public System.Drawing.Color InnerColor
            {
                get { return _innerColor; }
                set { if (_innerColor != value) { _innerColor = value; InvalidateOwner(); } }
            }

            public System.Drawing.Font Font
            {
                get { return _font; }
                // Fonts are compared by reference, so assigning a different Font object with the
                // same settings still causes a repaint.
                set { if (_font != value) { _font = value; InvalidateOwner(); } }
            }
        }
    }
}
