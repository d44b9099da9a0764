/*
 * Holds one state's image settings for a control that implements IImageControl: image, size,
 * offset, flip and rotation. ExpandableObjectConverter shows these settings as an expandable group
 * in the property grid. Every setter stores its value and then calls UpdateParent, which
 * invalidates Parent only when Parent is set, so changes made before Parent is assigned are stored
 * without notifying anything. Flip and rotate notify only when the value actually changes; Image,
 * size and offset notify on every assignment.
 */
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Interfaces;
using System.ComponentModel;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms.Suite {
    #region ImageControlState
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("ImageControlState")]
    public class ImageControlState {

        IImageControl state_parent;
        FlipOrientation state_imageFlip;
        float state_imageRotate;
        Image state_image;
        /// <summary>
        /// Starts at 20 by 20, which matches the DefaultValue attribute on ImageSize, so the
        /// designer treats an untouched size as the default.
        /// </summary>
        Size state_imageSize = new Size(20, 20);
        Point state_imageOffset;

        /// <summary>
        /// Internal parent property
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public IImageControl Parent {
            get { return state_parent; }
            // Assigning Parent does not invalidate anything by itself; only later property changes
            // reach it, through UpdateParent.
            set {
                if (state_parent != value) { state_parent = value; }
            }
        }

        /// <summary>
        /// An empty string keeps the property grid from showing the type name next to the collapsed
        /// entry.
        /// </summary>
        public override string ToString() {
            return string.Empty;
        }

        /// <summary>
        /// All five settings pass through here. With a null Parent the change is simply stored.
        /// </summary>
        void UpdateParent() {
            if (Parent != null) {
                Parent.Invalidate();
            }
        }

        /// <summary>
        /// Flips the image to any given orientation. Supports both Vertical  and Horizontal orientation-flipping options.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(0)]
        [Description("Flips the image to any given orientation. Supports both Vertical  and Horizontal orientation-flipping options.")]
        public FlipOrientation ImageFlip {
            get { return state_imageFlip; }
            set {
                if (state_imageFlip != value) { state_imageFlip = value; UpdateParent(); }
            }
        }

        /// <summary>
        /// Sets the angle of rotation for the image. Please provide a value between 0 and 360.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(float), "0")]
        [Description("Sets the angle of rotation for the image. Please provide a value between 0 and 360.")]
        public float ImageRotate {
            get { return state_imageRotate; }
            set {
                // The value is stored as given, so assigning 90 twice notifies only once.
                if (state_imageRotate != value) { state_imageRotate = value; UpdateParent(); }
            }
        }

        /// <summary>
        /// The control's image
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Image), "")]
        [Description("The control's image")]
        public Image Image {
            get { return state_image; }
            // Unlike flip and rotate, assigning the same Image again still calls UpdateParent.
            set { state_image = value; UpdateParent(); }
        }

        /// <summary>
        /// The control's image size
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Size), "20, 20")]
        [Description("The control's image size")]
        public Size ImageSize {
            get { return state_imageSize; }
            set { state_imageSize = value; UpdateParent(); }
        }

        /// <summary>
        /// The control's image offset
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Point), "0, 0")]
        [Description("The control's image offset")]
        public Point ImageOffset {
            get { return state_imageOffset; }
            set { state_imageOffset = value; UpdateParent(); }
        }
    }
    #endregion

}
