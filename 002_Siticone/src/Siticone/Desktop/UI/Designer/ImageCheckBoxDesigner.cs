/*
 * Supplies the Windows Forms design-time smart-tag panel for SiticoneImageCheckBox. The designer
 * builds one action list bound to the designed control the first time it is asked, then keeps it.
 * That list covers image, size, offset, flip and rotation for both the control's normal look and
 * its CheckedState, plus two behaviour flags. Each wrapper property reads straight from the
 * control but writes through a TypeDescriptor PropertyDescriptor, so the design surface sees the
 * write as a property change rather than a plain assignment. GetSortedActionItems decides which of
 * those wrappers appear and how they are grouped.
 */
using Microsoft.CSharp;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siticone.Desktop.UI.Designer
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageCheckBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Smart-tag action list whose public properties are the values shown in the panel; their
        /// names must match the strings used in GetSortedActionItems.
        /// </summary>
        public class ImageCheckBoxActionList : DesignerActionList
        {
            /// <summary>
            /// Set once in the constructor; the component is expected to be a
            /// SiticoneImageCheckBox, and any other type leaves this null.
            /// </summary>
            private Siticone.Desktop.UI.WinForms.SiticoneImageCheckBox imageCb;
            private DesignerActionUIService designerActionUISvc;

            public ImageCheckBoxActionList(IComponent component) : base(component)
            {
                imageCb = component as Siticone.Desktop.UI.WinForms.SiticoneImageCheckBox;
                this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Finds a property of the control by name, throwing ArgumentException when none
            /// matches so that a mistyped name fails on the first edit instead of being ignored.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(imageCb)[propName];
                if (prop == null)
                {
                    // A correct property name was not specified.
                    throw new ArgumentException("Matching property not found!", propName);
                }
                else
                {
                    return prop;
                }
            }

            /// <summary>
            /// Same lookup as above but on any object, needed for the nested CheckedState object
            /// whose properties are not members of the control itself.
            /// </summary>
            private PropertyDescriptor GetPropertyByName<T>(String propName, T comp)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(comp)[propName];
                if (prop == null)
                {
                    // A correct property name was not specified.
                    throw new ArgumentException("Matching property not found!", propName);
                }
                else
                {
                    return prop;
                }
            }

            /// <summary>
            /// Reads the control directly; the setter routes through the descriptor so the designer
            /// registers the change.
            /// </summary>
            public bool IndicateFocus
            {
                get { return imageCb.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(imageCb, value); }
            }

            /// <summary>
            /// Checked-state wrappers look the property up on imageCb.CheckedState and set it on
            /// that object, e.g. choosing a flip here changes only the image drawn while checked.
            /// </summary>
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation CheckedStateImageFlip
            {
                get { return imageCb.CheckedState.ImageFlip; }
                set { GetPropertyByName("ImageFlip", imageCb.CheckedState).SetValue(imageCb.CheckedState, value); }
            }

            public float CheckedStateImageRotate
            {
                get { return imageCb.CheckedState.ImageRotate; }
                set { GetPropertyByName("ImageRotate", imageCb.CheckedState).SetValue(imageCb.CheckedState, value); }
            }

            public Image CheckedStateImage
            {
                get { return imageCb.CheckedState.Image; }
                set { GetPropertyByName("Image", imageCb.CheckedState).SetValue(imageCb.CheckedState, value); }
            }

            public System.Drawing.Size CheckedStateImageSize
            {
                get { return imageCb.CheckedState.ImageSize; }
                set { GetPropertyByName("ImageSize", imageCb.CheckedState).SetValue(imageCb.CheckedState, value); }
            }

            public System.Drawing.Point CheckedStateImageOffset
            {
                get { return imageCb.CheckedState.ImageOffset; }
                set { GetPropertyByName("ImageOffset", imageCb.CheckedState).SetValue(imageCb.CheckedState, value); }
            }

            /// <summary>
            /// Normal-state wrappers target the control itself, so the same property names as the
            /// checked group resolve to different objects.
            /// </summary>
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation ImageFlip
            {
                get { return imageCb.ImageFlip; }
                set { GetPropertyByName("ImageFlip").SetValue(imageCb, value); }
            }

            public float ImageRotate
            {
                get { return imageCb.ImageRotate; }
                set { GetPropertyByName("ImageRotate").SetValue(imageCb, value); }
            }

            public Image Image
            {
                get { return imageCb.Image; }
                set { GetPropertyByName("Image").SetValue(imageCb, value); }
            }

            public System.Drawing.Size ImageSize
            {
                get { return imageCb.ImageSize; }
                set { GetPropertyByName("ImageSize").SetValue(imageCb, value); }
            }

            public System.Drawing.Point ImageOffset
            {
                get { return imageCb.ImageOffset; }
                set { GetPropertyByName("ImageOffset").SetValue(imageCb, value); }
            }

            public bool UseTransparentBackground
            {
                get { return imageCb.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(imageCb, value); }
            }

            /// <summary>
            /// Each property item's first argument names a property of this list, the second is the
            /// shown label and the third its category; the checked items reuse the normal labels
            /// and are told apart only by the "Checked" header, while the two "Behaviour" items
            /// have no header item of their own.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection
                {
                    new DesignerActionHeaderItem("Normal"),
                    new DesignerActionPropertyItem("Image", "Image", "Normal", "The control's image."),
                    new DesignerActionPropertyItem("ImageSize", "ImageSize", "Normal", "The size of the control's image."),
                    new DesignerActionPropertyItem("ImageOffset", "ImageOffset", "Normal", "Setting the position of the control's image."),
                    new DesignerActionPropertyItem("ImageFlip", "ImageFlip", "Normal", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("ImageRotate", "ImageRotate", "Normal", "Set image rotation from 0 to 360."),
                    new DesignerActionHeaderItem("Checked"),
                    new DesignerActionPropertyItem("CheckedStateImage", "Image", "Checked", "The control's image."),
                    new DesignerActionPropertyItem("CheckedStateImageSize", "ImageSize", "Checked", "The size of the control's image."),
                    new DesignerActionPropertyItem("CheckedStateImageOffset", "ImageOffset", "Checked", "Setting the position of the control's image."),
                    new DesignerActionPropertyItem("CheckedStateImageFlip", "ImageFlip", "Checked", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("CheckedStateImageRotate", "ImageRotate", "Checked", "Set image rotation from 0 to 360."),
                    new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", ""),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color.")
                };
                return items;
            }
        }

        /// <summary>
        /// Cache for the designer's action lists; null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built only once, so later reads return the same list object.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    // Component is the control being designed, which the action list casts to
                    // SiticoneImageCheckBox.
                    actionLists.Add(new ImageCheckBoxActionList(Component));
                }
                return actionLists;
            }
        }
    }
}
