/*
 * Extends PictureBox to paint its image or a fill color, optionally flipped, rotated, clipped to
 * rounded corners and laid over whatever is behind it. Property setters store their value and call
 * Invalidate, so the drawing happens in OnPaintBackground and OnPaint. With a positive
 * BorderRadius, OnPaint renders the content into an off-screen bitmap through getImage and fills a
 * rounded path with it; otherwise it draws directly or falls back to PictureBox painting.
 * AutoRoundedCorners ties BorderRadius to the control's size through OnResize. ImageLocation loads
 * an image from a file path or URL and uses ErrorImage when that fails.
 */
#pragma warning disable CS1591
#pragma warning disable CS1573
#pragma warning restore IDE1005
#pragma warning restore IDE1006
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Siticone.Desktop.UI.Shared;
using Siticone.Desktop.UI.Shared.Serialization;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Helpers;
using Siticone.Desktop.UI.WinForms.Suite;
using Siticone.Desktop.UI.WinForms.Interfaces;
using System.Net;
using System.Windows.Forms.VisualStyles;
namespace Siticone.Desktop.UI.WinForms
{
	[ToolboxItem(true)]
    [Designer(typeof(Siticone.Desktop.UI.Designer.PictureBoxDesigner))]
    [Description("A picturebox control.")]
    [ToolboxBitmap(typeof(System.Windows.Forms.PictureBox))]
	public class SiticonePictureBox : System.Windows.Forms.PictureBox, IControl
	{
	    /// <summary>
	    /// Keeps the BorderRadius from before auto rounding was switched on, so switching it off
	    /// can restore it.
	    /// </summary>
	    private int __savedBorderRadius;
        private bool __autoRoundedCorners=false;
        private CustomizableEdges __customizableEdges;
		private float __imageRotate=0;
		private FlipOrientation __imageFlip=FlipOrientation.None;
		private ShadowDecoration __shadowDecoration;
		private int __borderRadius=0;
		private bool __useTransparentBackground;
		private string __imageLocation;
		/// <summary>
		/// These two fields hold the stream of an image load in progress; closeStreamReader
		/// disposes them.
		/// </summary>
		private System.IO.StreamReader __streamReader;
		private System.IO.Stream __stream;
		private Color __fillColor = Color.White;
		public SiticonePictureBox()
		{
	        // UserPaint and AllPaintingInWmPaint route all drawing through the overrides below,
	        // and SupportsTransparentBackColor allows DrawTransparentBackground to set BackColor
	        // to Transparent.
	        SetStyle(ControlStyles.UserPaint 
	                 | ControlStyles.ResizeRedraw
	                 | ControlStyles.Selectable
	                 | ControlStyles.UserMouse
	                 | ControlStyles.SupportsTransparentBackColor
	                 | ControlStyles.AllPaintingInWmPaint
	                 | ControlStyles.OptimizedDoubleBuffer,true);
	        DoubleBuffered = GraphicsHelper.AcceptableRenderingAcceleration;
	        __shadowDecoration = new ShadowDecoration(this);
	        __customizableEdges = new CustomizableEdges();
	        // The edges object is given this control, as the CustomizableEdges setter also does
	        // for any new instance.
	        __customizableEdges.BColSegment = this;
	        Size = new Size(300, 200);
        }
	    protected override void OnResize(EventArgs e)
	    {
	        base.OnResize(e);
	        // Recomputes the radius after every size change; this does nothing unless
	        // AutoRoundedCorners is on.
	        ComputeAutoBorderRadius();
	    }
	    /// <summary>
	    /// If true, the border on the control is rounded off automatically.
	    /// </summary>
	    [Browsable(true)]
	    [Description("If true, the border on the control is rounded off automatically.")]
	    [DefaultValue(false)]
	    public virtual bool AutoRoundedCorners
	    {
	        get => __autoRoundedCorners;
	        set
	        {
	            // The radius is saved only when auto rounding is currently off, because while it
	            // is on BorderRadius holds the computed value; setting true twice therefore keeps
	            // the user's original radius.
	            if (!__autoRoundedCorners)
	            {
	                __savedBorderRadius = BorderRadius;
	            }
	            __autoRoundedCorners = value;
	            if (__autoRoundedCorners)
	            {
	                ComputeAutoBorderRadius();
	            }
	            else
	            {
	                BorderRadius = __savedBorderRadius;
	            }
	        }
        }

	    private void ComputeAutoBorderRadius()
	    {
	        if (!__autoRoundedCorners) return;
	        // Half the shorter side minus one, e.g. 300x200 gives 200/2-1 = 99; a side of 1 gives
	        // -1, which the BorderRadius setter clamps to 0.
	        BorderRadius = Width > Height ? Height/2-1 : Width/2-1;
	    }
	    public virtual bool IsDesignMode => (LicenseManager.UsageMode == LicenseUsageMode.Designtime ? true : false);
	    /// <summary>
		///     Style the control's border sides.
		/// </summary>
		[Browsable(true)]
        [Description("Style the control's border sides.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(CustomizableEdgesConverter))]
		public virtual CustomizableEdges CustomizableEdges {
			get => __customizableEdges;
			set {
				// Reference comparison, so assigning the same instance again does nothing.
				if ((__customizableEdges != value)) {
					__customizableEdges = value;
					if (__customizableEdges != null)
						__customizableEdges.BColSegment = this;
					Invalidate();
				}
			}
		}
		/// <summary>
		///     Set image rotation from 0 to 360.
		/// </summary>
        [Browsable(true)]
        [Description("Set image rotation from 0 to 360.")]
		[DefaultValue(0)]
		public virtual float ImageRotate {
			get => __imageRotate;
			set {
				if ((value != __imageRotate)) {
					__imageRotate = value;
					// Out-of-range values reset to 0 instead of wrapping: 450 or -90 both end up
					// as 0.
					if (((value > 360) | (value < 0))) {
						__imageRotate = 0;
					}
                    Invalidate();
				}
			}
		}
		/// <summary>
		///     Set the image orientation to flip the image.
		/// </summary>
        [Browsable(true)]
        [Description("Set the image orientation to flip the image.")]
		[DefaultValue(0)]
		public virtual FlipOrientation ImageFlip {
			get => __imageFlip;
			set {
				if ((__imageFlip != value)) {
					__imageFlip = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		///     Shadow property of the control.
		/// </summary>
        [Browsable(true)]
        [Description("Shadow property of the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual ShadowDecoration ShadowDecoration {
			get => __shadowDecoration;
			set {
				if ((__shadowDecoration != value)) {
					__shadowDecoration = value;
					if (__shadowDecoration != null)
						__shadowDecoration.Parent = this;
				}
			}
		}
        /// <summary>
		///     The curve angle of the control on all angles.
		/// </summary>
        [Browsable(true)]
        [Description("The curve angle of the control on all angles.")]
		[DefaultValue(0)]
		public virtual int BorderRadius {
			get => __borderRadius;
			set
            {
                // Negatives clamp to 0; there is no equality check, so every assignment repaints
                // and passes the radius on to the shadow.
                __borderRadius = (value < 0) ? 0 : value;
                Invalidate();
                ShadowDecoration.SetControlBorderRadius(__borderRadius);

            }
		}
		/// <summary>
		///     The BackColor that will fill the control.
		/// </summary>
		[Browsable(true)]
        [Description("The BackColor that will fill the control.")]
		[DefaultValue(typeof(Color), "White")]
		public virtual Color FillColor {
			get => __fillColor;
			set {
				__fillColor = value;
				Invalidate();
			}
		}
        /// <summary>
		///     If true, the background will allow a transparent color.
		/// </summary>
		[Browsable(true)]
		[Description("If true, the background will allow a transparent color.")]
		[DefaultValue(false)]
		public virtual bool UseTransparentBackground {
			get => __useTransparentBackground;
			set {
				__useTransparentBackground = value;
				Invalidate();
			}
		}
        private void DrawTransparentBackground(PaintEventArgs e)
		{
			// Does nothing while UseTransparentBackground is off.
			if (__useTransparentBackground)
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				e.Graphics.CompositingQuality = CompositingQuality.GammaCorrected;
				// The guard avoids reassigning BackColor, and raising its change handling, on
				// every paint.
				if (BackColor != Color.Transparent)
				{
					BackColor = Color.Transparent;
				}
				// GraphicsHelper.DrawSiblingsBehind is given this control, so without a parent the
				// method stops here.
				if (Parent == null)
				{
					return;
				}
				GraphicsHelper.DrawSiblingsBehind(this, e.Graphics);
			}
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// The base background is painted first and the sibling layer goes on top of it.
			base.OnPaintBackground(e);
			DrawTransparentBackground(e);
		}
        /// <summary>
        /// Renders the content into a Width x Height bitmap that OnPaint uses as the texture for
        /// the rounded path and then disposes. With an image, only the flipped and rotated image is
        /// drawn into its SizeMode and Padding rectangle, so uncovered pixels stay transparent;
        /// without one, the whole client area is filled with FillColor.
        /// </summary>
        private protected Bitmap getImage() {
            var imageOrientation = __imageFlip;
            var imageRotate = __imageRotate;
            var bitmap = new Bitmap(Width, Height);
            using var g = Graphics.FromImage(bitmap);
            if (Image != null) {
                // Moves an animated image to its current frame before it is drawn.
                ImageAnimator.UpdateFrames(Image);
                g.DrawImage(GraphicsHelper.FlipRotateImage(Image, imageOrientation, imageRotate), GraphicsHelper.GetImageRectangle(Image, ClientRectangle, Padding, SizeMode));
                }
            else {
                using (var brush = new SolidBrush(__fillColor))
                    g.FillRectangle(brush, ClientRectangle);
                }
            return bitmap;
        }

        /// <summary>
        /// First tries the text as an absolute URI; a relative path such as a bare file name throws
        /// UriFormatException, is resolved against the current directory with GetFullPath and
        /// parsed again as a file URI. Other exceptions reach the catch in SetImageLocation.
        /// </summary>
        private Uri checkUri(string path)
		{
			Uri result;
			try
			{
				result = new Uri(path);
			}
			catch (UriFormatException ex)
			{
				path = System.IO.Path.GetFullPath(path);
				result = new Uri(path);
			}
			return result;
		}

		/// <summary>
		/// Fields are nulled after disposal, so a second call finds nothing to close.
		/// </summary>
		private void closeStreamReader()
		{
			if (__streamReader != null)
			{
				__streamReader.Dispose();
				__streamReader = null;
			}
			if (__stream != null)
			{
				__stream.Dispose();
				__stream = null;
			}
		}

		/// <summary> 
		/// Location for image to load
		/// </summary>
		[Localizable(true), DefaultValue(null), RefreshProperties(RefreshProperties.All)]
		public string ImageLocation
		{
			get => this.__imageLocation;
            set
			{
				// Every assignment reloads, even when the value is unchanged.
				this.__imageLocation = value;
				this.SetImageLocation();
			}
		}
        private void SetImageLocation()
        {
            Uri theUri;
            Image img = null;
            // Releases any stream still held from an earlier load before starting a new one.
            this.closeStreamReader();
            try
            {
                // A null or empty location shows ErrorImage.
                if (this.__imageLocation == null || this.__imageLocation.Length == 0)
                {
                    img = this.ErrorImage;
                }
                else
                {
                    theUri = this.checkUri(this.__imageLocation);
                    // File URIs are read from their local path; any other scheme is opened through
                    // WebClient.
                    if (theUri.IsFile)
                    {
                        this.__streamReader = new System.IO.StreamReader(theUri.LocalPath);
                        img = Image.FromStream(this.__streamReader.BaseStream);
                    }
                    else
                    {
                        using (WebClient webClient = new WebClient())
                        {
                            this.__stream = webClient.OpenRead(theUri.ToString());
                            img = Image.FromStream(this.__stream);
                        }
                    }
                }
            }
            catch
            {
                // Any failure in parsing, reading or decoding falls back to ErrorImage.
                img = this.ErrorImage;
            }
            // Both streams are released after decoding, on success and failure alike.
            this.closeStreamReader();
            // When the chosen image is null, Image keeps its previous value.
            if (img != null)
            {
                this.Image = img;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (__borderRadius > 0) {
                // With no image and an Empty FillColor nothing is drawn, but the method still
                // returns below.
                if (Image != null | __fillColor != Color.Empty) {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    using (var image = getImage())
                    using (var textureBrush = new TextureBrush(image))
                    using (var path = GraphicsHelper.RoundRect(GraphicsHelper.ReCalculateSizeByAngle(ClientRectangle), __borderRadius*2, CustomizableEdges))
                        e.Graphics.FillPath(textureBrush, path);
                }
                // Returning skips base painting, which would otherwise draw the unclipped image
                // over the rounded content.
                return;
            }
            var imageRotate = __imageRotate;
            var imageOrientation = __imageFlip;
            // Without an image the fill color covers the client area; with one, nothing is painted
            // beneath it.
            if (Image == null && __fillColor != Color.Empty) {
                using (var brush = new SolidBrush(__fillColor))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            // PictureBox painting cannot flip or rotate, so these cases draw the transformed image
            // here and return before base.OnPaint would draw it untransformed.
            if (ImageFlip != FlipOrientation.None || ImageRotate != 0) {
                if (Image != null) {
                    ImageAnimator.UpdateFrames(Image);
                    e.Graphics.DrawImage(GraphicsHelper.FlipRotateImage(Image, imageOrientation, imageRotate), GraphicsHelper.GetImageRectangle(Image, ClientRectangle, Padding, SizeMode));
                }
                return;
            }

            // Plain images with no radius, flip or rotation use PictureBox's own SizeMode drawing.
            base.OnPaint(e);
        }
    }
}
