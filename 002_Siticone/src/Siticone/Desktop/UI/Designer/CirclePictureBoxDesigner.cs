/*
 * Supplies the design-time smart-tag panel for SiticoneCirclePictureBox, using the same pattern as
 * the circle button designer. On first request the designer creates and caches a single action
 * list. That list exposes six picture box properties. Getters read the control directly, and
 * setters write through the control's PropertyDescriptor. GetSortedActionItems picks the panel's
 * entries and places them under two headings, Design and Behaviour.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;
using Siticone.Desktop.UI.WinForms;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Siticone.Desktop.UI.Designer
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class CirclePictureBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Remains null until the first read of ActionLists, then holds the one collection this
        /// designer returns.
        /// </summary>
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is created lazily and only once, so repeated reads by the host
                // reuse the same action list.
                if (this._actionLists == null)
                {

                    this._actionLists = new DesignerActionListCollection();
                    this._actionLists.Add(new CirclePictureBoxActionList(base.Component));
                }
                return this._actionLists;
            }
        }

        /// <summary>
        /// The panel binds each entry to the public property of the same name on this class, and
        /// each setter forwards to the control property of that name.
        /// </summary>
        public class CirclePictureBoxActionList : DesignerActionList
        {
            private SiticoneCirclePictureBox _control;
            private DesignerActionUIService _service;

            public CirclePictureBoxActionList(IComponent component)
                : base(component)
            {
                // The bound component must be a SiticoneCirclePictureBox; if it is not, _control
                // is null and the accessors below throw when they are used.
                _control = component as SiticoneCirclePictureBox;

                _service = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Fetches the named descriptor from the live control. An unknown name throws an
            /// ArgumentException carrying that name, so any rename on the control must also be made
            /// in the setters here.
            /// </summary>
            private PropertyDescriptor Property(string propertyName)
            {
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_control)[propertyName];

                if (descriptor != null)
                {
                    return descriptor;
                }

                throw new ArgumentException("Matching property not found!", propertyName);
            }

            /// <summary>
            /// Writing through the descriptor instead of assigning directly lets the designer see
            /// the change. The same holds for every setter in this class.
            /// </summary>
            public WinForms.Enums.FlipOrientation ImageFlip
            {
                get { return _control.ImageFlip; }
                set { Property("ImageFlip").SetValue(_control, value); }
            }

            /// <summary>
            /// The value is passed to the control unchanged, so any limiting of the angle is left
            /// to the control itself.
            /// </summary>
            public float ImageRotate
            {
                get { return _control.ImageRotate; }
                set { Property("ImageRotate").SetValue(_control, value); }
            }

            public Color FillColor
            {
                get { return _control.FillColor; }
                set { Property("FillColor").SetValue(_control, value); }
            }

            public Image Image
            {
                get { return _control.Image; }
                set { Property("Image").SetValue(_control, value); }
            }

            public PictureBoxSizeMode SizeMode
            {
                get { return _control.SizeMode; }
                set { Property("SizeMode").SetValue(_control, value); }
            }

            public bool UseTransparentBackground
            {
                get { return _control.UseTransparentBackground; }
                set { Property("UseTransparentBackground").SetValue(_control, value); }
            }

            /// <summary>
            /// The argument order is member name, display label, category and hint text. Five
            /// entries are grouped under Design and UseTransparentBackground is grouped under
            /// Behaviour.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection()
                {
                    new DesignerActionPropertyItem("Image", "Image", "Design", "The control's image."),
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("ImageFlip", "ImageFlip", "Design", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("ImageRotate", "ImageRotate", "Design", "Set image rotation from 0 to 360."),
                    new DesignerActionPropertyItem("SizeMode", "SizeMode", "Design", ""),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),
                };
            }
        }
    }
}
