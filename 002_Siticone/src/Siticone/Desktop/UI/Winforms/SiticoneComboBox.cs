/*
 * Draws a combo box entirely by hand. It is locked to an owner-drawn, non-editable drop-down list,
 * and its state and mouse handlers feed what gets painted. OnPaint renders into an offscreen
 * bitmap through ComboBox_Draw. That method blends the base colors toward HoverState and
 * FocusedState, either by the progress of two AnimationManager instances or by fixed 0 or 100
 * percent blends, and uses DisabledState overrides when the control is disabled. Mouse and focus
 * overrides set xMouseState and start those animations, whose progress callbacks only invalidate.
 * OnDrawItem paints list rows from ItemsAppearance with fallbacks, and WndProc hooks the drop-down
 * window to paint its frame in the last drawn border color.
 */
using Siticone.Desktop.UI.Material.Animation;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Suite;
using Siticone.Desktop.UI.WinForms.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siticone.Desktop.UI.Designer;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Combo box whose look comes only from its own properties. The base DropDownStyle and DrawMode
    /// are pinned in the constructor and by the hidden overrides below.
    /// </summary>
    [Description("Advanced ComboBox Control.")]
    [ToolboxItem(true)]
    [Designer(typeof(ComboBoxDesigner))]
    [ToolboxBitmap(typeof(ComboBox))]
    public class SiticoneComboBox : ComboBox, IControl
    {

        #region Colors

        // Main Colors
        private Color _FillColor = Color.White;
        private Color _BorderColor = Color.FromArgb(217, 221, 226);
        private int _BorderThickness = 1;

        /// <summary>
        /// Readonly, yet it is reassigned once in the constructor from FillColor, which C# allows
        /// only there.
        /// </summary>
        readonly Color DefaultFillColor = Color.White;

        /// <summary>
        /// Border color produced by the most recent ComboBox_Draw, after blending or disabled
        /// overrides. WndProc copies it onto the drop-down list's frame. It stays Empty until the
        /// first paint.
        /// </summary>
        private Color _LastBorderColor = Color.Empty;

        #endregion

        #region Style

        /// <summary>
        /// Kept at zero or above by the BorderRadius setter. Zero selects the square
        /// fill-and-border path in ComboBox_Draw.
        /// </summary>
        private int _BorderRadius = 0;

        /// <summary>
        /// Holds the manually chosen radius while AutoRoundedCorners is on, so that turning the
        /// option off can restore it.
        /// </summary>
        private int _SavedBorderRadius;

        /// <summary>
        /// Minus one means no preselection. It only changes when the StartIndex setter manages to
        /// assign SelectedIndex.
        /// </summary>
        private int _StartIndex = -1;

        private bool _AutoRoundedCorners;

        private HorizontalAlignment _TextAlign;

        private TextRenderingHint _TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

        private TextTransform _TextTransform;

        /// <summary>
        /// Cleared by OnMouseLeave and OnLostFocus and set by OnMouseEnter and OnMouseDown.
        /// </summary>
        private bool _MouseInside;

        /// <summary>
        /// Win32 WM_CTLCOLORLISTBOX. The combo box receives it when its drop-down list is about to
        /// paint.
        /// </summary>
        private const int WM_CTLCOLORLISTBOX = 308;

        /// <summary>
        /// Hook on the drop-down list window currently open. It is null until the list first opens
        /// and again after that window is destroyed.
        /// </summary>
        private SiticoneComboBoxNativeWindow m_nativeWindow;

        [Description("The BackColor that will fill the control.")]
        [DefaultValue(typeof(Color), "White")]
        [Browsable(true)]
        public virtual Color FillColor
        {
            get => _FillColor;
            set
            {
                // The mouse handlers assign FillColor to itself, and they rely on this setter to
                // trigger a repaint.
                _FillColor = value;
                Invalidate();
            }
        }
        
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("If true, the border on the control is rounded off automatically.")]
        public virtual bool AutoRoundedCorners
        {
            get => _AutoRoundedCorners;
            set
            {
                // Turning the option on captures the radius in _SavedBorderRadius; turning it off
                // restores it.
                if (!_AutoRoundedCorners && value)
                {
                    // The radius is captured only on a false-to-true transition, so setting true
                    // twice does not overwrite the saved value with an automatic one.
                    _SavedBorderRadius = BorderRadius;
                }

                _AutoRoundedCorners = value;

                if (!_AutoRoundedCorners)
                {
                    // Going through the BorderRadius setter also reapplies shadows for the
                    // restored radius.
                    BorderRadius = _SavedBorderRadius;
                    return;
                }

                SetAutoRoundedCorners();
            }
        }

        /// <summary>
        /// Recomputes the radius from the current size whenever AutoRoundedCorners is on. OnResize
        /// calls it, so the pill shape follows every resize. When the option is off it does
        /// nothing.
        /// </summary>
        private void SetAutoRoundedCorners()
        {
            if (AutoRoundedCorners)
            {
                // Half the smaller side minus one. For the default 140 by 36 size, that is 36 / 2
                // - 1 = 17.
                BorderRadius = Width <= Height ? Width / 2 - 1 : Height / 2 - 1;
            }
        }

        [Description("Style the control's border sides.")]
        [TypeConverter(typeof(CustomizableEdgesConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        public virtual CustomizableEdges CustomizableEdges
        {
            get => _CustomizableEdges;
            set
            {
                // Reassigning the same instance does nothing. A new instance gets this control as
                // Parent before the repaint.
                if (_CustomizableEdges != value)
                {
                    _CustomizableEdges = value;
                    if (_CustomizableEdges != null)
                    {
                        _CustomizableEdges.Parent = this;
                    }
                    Invalidate();
                }
            }
        }

        private CustomizableEdges _CustomizableEdges;

        /// <summary>
        /// Always reports DropDownList, and the setter ignores its value. The control has no edit
        /// box: ComboBox_Draw paints Text itself.
        /// </summary>
        [Browsable(false)]
        public new ComboBoxStyle DropDownStyle { get => ComboBoxStyle.DropDownList; set => base.DropDownStyle = ComboBoxStyle.DropDownList; }

        /// <summary>
        /// Pinned to OwnerDrawFixed, so every list row goes through OnDrawItem at the fixed
        /// ItemHeight set in the constructor.
        /// </summary>
        [Browsable(false)]
        public new DrawMode DrawMode { get => DrawMode.OwnerDrawFixed; set => base.DrawMode = DrawMode.OwnerDrawFixed; }

        /// <summary>
        /// Passes straight through to the base property and is only hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public new FlatStyle FlatStyle { get => base.FlatStyle; set => base.FlatStyle = value; }



        [DefaultValue(HorizontalAlignment.Left)]
        [Description("The control's text alignment.")]
        [Browsable(true)]
        public virtual HorizontalAlignment TextAlign
        {
            get => _TextAlign;
            set
            {
                _TextAlign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Created lazily with this control as Parent, so the getter never returns null. It has no
        /// setter, and the designer serializes its contents.
        /// </summary>
        [Description("The appearance of the control's items.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ComboBoxItemsAppearance ItemsAppearance
        {
            get
            {
                if (_itemsAppearance == null)
                {
                    _itemsAppearance = new ComboBoxItemsAppearance{Parent = this};
                }

                return _itemsAppearance;
            }
        }

        private ComboBoxItemsAppearance _itemsAppearance;


        /// <summary>
        /// Created once in the constructor and never replaced. Its colors are blended in by the
        /// hover percentage in ComboBox_Draw, and its font is used when the control is hovered but
        /// not focused.
        /// </summary>
        [Description("The properties that will be applied when the cursor is over the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ComboBoxState HoverState => _HoverState;

        private readonly ComboBoxState _HoverState;

        /// <summary>
        /// Read only when Enabled is false. Each non-empty member replaces the matching drawn
        /// value. If all four are unset, OnPaint greys out the whole bitmap instead.
        /// </summary>
        [Description("The properties that will be applied when the cursor is over the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ComboBoxState DisabledState => _DisabledState;

        private readonly ComboBoxState _DisabledState;

        /// <summary>
        /// The constructor gives it a border color. FocusedColor reads and writes that same value.
        /// </summary>
        [Description("The properties that will be applied when the control is focused.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ComboBoxState FocusedState => _FocusedState;

        private readonly ComboBoxState _FocusedState;

        /// <summary>
        /// The constructor creates it before anything can set BorderRadius, whose setter calls
        /// ApplyShadows on it.
        /// </summary>
        [Description("Shadow property of the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get => _ShadowDecoration;
            set
            {
                if (_ShadowDecoration != value)
                {
                    _ShadowDecoration = value;
                    if (_ShadowDecoration != null)
                    {
                        _ShadowDecoration.Parent = this;
                    }
                    Invalidate();
                }
            }
        }

        private ShadowDecoration _ShadowDecoration;

        [DefaultValue(TextRenderingHint.ClearTypeGridFit)]
        [Browsable(true)]
        [Description("This property allows you to change how text is printed onto the control.")]
        public virtual TextRenderingHint TextRenderingHint
        {
            get => _TextRenderingHint;
            set
            {
                _TextRenderingHint = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Has no storage of its own; it is a view of FocusedState.BorderColor.
        /// </summary>
        [DefaultValue(typeof(Color), "136, 191, 255")]
        [Description("The focused color.")]
        [Browsable(false)]
        public virtual Color FocusedColor
        {
            get => FocusedState.BorderColor;
            set => FocusedState.BorderColor = value;
        }
        [Browsable(true)]
        [DefaultValue(TextTransform.None)]
        [Description("The control's text-transform property allows you to change the appearance of the text.")]
        public virtual TextTransform TextTransform
        {
            get => _TextTransform;
            set
            {
                _TextTransform = value;
                Invalidate();
            }
        }


        /// <summary>
        /// Negative values are clamped, so -5 is stored as 0. The loop runs exactly once: it
        /// repaints and reapplies shadows for the new radius.
        /// </summary>
        [DefaultValue(0)]
        [Description("The curve angle of the control on all angles.")]
        [Browsable(true)]
        public virtual int BorderRadius
        {
            get => _BorderRadius;
            set
            {
                _BorderRadius = value < 0 ? 0 : value;

                while (true)
                {

                    this.Invalidate();

                    ShadowDecoration.ApplyShadows(_BorderRadius);

                    break;
                }

            }
        }

        /// <summary>
        /// Selects an item only when the list is non-empty and value is at most Items.Count. With
        /// an empty list the value is dropped and only a repaint happens. Any exception from
        /// SelectedIndex is swallowed.
        /// </summary>
        [DefaultValue(-1)]
        [Browsable(true)]
        [Description("The starting or pre-selected index or position in the items list.")]
        public virtual int StartIndex
        {
            get => _StartIndex;
            set
            {
                try
                {
                    if (Items.Count >= value & Items.Count > 0)
                    {
                        while (true)
                        {
                            // SelectedIndex is assigned before _StartIndex, so if the assignment
                            // throws (for example, value 3 with three items passes the guard but
                            // is out of range), _StartIndex keeps its previous value.
                            base.SelectedIndex = value;
                            _StartIndex = value;
                            break;
                        }
                    }
                }
                catch
                {
                }

                // Runs whether or not the index was applied.
                Invalidate();
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "217, 221, 226")]
        [Description("The control's border color.")]
        public virtual Color BorderColor
        {
            get => _BorderColor;
            set
            {
                _BorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Not clamped here. The underline style raises values below 1 to 1, the square style
        /// passes the value as is, and the rounded style draws no border at 0 or less.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(1)]
        [Description("The border thickness. The higher the value, the thicker the border.")]
        public virtual int BorderThickness
        {
            get => _BorderThickness;
            set
            {
                _BorderThickness = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Used only by the square and rounded border paths. The underline style ignores it.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(DashStyle.Solid)]
        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        public virtual DashStyle BorderStyle
        {
            get => _BorderStyle;
            set
            {
                _BorderStyle = value;
                this.Invalidate();
            }
        }


        /// <summary>
        /// When false, ComboBox_Draw uses all-or-nothing blends. When true, it reads the progress
        /// of the two animation managers instead.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        [Description("If true, the control will be animated while interacting with the mouse.")]
        public virtual bool Animated { get; set; } = false;

        /// <summary>
        /// Moves the control's own text rectangle. X adds to the fixed 6 pixel left inset. It does
        /// not affect list rows or the arrow.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Point), "0, 0")]
        [Description("The control's text position.")]
        public virtual Point TextOffset
        {
            get => _TextOffset;
            set
            {
                _TextOffset = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Default draws a full border. Any other value draws only a bottom underline and uses
        /// FocusedState.BorderColor for the focus line instead of blending it into the border.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(TextBoxStyle.Default)]
        [Description("Gets or Sets the style of the textbox.")]
        public virtual TextBoxStyle Style
        {
            get => _Style;
            set
            {
                _Style = value;
                this.Invalidate();
            }
        }
        #endregion

        #region [ Constructor and Initialize Component ]

        /// <summary>
        /// The order matters. The animation managers and state objects are created before Font,
        /// Size and other properties are set, because those can trigger resize and paint code that
        /// reads them. Layout stays suspended until InitializeComponent resumes it.
        /// </summary>
        public SiticoneComboBox()
        {
            // Must come first, since later handlers start these managers.
            InitializeAnimatedLines();
            this.SuspendLayout();
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            _HoverState = new ComboBoxState { Parent = this };
            _DisabledState = new ComboBoxState { Parent = this };
            _FocusedState = new ComboBoxState
            {
                BorderColor = Color.FromArgb(94, 148, 255),
                Parent = this
            };
            // Must exist before any BorderRadius assignment, whose setter calls ApplyShadows.
            _ShadowDecoration = new ShadowDecoration(this);
            _CustomizableEdges = new CustomizableEdges();
            _CustomizableEdges.Parent = this;

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // Without this style, assigning Color.Transparent to BackColor below throws
            // ArgumentException.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Sets the base properties directly, because the hidden overrides ignore their values.
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DoubleBuffered = GraphicsHelper.UseDoubleBuffer;
            this.BackColor = Color.Transparent;
            this.ForeColor = Color.FromArgb(68, 88, 112);
            this.Font = new Font("Segoe UI", 10f);
            this.Size = new Size(140, 36);
            // Height of each owner-drawn row in the open list.
            ItemHeight = 30;

            DefaultFillColor = FillColor;

            // Wires DropDownClosed and resumes the layout suspended at the start.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DropDownClosed += new System.EventHandler(this.ComboBox_DropDownClosed);
            this.ResumeLayout(false);

        }

        #endregion

        #region [ Prop - BorderStyle, Resize ]

        private DashStyle _BorderStyle = DashStyle.Solid;

        /// <summary>
        /// The base handler runs first, then the automatic radius is recomputed from the new size.
        /// The ResizeRedraw style takes care of the repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetAutoRoundedCorners();
        }

        #endregion

        #region [ Prop - xDesignMode ]

        /// <summary>
        /// Reads the LicenseManager usage mode, unlike the DesignMode property checked elsewhere in
        /// this class.
        /// </summary>
        public virtual bool IsDesignMode { get => LicenseManager.UsageMode == LicenseUsageMode.Designtime; }

        #endregion

        #region [ Prop - xTextOffset ]

        private Point _TextOffset = new Point(0, 0);

        #endregion

        #region [ Prop - Style ]

        private TextBoxStyle _Style = TextBoxStyle.Default;

        /// <summary>
        /// The border manager drives the hover blend, and the underline manager drives the focus
        /// blend and the growing underline. Both step linearly by 0.07, and their progress
        /// callbacks only invalidate, so ComboBox_Draw reads the progress on the next paint.
        /// </summary>
        private void InitializeAnimatedLines()
        {
            _BorderAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07f,
                AnimationType = AnimationType.Linear
            };

            _BorderAnimationManager.OnAnimationProgress += SiticoneComboBox_OnAnimationProgressRectangle;

            _UnderlinedBorderAnimationManager = new AnimationManager(true)
            {
                Increment = 0.07f,
                AnimationType = AnimationType.Linear
            };

            _UnderlinedBorderAnimationManager.OnAnimationProgress += SiticoneComboBox_OnAnimationProgressUnderline;
        }

        private void SiticoneComboBox_OnAnimationProgressUnderline(object sender)
        {
            this.Invalidate();
        }

        private void SiticoneComboBox_OnAnimationProgressRectangle(object sender)
        {
            this.Invalidate();
        }

        private AnimationManager _BorderAnimationManager;

        private AnimationManager _UnderlinedBorderAnimationManager;

        #endregion

        #region [ Prop - xMouseState, xAnimated ]

        /// <summary>
        /// OUT, HOVER or DOWN. ComboBox_Draw treats DOWN like HOVER.
        /// </summary>
        private MouseState xMouseState = MouseState.OUT;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // _MouseInside is true while the pointer is over or pressing the control. OnMouseUp
            // uses it to choose between HOVER and OUT.
            _MouseInside = true;
            while (true)
            {
                this.Invalidate();
                // Self-assignment, made only so that the FillColor setter invalidates again.
                FillColor = FillColor;
                base.OnMouseDown(e);
                // Set after the base handler has run.
                xMouseState = MouseState.DOWN;
                break;
            }
        }

        /// <summary>
        /// After a press, the state returns to HOVER if the pointer is still over the control, or
        /// OUT otherwise. xMouseShift then starts the matching border animation.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.xMouseState = _MouseInside ? MouseState.HOVER : MouseState.OUT;
            base.OnMouseUp(e);
            xMouseShift(this.xMouseState);
            FillColor = FillColor;
            Invalidate();
        }

        /// <summary>
        /// Only HOVER and OUT act, and DOWN is ignored. Outside design mode it repaints, and when
        /// Animated is true it plays the border animation in for HOVER and out for OUT.
        /// </summary>
        void xMouseShift(MouseState state)
        {
            switch (state)
            {
                case MouseState.HOVER:
                    if (this.DesignMode)
                        break;
                    Invalidate();
                    if (Animated)
                    {
                        _BorderAnimationManager.StartNewAnimation(AnimationDirection.In, null);
                    }
                    break;
                case MouseState.OUT:
                    if (this.DesignMode)
                        break;
                    Invalidate();
                    if (Animated)
                    {
                        _BorderAnimationManager.StartNewAnimation(AnimationDirection.Out, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// focused is the current focus state, read after the base focus handler has run. It starts the
        /// underline animation in or out, and does nothing in design mode.
        /// </summary>
        private void SyncFocusAnimations(bool focused)
        {
            if (focused)
            {
                if (DesignMode)
                {
                    return;
                }

                else if (Animated)
                {
                    _UnderlinedBorderAnimationManager.StartNewAnimation(AnimationDirection.In, null);
                }

                // Repaints even when not animated, so the fixed 100 percent focus blend appears at
                // once.
                Invalidate();
            }

            else if (!focused)
            {
                if (DesignMode)
                {
                    return;
                }

                else if (Animated)
                {
                    _UnderlinedBorderAnimationManager.StartNewAnimation(AnimationDirection.Out, null);
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Sets the state before the base handler, so any handler of MouseEnter already sees HOVER.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            _MouseInside = true;
            xMouseState = MouseState.HOVER;
            while (true)
            {
                base.OnMouseEnter(e);
                xMouseShift(this.xMouseState);
                break;
            }
        }

        /// <summary>
        /// Starts the border animation out whatever Animated or design mode is. The hover blend
        /// only reads that progress when Animated is on outside design mode, so otherwise this has
        /// no visible effect.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            _MouseInside = false;
            while (true)
            {
                this.xMouseState = MouseState.OUT;
                _BorderAnimationManager.StartNewAnimation(AnimationDirection.Out, null);
                base.OnMouseLeave(e);
                FillColor = FillColor;
                xMouseShift(this.xMouseState);
                break;
            }
        }

        /// <summary>
        /// Losing focus also clears the hover state, even with the pointer still over the control,
        /// until the next MouseEnter. Focused is read after the base handler, so it reports the new
        /// focus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            _MouseInside = false;
            while (true)
            {
                this.xMouseState = MouseState.OUT;
                base.OnLostFocus(e);
                break;
            }
            SyncFocusAnimations(base.Focused);
        }

        /// <summary>
        /// Focused is read after base handling, so SyncFocusAnimations gets the updated focus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SyncFocusAnimations(base.Focused);
        }

        #endregion

        #region [ Drawing - ComboBox_DrawItem, ComboBox_Draw, ComboBox_DropDownClosed, ApplyTextTransform ]
        /// <summary>
        /// An Empty color in ItemsAppearance counts as unset and falls back to the control's
        /// ForeColor.
        /// </summary>
        private Color GetItemForeColor()
        {
            if (ItemsAppearance.ForeColor != Color.Empty)
            {
                while (true)
                {
                    return ItemsAppearance.ForeColor;
                }
            }
            return ForeColor;
        }
        /// <summary>
        /// Unset falls back to the control's fill color, so rows match the closed control.
        /// </summary>
        private Color GetItemBackColor()
        {
            if (ItemsAppearance.BackColor != Color.Empty)
            {
                while (true)
                {
                    return ItemsAppearance.BackColor;
                }
            }
            return _FillColor;
        }
        /// <summary>
        /// A null font in ItemsAppearance falls back to the control's Font.
        /// </summary>
        private Font GetItemFont()
        {
            if (ItemsAppearance.Font != null)
            {
                while (true)
                {
                    return ItemsAppearance.Font;
                }
            }
            return this.Font;
        }
        /// <summary>
        /// Falls back through GetItemFont, so the chain is SelectedFont, then ItemsAppearance.Font,
        /// then the control's Font.
        /// </summary>
        private Font GetItemSelectedFont()
        {
            if (ItemsAppearance.SelectedFont != null)
            {
                while (true)
                {
                    return ItemsAppearance.SelectedFont;
                }
            }
            return GetItemFont();
        }
        // Item Selected Back Color
        private Color GetItemSelectedBackColor()
        {
            // Without an explicit color, it derives one through
            // GraphicsHelper.ChangeColorBrightness from the row back color, with amount 15.
            if (ItemsAppearance.SelectedBackColor != Color.Empty)
            {
                while (true)
                {
                    return ItemsAppearance.SelectedBackColor;
                }
            }
            return GraphicsHelper.ChangeColorBrightness(GetItemBackColor(), Color.Black, Color.White, 15);
        }
        /// <summary>
        /// Unset falls back through GetItemForeColor to the control's ForeColor.
        /// </summary>
        private Color GetItemSelectedForeColor()
        {
            if (ItemsAppearance.SelectedForeColor != Color.Empty)
            {
                while (true)
                {
                    return ItemsAppearance.SelectedForeColor;
                }
            }
            return GetItemForeColor();
        }
        // Hover State Fill Color
        private Color GetHoverFillColor() { if ((HoverState.FillColor != Color.Empty)) { while (true) { return HoverState.FillColor; } } return _FillColor; }
        // Hover State Fore Color
        private Color GetHoverForeColor() { if ((HoverState.ForeColor != Color.Empty)) { while (true) { return HoverState.ForeColor; } } return this.ForeColor; }
        // Hover State Border Color
        private Color GetHoverBorderColor() { if ((HoverState.BorderColor != Color.Empty)) { while (true) { return HoverState.BorderColor; } } return GraphicsHelper.ChangeColorBrightness(_BorderColor, Color.Black, Color.White, 10); }
        // Hover State Font
        private Font GetHoverFont() { if (HoverState.Font != null) { while (true) { return HoverState.Font; } } return this.Font; }
        // Focused State Font
        private Font GetFocusedFont() { if (FocusedState.Font != null) { while (true) { return FocusedState.Font; } } return this.Font; }
        /// <summary>
        /// Draws a 20 by 20 chevron from (10,10) down to (14,14) and back up to (18,10), plus a
        /// one-pixel stub at the tip. A new bitmap is created on each call, and the caller receives
        /// it.
        /// </summary>
        private Bitmap CreateArrowImage(Color c)
        {
            Bitmap bitmap = new Bitmap(20, 20);
            Graphics graphics = Graphics.FromImage(bitmap);

            graphics.DrawLine(new Pen(c, 2), new Point(18, 10), new Point(14, 14));
            graphics.DrawLine(new Pen(c, 2), new Point(14, 14), new Point(10, 10));
            graphics.DrawLine(new Pen(c), new Point(14, 15), new Point(14, 14));

            return bitmap;
        }

        /// <summary>
        /// TextTransform.None, and any value other than LowerCase or UpperCase, returns the input
        /// unchanged. The two case transforms use the current culture's ToLower and ToUpper.
        /// </summary>
        private string ApplyTextTransform(string str)
        {
            string result = default;
            TextTransform transform = TextTransform;

            while (true)
            {
                result = str;
                break;
            }

            if (transform == TextTransform.LowerCase)
            {
                while (true)
                {
                    result = str.ToLower();
                    break;
                }
            }

            if (transform == TextTransform.UpperCase)
            {
                while (true)
                {
                    result = str.ToUpper();
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Paints one list row: the background over the full bounds, then text in a rectangle that
        /// starts at a fixed x of 10 rather than at e.Bounds.X. If e.Index is -1, Items[-1] throws
        /// after the background fill, and the catch leaves just the filled row.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            try
            {
                while (true)
                {
                    e.Graphics.TextRenderingHint = TextRenderingHint;

                    break;
                }

                // Selected is the row highlighted in the open list. It gets the selected colors
                // and font.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(GetItemSelectedBackColor()), e.Bounds);

                    while (true)
                    {
                        Graphics g = e.Graphics;
                        string text = ApplyTextTransform(GetItemText(Items[e.Index]));
                        Font font = GetItemSelectedFont();
                        SolidBrush brush = new SolidBrush(GetItemSelectedForeColor());
                        int x = 10;
                        var bounds = e.Bounds;
                        int y = bounds.Y;
                        bounds = e.Bounds;
                        // Leaves 40 pixels on the right. A 140 pixel wide row gets 100 pixels of
                        // text width.
                        int width = bounds.Width - 40;
                        bounds = e.Bounds;
                        // EllipsisPath trims long text with an ellipsis, LineLimit draws only
                        // whole lines, and the text is centered vertically and aligned
                        // horizontally by TextAlign, the same format ComboBox_Draw uses for the
                        // control's text.
                        g.DrawString(text, font, brush, new Rectangle(x, y, width, bounds.Height), new StringFormat { Trimming = StringTrimming.EllipsisPath, FormatFlags = StringFormatFlags.LineLimit, LineAlignment = StringAlignment.Center, Alignment = GraphicsHelper.HorizontalAlignmentToStringAlignment(_TextAlign) });
                        break;
                    }
                }
                else
                {
                    // The normal row branch uses the same layout as the selected one, with the
                    // unselected colors and font.
                    e.Graphics.FillRectangle(new SolidBrush(GetItemBackColor()), e.Bounds);

                    while (true)
                    {
                        Graphics g = e.Graphics;
                        string text = ApplyTextTransform(GetItemText(Items[e.Index]));
                        Font font = GetItemFont();
                        SolidBrush brush = new SolidBrush(GetItemForeColor());
                        int x = 10;
                        var bounds = e.Bounds;
                        int y = bounds.Y;
                        bounds = e.Bounds;
                        int width = bounds.Width - 40;
                        bounds = e.Bounds;
                        g.DrawString(text, font, brush, new Rectangle(x, y, width, bounds.Height), new StringFormat { Trimming = StringTrimming.EllipsisPath, FormatFlags = StringFormatFlags.LineLimit, LineAlignment = StringAlignment.Center, Alignment = GraphicsHelper.HorizontalAlignmentToStringAlignment(_TextAlign) });
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// hoverBlend and focusBlend are the hover and focus blends, both as percentages from 0 to 100. Hover is
        /// blended first and focus over it, so a full focus blend wins over hover.
        /// </summary>
        private void ComboBox_Draw(Graphics g)
        {
            // Starting values. Blending, or the disabled overrides, change them before anything is
            // drawn.
            Color bcolor = _BorderColor;
            Color decoration = this.ForeColor;
            Color fillColor = _FillColor;
            Font txfont = this.Font;
            int hoverBlend = 0, focusBlend = 0;
            // A pressed control counts as hovered.
            bool hovered = xMouseState is MouseState.HOVER or MouseState.DOWN;

            if (this.Enabled)
            {
                // With animation on, each progress from 0 to 1 becomes a percentage. A progress of
                // 0.35 gives 35. In design mode both blends stay 0.
                if (Animated)
                {
                    if (!DesignMode)
                    {
                        hoverBlend = (int)(_BorderAnimationManager.GetProgress() * 100d);
                        focusBlend = (int)(_UnderlinedBorderAnimationManager.GetProgress() * 100d);
                    }
                }
                else if (Focused)
                {
                    focusBlend = 100;
                }
                else if (hovered)
                {
                    hoverBlend = 100;
                }

                // Fonts are switched, not blended. The focused font wins over the hover font.
                if (Focused)
                {
                    txfont = GetFocusedFont();
                }
                else if (hovered)
                {
                    txfont = GetHoverFont();
                }

                // Hover is blended first. The focus blend below is then applied on top of the
                // result.
                bcolor = GraphicsHelper.GetColorBetweenColors(bcolor, HoverState.BorderColor, hoverBlend);
                decoration = GraphicsHelper.GetColorBetweenColors(decoration, HoverState.ForeColor, hoverBlend);
                fillColor = GraphicsHelper.GetColorBetweenColors(fillColor, HoverState.FillColor, hoverBlend);

                // In the underline style the border color is not pulled toward the focus color,
                // because the underline branch draws FocusedState.BorderColor itself.
                if (_Style == TextBoxStyle.Default)
                {
                    bcolor = GraphicsHelper.GetColorBetweenColors(bcolor, FocusedState.BorderColor, focusBlend);
                }

                decoration = GraphicsHelper.GetColorBetweenColors(decoration, FocusedState.ForeColor, focusBlend);
                fillColor = GraphicsHelper.GetColorBetweenColors(fillColor, FocusedState.FillColor, focusBlend);
            }
            else
            {
                // Disabled members replace the base values outright, with no blending, and only
                // the ones that are set do so.
                if (DisabledState.FillColor != Color.Empty)
                    fillColor = DisabledState.FillColor;

                if (DisabledState.BorderColor != Color.Empty)
                    bcolor = DisabledState.BorderColor;

                if (DisabledState.ForeColor != Color.Empty)
                    decoration = DisabledState.ForeColor;

                if (DisabledState.Font != null)
                    txfont = DisabledState.Font;
            }

            if (_Style != TextBoxStyle.Default)
            {
                // Never thinner than 1, and one pixel thicker while focused. BorderThickness 0
                // with focus gives 2.
                int thickness = _BorderThickness;
                if (thickness < 1)
                    thickness = 1;
                if (Focused)
                    thickness += 1;

                // The underline style fills the whole client rectangle with no rounding.
                g.FillRectangle(new SolidBrush(fillColor), this.ClientRectangle);

                // The first non-empty value of the focused border color, the hover border color
                // and the base border color.
                Color underlineColor = FocusedState.BorderColor != Color.Empty
                    ? FocusedState.BorderColor
                    : (HoverState.BorderColor == Color.Empty ? _BorderColor : HoverState.BorderColor);

                // While the focus animation runs, a full-width base line of the raw thickness is
                // drawn, then a focus line that grows from the center. For Width 140 and progress
                // 0.5, selectWidth is 70 and the line runs from x 35 to 105.
                if (_UnderlinedBorderAnimationManager.IsAnimating())
                {
                    var selectWidth = (int)(Width * _UnderlinedBorderAnimationManager.GetProgress());
                    var halfSelectWidth = selectWidth / 2;
                    int startPoint = Width / 2;

                    int lineTop = Height - _BorderThickness;
                    g.FillRectangle(new SolidBrush(bcolor), 0, lineTop, Width, _BorderThickness);

                    lineTop = Height - thickness;
                    g.FillRectangle(new SolidBrush(underlineColor), startPoint - halfSelectWidth, lineTop, selectWidth, thickness);
                }
                else
                {
                    // At rest, the full-width underline is the focus color when focused and the
                    // blended border color otherwise.
                    g.FillRectangle(Focused ? new SolidBrush(underlineColor) : new SolidBrush(bcolor), 0, Height - thickness, Width, thickness);
                }
            }
            else if (_BorderRadius <= 0)
            {
                // Square corners: fill the client area, then let GraphicsHelper draw the border
                // with the chosen thickness and dash style.
                g.FillRectangle(new SolidBrush(fillColor), this.ClientRectangle);
                GraphicsHelper.DrawBorder(g, new SolidBrush(bcolor), this.ClientRectangle, _BorderThickness, _BorderStyle);
            }
            else
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // Passes twice _BorderRadius to RoundRect, together with the per-edge settings in
                // CustomizableEdges.
                GraphicsPath path = GraphicsHelper.RoundRect(GraphicsHelper.AdjustRectangle(this.ClientRectangle), _BorderRadius * 2, CustomizableEdges);

                // Fill rounded rectangle with the fill color
                g.FillPath(new SolidBrush(fillColor), path);

                g.SmoothingMode = SmoothingMode.HighQuality;

                // The fill is always drawn. The rounded border only appears for a positive
                // thickness.
                if (_BorderThickness > 0)
                {
                    GraphicsHelper.DrawRoundBorder(g, new SolidBrush(bcolor), this.ClientRectangle, _BorderRadius, _BorderThickness, _BorderStyle, CustomizableEdges);
                }
            }

            g.TextRenderingHint = _TextRenderingHint;

            // Empty text skips the string. The text rectangle starts 6 pixels in and is Width - 40
            // wide, so a 140 pixel control gives 100 pixels and keeps the text clear of the arrow.
            if (this.Text != string.Empty)
            {
                g.DrawString(ApplyTextTransform(this.Text), txfont, new SolidBrush(decoration), new Rectangle(_TextOffset.X + 6, _TextOffset.Y, Width - 40, Height - 1), new StringFormat { Trimming = StringTrimming.EllipsisPath, FormatFlags = StringFormatFlags.LineLimit, LineAlignment = StringAlignment.Center, Alignment = GraphicsHelper.HorizontalAlignmentToStringAlignment(_TextAlign) });
            }

            // Recorded after all blending, so the drop-down frame matches what was just drawn.
            _LastBorderColor = bcolor;

            // The arrow's left edge is 30 pixels from the right, and its top is Round(Height / 2 -
            // 12). For Height 36 that is 6, so the 20 pixel image spans 6 to 26. It uses the text
            // color.
            g.DrawImage(CreateArrowImage(decoration), new Point(Width - 30, (int)Math.Round((Height / 2d) - 12d)));
        }

        /// <summary>
        /// Draws the whole control into an offscreen bitmap, then copies it to the screen. When
        /// disabled and none of the four DisabledState members is set,
        /// ControlPaint.DrawImageDisabled greys the bitmap against white. Otherwise the plain
        /// bitmap is used. Both the bitmap and its Graphics are disposed at the end.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int unsetCount;
            var bmp = new Bitmap(this.Width, this.Height);
            var G = Graphics.FromImage(bmp);

            ComboBox_Draw(G);

            if (this.Enabled)
            {
                e.Graphics.DrawImage(bmp, 0, 0);
            }
            else
            {
                unsetCount = 0;

                if (DisabledState.FillColor == Color.Empty)
                {
                    unsetCount++;
                }

                if (DisabledState.BorderColor == Color.Empty)
                {
                    unsetCount++;
                }

                if (DisabledState.ForeColor == Color.Empty)
                {
                    unsetCount++;
                }

                if (DisabledState.Font == null)
                {
                    unsetCount++;
                }

                // All four unset means no disabled styling was given, so the generic greyed look
                // is used.
                if (unsetCount == 4)
                {
                    ControlPaint.DrawImageDisabled(e.Graphics, bmp, 0, 0, Color.White);
                }
                else
                {
                    e.Graphics.DrawImage(bmp, 0, 0);
                }
            }
            G.Dispose();
            bmp.Dispose();
        }

        /// <summary>
        /// The pointer may leave the control while the list is open, so any hover or pressed look
        /// is reset to OUT when the list closes. _MouseInside is not touched.
        /// </summary>
        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            while (true)
            {
                if (xMouseState is not MouseState.OUT)
                {
                    while (true)
                    {
                        xMouseState = MouseState.OUT;
                        break;
                    }
                    Invalidate();
                }
                break;
            }
        }
        #endregion

        #region Drop-down list border painting

        /// <summary>
        /// WM_CTLCOLORLISTBOX arrives when the drop-down list is about to paint, and its LParam is
        /// the list's window handle. A SiticoneComboBoxNativeWindow hooks that handle once, not on
        /// every repaint, so the list's frame can be repainted. After the default handling it gets
        /// the border color recorded by the last ComboBox_Draw, so the open list's frame matches
        /// the control's border.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_CTLCOLORLISTBOX)
            {
                // A hook is created only when the list handle is new or different from the one
                // already held, so repeated paints of the same list reuse it.
                if (this.m_nativeWindow == null || this.m_nativeWindow.Handle != m.LParam)
                {
                    this.m_nativeWindow = new SiticoneComboBoxNativeWindow(m.LParam);
                    // The handler clears m_nativeWindow once the list window is torn down.
                    this.m_nativeWindow.Destroyed += new SiticoneComboBoxNativeWindow.DestroyedEventHandler(this.m_nativeWindow_Destroyed);
                }
                // Default handling runs first.
                base.WndProc(ref m);

                // The Destroyed handler sets this field to null once the list window is
                // destroyed, so the frame color is applied only while a hooked window is held.
                if (this.m_nativeWindow != null)
                {
                    this.m_nativeWindow.BackColor = _LastBorderColor;
                }
            }
            else
            {
                // All other messages get default handling only.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Raised from WmNcDestroy after the hooked list window has been released.
        /// </summary>
        private void m_nativeWindow_Destroyed(object sender, System.EventArgs e)
        {
            this.m_nativeWindow = null;
        }
        /// <summary>
        /// Subclasses the drop-down list window through AssignHandle. It takes over non-client
        /// painting, to fill the frame with BackColor, and destruction, to release the handle and
        /// notify the owner.
        /// </summary>
        internal class SiticoneComboBoxNativeWindow : System.Windows.Forms.NativeWindow
        {
            /// <summary>
            /// The owning combo box subscribes, so it can drop its reference.
            /// </summary>
            public event DestroyedEventHandler Destroyed;

            private System.Drawing.Color _BackColor;
            /// <summary>
            /// Plain stored color. WmNcPaint reads it the next time the frame is painted.
            /// </summary>
            public System.Drawing.Color BackColor
            {
                get
                {
                    return _BackColor;
                }

                set
                {
                    _BackColor = value;
                }
            }

            public SiticoneComboBoxNativeWindow(System.IntPtr parenthWnd)
            {
                // Initial frame color, used until the owner first assigns _LastBorderColor after
                // the hook is created.
                BackColor = Color.HotPink;
                this.AssignHandle(parenthWnd);
            }

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                switch (m.Msg)
                {
                    // Both intercepted messages return right away, because their handlers call the
                    // base WndProc themselves.
                    case SiticoneComboBoxWndMsg.WM_NCDESTROY:
                        {
                            this.WmNcDestroy(ref m);
                            return;
                        }

                    case SiticoneComboBoxWndMsg.WM_NCPAINT:
                        {
                            this.WmNcPaint(ref m);
                            return;
                        }
                }
                base.WndProc(ref m);
            }

            /// <summary>
            /// ReleaseHandle detaches this hook before the message is passed on. Destroyed is
            /// raised last so the owner drops its reference only after the window is gone.
            /// </summary>
            private void WmNcDestroy(ref System.Windows.Forms.Message m)
            {
                this.ReleaseHandle();
                base.WndProc(ref m);
                if (this.Destroyed != null)
                {
                    this.Destroyed(this, new EventArgs());
                }
            }

            /// <summary>
            /// Default non-client painting runs first. GetRect then returns a window DC with the
            /// client area excluded from its clip, so Clear repaints only the frame around the
            /// list. The DC is released afterwards.
            /// </summary>
            private void WmNcPaint(ref System.Windows.Forms.Message m)
            {
                base.WndProc(ref m);
                System.Drawing.Rectangle rcWindow;
                System.Drawing.Rectangle rcClient;
                IntPtr WindowDC = GetRect(m.HWnd, out rcWindow, out rcClient);
                System.Drawing.Graphics Graphic = System.Drawing.Graphics.FromHdc(WindowDC);
                try
                {
                    Graphic.Clear(BackColor);
                }
                finally
                {
                    if (Graphic != null)
                        Graphic.Dispose();
                }
                ReleaseWindowDC(m.HWnd, WindowDC);
            }

            /// <summary>
            /// Acts only when PRF_NONCLIENT is requested, and returns early for hidden windows when
            /// PRF_CHECKVISIBLE is set. After default printing, it excludes the client area from
            /// the supplied DC in WParam and fills the remaining frame with BackColor. GetRect is
            /// called only for the client rectangle, and its own DC is released at once.
            /// </summary>
            private void WmPrintClient(ref System.Windows.Forms.Message m)
            {
                if (MaskHasFlag(m.LParam, SiticoneComboBoxWndMsg.PRF_NONCLIENT))
                {
                    if (MaskHasFlag(m.LParam, SiticoneComboBoxWndMsg.PRF_CHECKVISIBLE) && !SiticoneComboBoxWndMsg.IsWindowVisible(m.HWnd))
                    {
                        return;
                    }

                    base.WndProc(ref m);

                    IntPtr hdc = m.WParam;
                    System.Drawing.Rectangle rcWindow;
                    System.Drawing.Rectangle rcClient;
                    ReleaseWindowDC(m.HWnd, GetRect(m.HWnd, out rcWindow, out rcClient));
                    SiticoneComboBoxWndMsg.ExcludeClipRect(hdc, rcClient.Left, rcClient.Top, rcClient.Right, rcClient.Bottom);

                    // fill in the ComboBox's Popup area that isn't occupied by the Item's Area.
                    System.Drawing.Graphics Graphic = System.Drawing.Graphics.FromHdc(hdc);
                    try
                    {
                        Graphic.Clear(BackColor);
                    }
                    finally
                    {
                        if (Graphic != null)
                            Graphic.Dispose();
                    }
                }
            }

            /// <summary>
            /// True only when every bit of flag is set. LParam 3 with PRF_NONCLIENT (2) gives 3
            /// &amp; 2 = 2, so true.
            /// </summary>
            private static bool MaskHasFlag(IntPtr Mask, int flag)
            {
                return (Mask.ToInt32() & flag) == flag;
            }

            /// <summary>
            /// Returns the window DC with the client area clipped out, and both rectangles in
            /// window coordinates. With a 1 pixel border and a 100 by 50 client area, the window
            /// rectangle in client coordinates is (-1,-1,101,51). The client rectangle is shifted
            /// to (1,1,101,51), and the window rectangle to (0,0,102,52). The caller must release
            /// the returned DC.
            /// </summary>
            private static IntPtr GetRect(System.IntPtr hWnd, out System.Drawing.Rectangle rcWindow, out System.Drawing.Rectangle rcClient)
            {
                var hdc = SiticoneComboBoxWndMsg.GetWindowDC(hWnd);

                // get client coords translated to window
                SiticoneComboBoxWndMsg.RECT rect;
                SiticoneComboBoxWndMsg.GetClientRect(hWnd, out rect);

                SiticoneComboBoxWndMsg.RECT rectWind;
                SiticoneComboBoxWndMsg.GetWindowRect(hWnd, out rectWind);
                // Converts the screen window rectangle into this window's client coordinates, so
                // its Left and Top become minus the frame offsets.
                SiticoneComboBoxWndMsg.ScreenToClientRect(hWnd, ref rectWind);

                // translate the client coords
                SiticoneComboBoxWndMsg.OffsetRect(ref rect, -rectWind.Left, -rectWind.Top);
                // Clipping out the client area here is what confines the later Clear calls to the
                // frame.
                SiticoneComboBoxWndMsg.ExcludeClipRect(hdc, rect.Left, rect.Top, rect.Right, rect.Bottom);
                rcClient = SiticoneComboBoxWndMsg.ToRectangle(rect);

                // translate the window coords
                SiticoneComboBoxWndMsg.OffsetRect(ref rectWind, -rectWind.Left, -rectWind.Top);
                rcWindow = SiticoneComboBoxWndMsg.ToRectangle(rectWind);

                return hdc;
            }

            /// <summary>
            /// Pairs with the GetWindowDC call in GetRect.
            /// </summary>
            private static void ReleaseWindowDC(IntPtr hWnd, IntPtr hDC)
            {
                SiticoneComboBoxWndMsg.ReleaseDC(hWnd, hDC);
            }

            /// <summary>
            /// Win32 message and print-flag constants and the user32 and gdi32 entry points used by
            /// the list hook.
            /// </summary>
            private static class SiticoneComboBoxWndMsg
            {
                public const int WM_NCDESTROY = 130;
                public const int WM_NCPAINT = 133;
                public const int WM_PRINT = 791;

                public const int PRF_CHECKVISIBLE = 1;
                public const int PRF_NONCLIENT = 2;

                [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
                public static extern System.IntPtr GetWindowDC(System.IntPtr hWnd);

                [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
                public static extern int ReleaseDC(System.IntPtr hWnd, System.IntPtr hDC);

                [DllImport("user32.dll", EntryPoint = "GetClientRect")]
                public static extern bool GetClientRect(System.IntPtr hWnd, out RECT lpRect);

                [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
                public static extern bool GetWindowRect(System.IntPtr hWnd, out RECT lpRect);

                [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
                public static extern bool IsWindowVisible(System.IntPtr hWnd);

                [DllImport("user32.dll", EntryPoint = "ScreenToClient")]
                public static extern bool ScreenToClient(System.IntPtr hWnd, ref POINT lpPoint);

                [DllImport("user32.dll", EntryPoint = "OffsetRect")]
                public static extern bool OffsetRect(ref RECT lprc, int dx, int dy);

                [DllImport("gdi32.dll", EntryPoint = "ExcludeClipRect")]
                public static extern int ExcludeClipRect(System.IntPtr hdc, int left, int top, int right, int bottom);

                /// <summary>
                /// Converts both corners separately. rect is overwritten even if a conversion
                /// fails, and the result is true only when both succeed.
                /// </summary>
                public static bool ScreenToClientRect(System.IntPtr hWnd, ref RECT rect)
                {
                    POINT topLeft = default(POINT);
                    topLeft.X = rect.Left;
                    topLeft.Y = rect.Top;
                    bool resultA = ScreenToClient(hWnd, ref topLeft);

                    POINT bottomRight = default(POINT);
                    bottomRight.X = rect.Right;
                    bottomRight.Y = rect.Bottom;
                    bool resultB = ScreenToClient(hWnd, ref bottomRight);

                    rect.Left = topLeft.X;
                    rect.Top = topLeft.Y;
                    rect.Right = bottomRight.X;
                    rect.Bottom = bottomRight.Y;

                    return resultA & resultB;
                }

                /// <summary>
                /// RECT edges become a position and size. (1,1,101,51) becomes a Rectangle at (1,1)
                /// with size 100 by 50.
                /// </summary>
                public static System.Drawing.Rectangle ToRectangle(RECT rect)
                {
                    return new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
                }

                public struct POINT
                {
                    public int X;
                    public int Y;
                }

                /// <summary>
                /// Field order Left, Top, Right, Bottom matches the Win32 RECT layout that the
                /// imports fill.
                /// </summary>
                public struct RECT
                {
                    public int Left;
                    public int Top;
                    public int Right;
                    public int Bottom;
                }
            }

            /// <summary>
            /// Signature of the Destroyed event raised after the list window's handle has been
            /// released.
            /// </summary>
            public delegate void DestroyedEventHandler(object sender, System.EventArgs e);
        }
        #endregion
    }
}
