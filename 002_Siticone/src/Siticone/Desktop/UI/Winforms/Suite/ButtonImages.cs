/*
 * Groups a button control's image settings into one object that the designer shows as an
 * expandable node. These settings are the normal, hovered and checked images, plus size, offset
 * and horizontal alignment. Each setter stores the new value and then asks the owning control to
 * repaint through InvalidateParent. The control must therefore be assigned to Parent before
 * changes appear on screen; until then values are only stored.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Interfaces;
namespace Siticone.Desktop.UI.WinForms.Suite
{
    [Description("ButtonCustomImages"), TypeConverter(typeof(ExpandableObjectConverter))]
    public class ButtonImages
    {
        /// <summary>
        /// The control repainted on changes; while it is null, setters store values but skip the
        /// repaint.
        /// </summary>
        private ICustomButtonControl _parent;
        private Image _image;
        private Image _hoveredImage;
        private Image _checkedImage;
        private Point _imageOffset;
        /// <summary>
        /// Hidden from the designer and from code serialization, so it is never written into
        /// generated designer code and has to be set by the owning control at runtime. Assigning it
        /// does not itself trigger a repaint.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICustomButtonControl Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                }
            }
        }
        /// <summary>
        /// An empty string keeps the property grid from showing a type name beside the collapsed
        /// node.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
        private void InvalidateParent()
        {
            if (Parent != null)
            {
                Parent.Invalidate();
            }
        }
        [Description("The control's image."), Browsable(true), DefaultValue(typeof(Image), ""), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true)]
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                // These setters do not compare against the old value, unlike those in ButtonState,
                // so assigning the same image again still repaints the parent.
                _image = value;
                InvalidateParent();
            }
        }
        [Description("The Image that will be applied when the cursor hovers over the control."), Browsable(true), DefaultValue(typeof(Image), ""), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true)]
        public Image HoveredImage
        {
            get
            {
                return _hoveredImage;
            }
            set
            {
                _hoveredImage = value;
                InvalidateParent();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DefaultValue(typeof(Image), ""), Description("The Image that will be applied when the control is checked."), NotifyParentProperty(true)]
        public Image CheckedImage
        {
            get
            {
                return _checkedImage;
            }
            set
            {
                _checkedImage = value;
                InvalidateParent();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Always), Description("The size of the control's image."), Browsable(true), NotifyParentProperty(true), DefaultValue(typeof(Size), "20, 20")]
        public Size ImageSize
        {
            get
            {
                return _imageSize;
            }
            set
            {
                _imageSize = value;
                InvalidateParent();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), Browsable(true), DefaultValue(typeof(Point), "0, 0"), Description("Setting the position of the control's image.")]
        public Point ImageOffset
        {
            get
            {
                return _imageOffset;
            }
            set
            {
                _imageOffset = value;
                InvalidateParent();
            }
        }
        [DefaultValue(1), NotifyParentProperty(true), EditorBrowsable(EditorBrowsableState.Always), Description("The control's image alignment."), Browsable(true)]
        public HorizontalAlignment ImageAlign
        {
            get
            {
                return _imageAlign;
            }
            set
            {
                _imageAlign = value;
                InvalidateParent();
            }
        }
        /// <summary>
        /// These start values must match the DefaultValue attributes on ImageSize and ImageAlign.
        /// If they differ, the designer treats the initial value as a change and serializes it.
        /// </summary>
        private Size _imageSize = new Size(20, 20);
        private HorizontalAlignment _imageAlign = HorizontalAlignment.Right;
    }
}
