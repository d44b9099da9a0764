/*
 * Draws a soft drop shadow for a control onto the surface of that control's container. The control
 * passes itself to the constructor, which follows the control's visibility. Turning Enabled on
 * finds the container, waiting on a background thread if the control has none yet. It then hooks
 * the container's Paint, Resize and ControlRemoved events and the control's Resize. Each property
 * change clears the cached-shadow flag and invalidates the container, so the next container paint
 * rebuilds the shadow bitmap and draws it around the control's bounds.
 */
namespace Siticone.Desktop.UI.WinForms.Suite;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Interfaces;
using Siticone.Desktop.UI.WinForms.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;

[TypeConverter(typeof(ExpandableObjectConverter))]
[Description("ShadowDecoration")]
public class ShadowDecoration
{
    /// <summary>
    /// Cached shadow image for the current size and settings, rebuilt in OnShadowHostPaint whenever
    /// shadowDrawn is false or it is null.
    /// </summary>
    private Bitmap? bitmap;
    /// <summary>
    /// Cleared by Update so the next host paint regenerates the bitmap instead of reusing it.
    /// </summary>
    private bool shadowDrawn;
    private Control? parent;
    private int animation;
    /// <summary>
    /// The control's container, captured by WaitForParent; the shadow is painted on its surface
    /// behind the control.
    /// </summary>
    private Control? shadowHost;
    private bool enabled;
    private ShadowMode mode;
    private Color shadowColor;
    private int shadowDepth;
    private Padding shadow;
    private int borderRadius;
    /// <summary>
    /// Works as a 0/1 flag so the host and parent events are subscribed only once, however often
    /// UpdateShadowHost(true) runs.
    /// </summary>
    private int shadowHostHandlers;
    private CustomizableEdges shadowCustomizableEdges = new();

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
    public Control? Parent
    {
        get => parent;
        set
        {
            // Moves the VisibleChanged subscription from the old control to the new one, so only
            // the current control drives UpdateShadowHost.
            if (parent != value)
            {
                if (parent != null)
                    parent.VisibleChanged -= OnParentVisibleChanged;

                parent = value;

                if (parent != null)
                    parent.VisibleChanged += OnParentVisibleChanged;
            }
        }
    }

    internal void SetAnimation(int shadowAnimation)
    {
        animation = shadowAnimation;

        // With a positive animation value and the shadow on, the control's BackColor is switched
        // to Transparent; Enabled applies the same rule when it is turned on later.
        if (animation > 0 && Enabled && Parent != null && Parent.BackColor != Color.Transparent)
            Parent.BackColor = Color.Transparent;
    }
    
    internal void OnPaintValue(PaintValueEventArgs e)
    {
        // Fills the preview bounds with the shadow color only while the shadow is enabled,
        // otherwise it leaves them blank.
        if (Enabled)
            using (SolidBrush brush = new(Color)) e.Graphics.FillRectangle(brush, e.Bounds);
    }

    public ShadowDecoration(IControl control)
    {
        shadowDrawn = false;
        borderRadius = 6;
        shadowColor = Color.Black;
        shadowDepth = 30;
        shadow = new(5);
        // The cast throws if the IControl passed in is not a Control.
        Parent = (Control)control;
        Parent.Invalidate();
    }

    [Description("Style the control's border sides.")]
    [TypeConverter(typeof(CustomizableEdgesConverter))]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public virtual CustomizableEdges CustomizableEdges
    {
        get => shadowCustomizableEdges;
        set
        {
            if (shadowCustomizableEdges != value)
            {
                shadowCustomizableEdges = value;
                // Only a different edges object triggers a redraw.
                Update();
            }
        }
    }

    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Description("If true, the shadow decoration will be enabled"), DefaultValue(false), NotifyParentProperty(true)]
    public bool Enabled
    {
        get => enabled;
        set
        {
            if (enabled != value)
            {
                enabled = value;

                if (enabled && animation > 0 && Parent != null && Parent.BackColor != Color.Transparent)
                    Parent.BackColor = Color.Transparent;

                // Without a known container yet, a background thread polls for one, so the first
                // enable may only take effect later.
                if (shadowHost != null)
                    UpdateShadowHost(enabled);
                else
                    new Thread(WaitForParent) { IsBackground = true }.Start();
            }

            // Runs even when the value did not change, forcing a rebuild of the shadow.
            Update();
        }
    }

    [DefaultValue(ShadowMode.Custom), Description("The shadow decoration mode"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), NotifyParentProperty(true)]
    public ShadowMode Mode
    {
        get => mode;
        set 
        { 
            mode = value; 
            Update(); 
        }
    }

    [Description("The shadow decoration color"), Browsable(true), NotifyParentProperty(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(typeof(Color), "Black")]
    public Color Color
    {
        get => shadowColor;
        set 
        { 
            shadowColor = value; 
            Update(); 
        }
    }

    [DefaultValue(30), Description( "The shadow decoration depth"), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), NotifyParentProperty(true)]
    public int Depth
    {
        get => shadowDepth;
        set 
        { 
            // Depth becomes the brush alpha, so it is clamped to 0..255; e.g. 300 gives 255 and -5
            // gives 0.
            shadowDepth = value > 255 ? 255 : value < 0 ? 0 : value; 
            Update();
        }
    }

    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), Description("The shadow decoration shadow"), DefaultValue(typeof(Padding), "5, 5, 5, 5")]
    public Padding Shadow
    {
        get => shadow;
        set 
        { 
            shadow = value; 
            Update(); 
        }
    }

    [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(6), Description("The shadow decoration border radius"), Browsable(true), NotifyParentProperty(true)]
    public int BorderRadius
    {
        get => borderRadius;
        set 
        { 
            // Negative radii become 0; painting later raises anything below 2 to 2.
            borderRadius = value < 0 ? 0 : value;
            Update();
        }
    }

    /// <summary>
    /// Another name for <see cref="BorderRadius"/>.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Radius
    {
        get => BorderRadius;
        set => BorderRadius = value;
    }

    // The controls hand their own border radius to the shadow under these names.
    internal void UpdateBorderRadius(int radius) => BorderRadius = radius;
    internal void SetBorderRadius(int radius) => BorderRadius = radius;
    internal void SetControlBorderRadius(int radius) => BorderRadius = radius;
    internal void SetDecoration(int radius) => BorderRadius = radius;
    internal void ApplyShadows(int radius) => BorderRadius = radius;
    internal void AdjustShadingToBorderRadius(int radius) => BorderRadius = radius;
    internal void RecieveShape(int radius) => BorderRadius = radius;

    private void UpdateShadowHost(bool shadowHostVisible)
    {
        // Does nothing in design mode or before a container is known.
        if (ShadowHostIsValid())
        {
            if (!shadowHostVisible)
            {
                // Resetting the flag lets a later enable subscribe again.
                shadowHostHandlers = 0;
                shadowHost!.ControlRemoved -= OnShadowHostControlRemoved;
                shadowHost.Paint -= OnShadowHostPaint;
                shadowHost.Resize -= OnShadowHostResize;
                Parent!.Resize -= OnParentResize;
            }
            else
            {
                if (shadowHostHandlers == 0)
                {
                    shadowHostHandlers = 1;
                    shadowHost!.ControlRemoved += OnShadowHostControlRemoved;
                    shadowHost.Paint += OnShadowHostPaint;
                    shadowHost.Resize += OnShadowHostResize;
                    Parent!.Resize += OnParentResize;
                }
            }
        }
    }

    private void WaitForParent()
    {
        // Polls every 100 ms until the control has been added to a container.
        while (Parent!.Parent == null)
        {
            Thread.Sleep(100);
            Application.DoEvents();
        }

        shadowHost = Parent.Parent;
        UpdateShadowHost(enabled);
        // Update runs on this background thread and invalidates the host from there.
        Update();
    }

    /// <summary>
    /// Design mode blocks all hooking and invalidation, so the shadow is drawn only at run time.
    /// </summary>
    private bool ShadowHostIsValid() => !((IControl)Parent!).IsDesignMode && shadowHost != null;

    private void Update()
    {
        shadowDrawn = false;

        if (ShadowHostIsValid())
            shadowHost!.Invalidate();
    }

    public override string ToString()
    {
        // An empty string keeps the collapsed row for this expandable object free of text.
        return string.Empty;
    }

    /// <summary>
    /// Control bounds grown by the Shadow padding in container coordinates; e.g. a control at
    /// (20,30) sized 100x40 with padding 5 gives (15,25,110,50).
    /// </summary>
    private Rectangle HostRectangle => new(
        Parent!.Location.X - Shadow.Left,
        Parent.Location.Y - Shadow.Top,
        Parent.Width + (Shadow.Left + Shadow.Right),
        Parent.Height + (Shadow.Top + Shadow.Bottom));

    private int GetThinnestPaddingSide()
    {
        // Yields the smallest of the four padding sides, since each side is compared with Left and
        // the running result; e.g. Padding(8,3,6,12) gives 3.
        int smaller, minPadding = Shadow.Left, side = Shadow.Left, result;

        smaller = minPadding < side ? minPadding : side;
        result = smaller;

        smaller = minPadding < (side = Shadow.Top) ? minPadding : side;
        result = (smaller < result) ? smaller : result;

        smaller = minPadding < (side = Shadow.Right) ? minPadding : side;
        result = (smaller < result) ? smaller : result;

        smaller = minPadding < (side = Shadow.Bottom) ? minPadding : side;
        result = (smaller < result) ? smaller : result;

        return result;
    }

    private void OnParentVisibleChanged(object? sender, EventArgs e)
    {
        if (Enabled)
            UpdateShadowHost(Parent!.Visible);

        Update();
    }

    private void OnParentResize(object? sender, EventArgs e)
    {
        // We use this event handler to update the shadow when the control's size changes.
        Update();
    }

    private void OnShadowHostControlRemoved(object? sender, ControlEventArgs e)
    {
        // Only removal of this control unhooks; shadowHost keeps its reference, so enabling again
        // reuses the same container.
        if (e.Control == Parent)
        {
            UpdateShadowHost(false);
            Update();
        }
    }

    private void OnShadowHostResize(object? sender, EventArgs e) => shadowHost!.Invalidate();

    private void OnShadowHostPaint(object? sender, PaintEventArgs e)
    {
        // Any exception while painting is swallowed, so the container paints without a shadow for
        // that pass.
        try
        {
            // A hidden control leaves no shadow and leaves the cached bitmap untouched.
            if (!Parent!.Visible)
                return;

            if (!shadowDrawn || bitmap == null)
            {
                Graphics graphics;
                int bitmapPadding;

                bitmap?.Dispose();
                // Sized to HostRectangle, e.g. 110x50 for the example above.
                bitmap = new Bitmap(HostRectangle.Width, HostRectangle.Height);
                graphics = Graphics.FromImage(bitmap);

                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // The shape is drawn at half size and later scaled up, which softens its edges
                // when stretched.
                Bitmap shape = new(HostRectangle.Width / 2, HostRectangle.Height / 2);
                Graphics shapeGraphics = Graphics.FromImage(shape);
                using SolidBrush brush = new(Color.FromArgb(Depth, Color));

                if (Mode == ShadowMode.Circle)
                {
                    using GraphicsPath graphicsPath = new();
                    // One pixel is taken off width and height so the ellipse's edge stays inside
                    // the bitmap.
                    graphicsPath.AddEllipse(0, 0, (HostRectangle.Width / 2) - 1, (HostRectangle.Height / 2) - 1);

                    shapeGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    shapeGraphics.FillPath(brush, graphicsPath);
                }
                else
                {
                    shapeGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    using GraphicsPath roundRect = Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.RoundRect(Siticone.Desktop.UI.WinForms.Helpers.GraphicsHelper.AdjustRectangle(new RectangleF(0, 0, HostRectangle.Width / 2, HostRectangle.Height / 2)), (BorderRadius < 2) ? 2 : BorderRadius, CustomizableEdges);
                    shapeGraphics.FillPath(brush, roundRect);
                }

                // The number of nested copies is the thinnest padding side capped at 10, so the
                // layers never pass the control's edge.
                bitmapPadding = (GetThinnestPaddingSide() < 10) ? GetThinnestPaddingSide() : 10;
                for (int i = 0; i <= bitmapPadding; i++)
                {
                    // Each pass draws the translucent shape inset by i on every side, so the
                    // overlapping layers grow darker toward the middle; with padding 5 there are
                    // six passes, from (0,0,110,50) down to (5,5,100,40).
                    graphics.DrawImage(shape, new Rectangle(i, i, HostRectangle.Width - (i * 2), HostRectangle.Height - (i * 2)));
                }

                shapeGraphics.Dispose();
                shape.Dispose();
                graphics.Dispose();
                // Marks the bitmap current until the next Update call.
                shadowDrawn = true;
            }

            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // Drawn at HostRectangle's position, so it sits behind the control and extends past it
            // by the Shadow padding.
            e.Graphics.DrawImage(bitmap, HostRectangle.X, HostRectangle.Y);
        }
        catch
        {
        }
    }
}
