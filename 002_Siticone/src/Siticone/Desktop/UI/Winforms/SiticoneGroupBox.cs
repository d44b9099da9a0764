/*
 * A container control that paints its own framed panel: a fill, an outer border, an extra per-side
 * border band in CustomBorderColor, and the caption text inside a 40-pixel-high strip across the
 * top. Property setters store the value in a field and call Invalidate, so OnPaint redraws from
 * the current field state; BorderRadius also pushes its value into the ShadowDecoration. OnResize
 * recomputes the radius while AutoRoundedCorners is on. OnPaintBackground can draw sibling
 * controls behind this one when UseTransparentBackground is set. OnPaint draws the fill and
 * border, then the custom border, then the text, and only then calls base.OnPaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Deriving from ContainerControl lets the box host child controls and pass focus among them,
    /// while all of its own visuals are painted in OnPaint.
    /// </summary>
    [Description("Represents a Windows control that displays a frame around a group of controls with an optional " +
                "caption.")]
    [ToolboxItem(true)]
    public class SiticoneGroupBox : ContainerControl, IControl
    {
        /// <summary>
        /// Defaults are written straight to the fields, so no setter runs here: no Invalidate, and
        /// no ShadowDecoration.SetDecoration call.
        /// </summary>
        public SiticoneGroupBox()
        {
            // The shadow is created first so that it exists before any later BorderRadius
            // assignment calls SetDecoration on it.
            ShadowDecoration = new ShadowDecoration(this);
            fillcolor = Color.White;
            bordercolor = Color.FromArgb(213, 218, 223);
            borderthick = 1;
            custbordercolor = Color.FromArgb(213, 218, 223);
            customBorderThickness = new Padding(0, 40, 0, 0);
            borderRadius = 0;
            textRenderingHint = TextRenderingHint.ClearTypeGridFit;
            this.textalignment = HorizontalAlignment.Left;
            customizableEdges = new CustomizableEdges();
            // The field is assigned directly, bypassing the CustomizableEdges setter, so the
            // back-reference to this control has to be set by hand.
            customizableEdges._parent = this;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable 
                | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor 
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // This assignment overrides the OptimizedDoubleBuffer style set just above, so double
            // buffering stays on only when the helper reports transparency support.
            DoubleBuffered = Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.SupportsTransparency;
            Size = new Size(300, 200);
            ForeColor = Color.FromArgb(125, 137, 149);
            Font = new Font("Segoe UI", 9F);
        }

        private bool autorounded;

        [DefaultValue(false)]
        [Browsable(true)]
        [Description("If true, the border on the control is rounded off automatically.")]
        public virtual bool AutoRoundedCorners
        {
            get { return autorounded; }
            // The current radius is saved only when turning auto-rounding on from off. Setting
            // true again therefore keeps the manual radius instead of the computed one. Example:
            // with radius 8 on a 300x200 box, setting true saves 8 and sets 200/2-1 = 99; setting
            // false restores 8.
            set
            {
                if (!autorounded)
                    storedradius = BorderRadius;
                autorounded = value;
                if (!value)
                    BorderRadius = storedradius;
                else
                {
                    // The smaller side decides the radius. When width and height are equal, the
                    // width is used.
                    if (this.Width > this.Height)
                        BorderRadius = (this.Height / 2) - 1;
                    else
                        BorderRadius = (this.Width / 2) - 1;
                }
            }
        }

        /// <summary>
        /// Holds the manual radius that was in effect before auto-rounding was switched on; the
        /// AutoRoundedCorners setter restores it when auto-rounding is switched off.
        /// </summary>
        private int storedradius;

        [Browsable(false)]
        public virtual bool IsDesignMode
        {
            get
            {
                // Reads the process-wide LicenseManager context rather than this control's Site,
                // so the result is the same for every instance.
                return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            }
        }

        private ShadowDecoration shadowDecoration;

        [Description("Shadow property of the control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ShadowDecoration ShadowDecoration
        {
            get { return this.shadowDecoration; }
            // Assigning the same instance does nothing. A new non-null instance is re-parented to
            // this control so its decoration follows the box.
            set 
            {
                if (this.shadowDecoration != value)
                {
                    this.shadowDecoration = value;
                    if (value != null)
                    {
                        this.shadowDecoration.Parent = this;
                    }
                }
            }
        }

        private CustomizableEdges customizableEdges;

        [Description("Style the control's border sides.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(SiticoneCustomizableEdgesConverter))]
        public virtual CustomizableEdges CustomizableEdges
        {
            get { return this.customizableEdges; }
            set
            {
                // The box repaints only when a different instance is assigned. A non-null value
                // also gets this control as its parent.
                if (this.customizableEdges != value)
                {
                    this.customizableEdges = value;
                    if (value != null)
                    {
                        this.customizableEdges._parent = this;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Fills only the shape inside the border. With a positive radius, the corners outside the
        /// rounded path show the BackColor painted by OnPaintBackground.
        /// </summary>
        private Color fillcolor;

        [Description("The BackColor that will fill the control.")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "White")]
        public virtual Color FillColor
        {
            get { return this.fillcolor; }
            set
            {
                this.fillcolor = value;
                Invalidate();
            }
        }

        Color bordercolor;

        [Description("The control's border color.")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "213, 218, 223")]
        public virtual Color BorderColor
        {
            get { return bordercolor; }
            set { bordercolor = value;
                Invalidate();
            }
        }

        private int borderthick;

        [Description("The border thickness. The higher the value, the thicker the border.")]
        [DefaultValue(1)]
        [Browsable(true)]
        public virtual int BorderThickness
        {
            get { return borderthick; }
            set
            {
                borderthick = value;
                Invalidate();
            }
        }

        Color custbordercolor;

        [Browsable(true)]
        [Description("Additional border color.")]
        [DefaultValue(typeof(Color), "213, 218, 223")]
        public virtual Color CustomBorderColor
        {
            get { return custbordercolor; }
            set { custbordercolor = value; this.Invalidate(); }
        }

        /// <summary>
        /// Per-side thickness of the extra border band. The default top value of 40 matches the
        /// height of the caption strip used in OnPaint.
        /// </summary>
        Padding customBorderThickness;

        [Browsable(true)]
        [DefaultValue(typeof(Padding), "0, 40, 0, 0")]
        [Description("The thickness of the border. The higher the value, the thicker the border.")]
        public virtual Padding CustomBorderThickness
        {
            get { return customBorderThickness; }
            set { customBorderThickness = value; Invalidate(); }
        }

        private int borderRadius;

        [DefaultValue(0)]
        [Browsable(true)]
        [Description("The curve angle of the control on all angles.")]
        public virtual int BorderRadius
        {
            get { return borderRadius; }
            set
            {
                // Negative values clamp to 0. For example, auto-rounding a 1-pixel-high control
                // computes 1/2-1 = -1, which becomes 0. A radius of 0 selects the rectangular
                // branch in OnPaint.
                borderRadius = value < 0 ? 0 : value;
                ShadowDecoration.SetDecoration(borderRadius);
                Invalidate();
            }
        }

        private TextRenderingHint textRenderingHint;

        [DefaultValue(TextRenderingHint.ClearTypeGridFit)]
        [Description("This property allows you to change how text is printed onto the control.")]
        [Browsable(true)]
        public virtual TextRenderingHint TextRenderingHint
        {
            get { return this.textRenderingHint; }
            set { this.textRenderingHint = value; Invalidate(); }
        }

        private HorizontalAlignment textalignment;

        [Description("The control's text alignment.")]
        [DefaultValue(HorizontalAlignment.Left)]
        [Browsable(true)]
        public virtual HorizontalAlignment TextAlign
        {
            get { return this.textalignment; }
            set { this.textalignment = value; Invalidate(); }
        }

        private DashStyle borderstyle;

        [Description("The css-like style of the border. You can customize the border to meet your design needs.")]
        [Browsable(true)]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle BorderStyle
        {
            get { return borderstyle; }
            set { borderstyle = value; this.Invalidate(); }
        }

        private TextTransform _texttransform;

        [DefaultValue(TextTransform.None)]
        [Browsable(true)]
        [Description("The control's text-transform property allows you to change the appearance of the text.")]
        public virtual TextTransform TextTransform
        {
            get { return this._texttransform; }
            set { this._texttransform = value; Invalidate(); }
        }

        /// <summary>
        /// The caption is drawn by OnPaint rather than by the base control, so changing the text
        /// must trigger a repaint.
        /// </summary>
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        private Point textoffset;

        [DefaultValue(typeof(Point), "0, 0")]
        [Browsable(true)]
        [Description("The control's text position.")]
        public virtual Point TextOffset
        {
            get { return this.textoffset; }
            set { this.textoffset = value; this.Invalidate(); }
        }

        private bool transparentback;

        [Description("If true, the background will allow a transparent color.")]
        [DefaultValue(false)]
        [Browsable(true)]
        public virtual bool UseTransparentBackground
        {
            get
            {
                return transparentback;
            }
            set
            {
                transparentback = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The quality modes are applied even when the method returns early because the control has
        /// no parent. Setting BackColor to Transparent works only because the
        /// SupportsTransparentBackColor style was enabled in the constructor; without it, WinForms
        /// throws an ArgumentException.
        /// </summary>
        private void DrawTransparentBackground(Graphics graph)
        {
            if (this.UseTransparentBackground)
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graph.CompositingQuality = CompositingQuality.GammaCorrected;
                if (this.Parent == null)
                    return;
                if (this.BackColor != System.Drawing.Color.Transparent)
                    this.BackColor = System.Drawing.Color.Transparent;
                GraphicsHelper.DrawSiblingsBehind(this, graph);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call paints BackColor first, so the siblings drawn by
            // DrawTransparentBackground cover it.
            base.OnPaintBackground(e);
            DrawTransparentBackground(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            Invalidate();
            base.OnResize(e);
            // Recomputes the radius from the new size. For example, resizing to 120x60 gives
            // 60/2-1 = 29.
            if (this.autorounded)
            {
                if (this.Width > this.Height)
                    BorderRadius = (this.Height / 2) - 1;
                else
                    BorderRadius = (this.Width / 2) - 1;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            // The caption strip starts at TextOffset, spans the full control width and is 40
            // pixels high. Its X value is adjusted below according to TextAlign.
            var textRect = new Rectangle(textoffset.X, textoffset.Y, this.Width, 40);
                if (borderRadius > 0)
                {
                    graph.SmoothingMode = SmoothingMode.AntiAlias;
                    // RoundRect receives twice the radius along with the per-corner edge settings.
                    var path = GraphicsHelper.RoundRect(GraphicsHelper.GetRectangle(this.ClientRectangle), borderRadius * 2, customizableEdges);
                    graph.FillPath(new SolidBrush(fillcolor), path);
                    // With no BackgroundImage and a zero thickness, the rounded border is drawn
                    // with a forced Solid style. In all other cases it uses BorderStyle.
                    graph.SmoothingMode = SmoothingMode.HighQuality;
                //Draw Borders
                if (this.BackgroundImage == null && borderthick == 0)
                    GraphicsHelper.DrawRoundBorder(graph, new SolidBrush(bordercolor), this.ClientRectangle, borderRadius, borderthick, DashStyle.Solid, customizableEdges);
                else
                    GraphicsHelper.DrawRoundBorder(graph, new SolidBrush(bordercolor), this.ClientRectangle, borderRadius, borderthick, borderstyle, customizableEdges);
                }
                else
                {
                    // The rectangular branch always applies BorderStyle to the border, with no
                    // Solid fallback.
                    graph.FillRectangle(new SolidBrush(fillcolor), this.ClientRectangle);
                //Draw Borders
                GraphicsHelper.DrawBorder(graph, new SolidBrush(bordercolor), this.ClientRectangle, borderthick, borderstyle);
                }

            //Draw CustomBorder
            GraphicsHelper.DrawCustomBorder(graph, custbordercolor, this.ClientRectangle, customBorderThickness, borderRadius, customizableEdges);
            
            //Draw Text
            graph.TextRenderingHint = textRenderingHint;
            // For Right, X is reset to -10 and the offset is added back. With an offset of (5,0),
            // the strip spans -5 to Width-5, so right-aligned text ends 5 pixels inside the edge.
            // Left gives X = 15, and Center keeps X = 5.
            if (textalignment == HorizontalAlignment.Right)
            {
                textRect.X = -10;
                textRect.X += textoffset.X;
            }
            else if (textalignment == HorizontalAlignment.Left)
                textRect.X += 10;
            // NoWrap keeps the caption on one line, and Center line alignment centres it
            // vertically within the 40-pixel strip.
            using (var sf = new StringFormat { FormatFlags = StringFormatFlags.NoWrap, Alignment = GraphicsHelper.GetAlignment(textalignment), LineAlignment = StringAlignment.Center })
            {

                // Any TextTransform value other than None or UpperCase falls to the default case
                // and lowercases the text. ToUpper and ToLower use the current culture.
                switch (_texttransform)
                {
                    case TextTransform.None:
                        graph.DrawString(Text, Font, new SolidBrush(ForeColor), textRect, sf);
                        break;
                    case TextTransform.UpperCase:
                        graph.DrawString(Text.ToUpper(), Font, new SolidBrush(ForeColor), textRect, sf);
                        break;
                    default:
                        graph.DrawString(Text.ToLower(), Font, new SolidBrush(ForeColor), textRect, sf);
                        break;
                }
            }
            // Called last, so handlers of the Paint event draw on top of the box's own painting.
            base.OnPaint(e);
        }
    }
}
