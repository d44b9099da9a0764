/*
 * Gives SiticoneImageRadioButton a designer smart-tag panel with its normal and checked-state
 * image settings and two behaviour flags. The designer creates one ImageRadioButtonActionList the
 * first time ActionLists is read and keeps it. The panel reads each value straight from the
 * control or its CheckedState object. It writes a value back by looking up a PropertyDescriptor by
 * name and calling SetValue. GetSortedActionItems decides which of the list's properties appear,
 * and under which caption and category.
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
    public class ImageRadioButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Every setter writes through a PropertyDescriptor rather than assigning the property, so
        /// the change goes through the component-change notifications that the design surface uses
        /// to record and serialize edits.
        /// </summary>
        public class ImageRadioButtonActionList : DesignerActionList
        {
            private Siticone.Desktop.UI.WinForms.SiticoneImageRadioButton imageRb;
            private DesignerActionUIService designerActionUISvc;

            public ImageRadioButtonActionList(IComponent component) : base(component)
            {
                // Precondition: the component must be a SiticoneImageRadioButton; with any other
                // type the as cast leaves imageRb null and each property below throws when used.
                imageRb = component as Siticone.Desktop.UI.WinForms.SiticoneImageRadioButton;
                this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks the name up among the control's own properties. A name that does not exist
            /// there, such as a misspelt literal below, throws ArgumentException when that setter
            /// runs, not when the panel is built.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(imageRb)[propName];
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
            /// Same lookup against any object. The CheckedState setters need it because those
            /// properties belong to the CheckedState object, so the descriptor and SetValue must
            /// both target that object rather than the control.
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

            public bool IndicateFocus
            {
                get { return imageRb.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(imageRb, value); }
            }

            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation CheckedStateImageFlip
            {
                get { return imageRb.CheckedState.ImageFlip; }
                // Read directly from CheckedState and written through CheckedState's own
                // descriptor; this property and the four below it form the Checked group on the
                // panel.
                set { GetPropertyByName("ImageFlip", imageRb.CheckedState).SetValue(imageRb.CheckedState, value); }
            }

            public float CheckedStateImageRotate
            {
                get { return imageRb.CheckedState.ImageRotate; }
                set { GetPropertyByName("ImageRotate", imageRb.CheckedState).SetValue(imageRb.CheckedState, value); }
            }

            public Image CheckedStateImage
            {
                get { return imageRb.CheckedState.Image; }
                set { GetPropertyByName("Image", imageRb.CheckedState).SetValue(imageRb.CheckedState, value); }
            }

            public System.Drawing.Size CheckedStateImageSize
            {
                get { return imageRb.CheckedState.ImageSize; }
                set { GetPropertyByName("ImageSize", imageRb.CheckedState).SetValue(imageRb.CheckedState, value); }
            }

            public System.Drawing.Point CheckedStateImageOffset
            {
                get { return imageRb.CheckedState.ImageOffset; }
                set { GetPropertyByName("ImageOffset", imageRb.CheckedState).SetValue(imageRb.CheckedState, value); }
            }

            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation ImageFlip
            {
                get { return imageRb.ImageFlip; }
                // These five set the control's own image values, shown under Normal; their
                // CheckedState counterparts above are the Checked group.
                set { GetPropertyByName("ImageFlip").SetValue(imageRb, value); }
            }

            public float ImageRotate
            {
                get { return imageRb.ImageRotate; }
                set { GetPropertyByName("ImageRotate").SetValue(imageRb, value); }
            }

            public Image Image
            {
                get { return imageRb.Image; }
                set { GetPropertyByName("Image").SetValue(imageRb, value); }
            }

            public System.Drawing.Size ImageSize
            {
                get { return imageRb.ImageSize; }
                set { GetPropertyByName("ImageSize").SetValue(imageRb, value); }
            }

            public System.Drawing.Point ImageOffset
            {
                get { return imageRb.ImageOffset; }
                set { GetPropertyByName("ImageOffset").SetValue(imageRb, value); }
            }

            public bool UseTransparentBackground
            {
                get { return imageRb.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(imageRb, value); }
            }

            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // The first argument names a public property of this action list, such as
                // CheckedStateImage, and the second is the caption, so the Normal and Checked
                // groups show the same captions. The two Behaviour items have a category but no
                // header item.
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

        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once and cached, so every opening of the smart tag reuses the same action
                // list bound to this designer's Component.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new ImageRadioButtonActionList(Component));
                }
                return actionLists;
            }
        }
    }
}
