/*
 * Gives SiticoneImageButton a designer whose smart-tag panel groups the image settings under the
 * normal look, the HoverState object and the PressedState object. ActionLists builds the single
 * ImageButtonActionList on first use and keeps it. That list exposes flat properties: each getter
 * reads the button or one of its state objects, and each setter looks up the matching
 * PropertyDescriptor by name and calls SetValue on it. Edits therefore take the component model's
 * path, the same one that property grid edits take. GetSortedActionItems names those properties
 * and arranges them under their headers.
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
    /// <summary>
    /// A declarative demand for full trust, which code access security checks against the callers
    /// of this class's members.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// DesignerActionPropertyItem binds to properties of this list by name, so every nested
        /// state setting needs its own wrapper here, such as HoverStateImage for HoverState.Image.
        /// </summary>
        public class ImageButtonActionList : DesignerActionList
        {
            private Siticone.Desktop.UI.WinForms.SiticoneImageButton imageBtn;
            private DesignerActionUIService designerActionUISvc;

            /// <summary>
            /// The as cast yields null for a component that is not a SiticoneImageButton, and every
            /// property below dereferences imageBtn.
            /// </summary>
            public ImageButtonActionList(IComponent component) : base(component)
            {
                imageBtn = component as Siticone.Desktop.UI.WinForms.SiticoneImageButton;
                this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks the name up among the button's own properties. A wrong name throws
            /// ArgumentException with propName as the parameter name, so a typo shows up the first
            /// time the panel sets that value.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(imageBtn)[propName];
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
            /// The same lookup on any object, used for HoverState and PressedState, whose
            /// properties share names such as Image and ImageFlip with the button's own.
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
            /// Button-level settings like this one use the one-argument lookup, so the descriptor
            /// comes from imageBtn itself.
            /// </summary>
            public bool IndicateFocus
            {
                get { return imageBtn.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(imageBtn, value); }
            }

            /// <summary>
            /// The getter reads the state object directly, while the setter goes through that
            /// object's own descriptor. Both act on the HoverState instance that the button
            /// returns.
            /// </summary>
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation HoverStateImageFlip
            {
                get { return imageBtn.HoverState.ImageFlip; }
                set { GetPropertyByName("ImageFlip", imageBtn.HoverState).SetValue(imageBtn.HoverState, value); }
            }

            public float HoverStateImageRotate
            {
                get { return imageBtn.HoverState.ImageRotate; }
                set { GetPropertyByName("ImageRotate", imageBtn.HoverState).SetValue(imageBtn.HoverState, value); }
            }

            public Image HoverStateImage
            {
                get { return imageBtn.HoverState.Image; }
                set { GetPropertyByName("Image", imageBtn.HoverState).SetValue(imageBtn.HoverState, value); }
            }

            public System.Drawing.Size HoverStateImageSize
            {
                get { return imageBtn.HoverState.ImageSize; }
                set { GetPropertyByName("ImageSize", imageBtn.HoverState).SetValue(imageBtn.HoverState, value); }
            }

            public System.Drawing.Point HoverStateImageOffset
            {
                get { return imageBtn.HoverState.ImageOffset; }
                set { GetPropertyByName("ImageOffset", imageBtn.HoverState).SetValue(imageBtn.HoverState, value); }
            }

            /// <summary>
            /// The pressed-state wrappers repeat the hover ones against PressedState. A new state
            /// setting needs a wrapper here and an item in GetSortedActionItems.
            /// </summary>
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation PressedStateImageFlip
            {
                get { return imageBtn.PressedState.ImageFlip; }
                set { GetPropertyByName("ImageFlip", imageBtn.PressedState).SetValue(imageBtn.PressedState, value); }
            }

            public float PressedStateImageRotate
            {
                get { return imageBtn.PressedState.ImageRotate; }
                set { GetPropertyByName("ImageRotate", imageBtn.PressedState).SetValue(imageBtn.PressedState, value); }
            }

            public Image PressedStateImage
            {
                get { return imageBtn.PressedState.Image; }
                set { GetPropertyByName("Image", imageBtn.PressedState).SetValue(imageBtn.PressedState, value); }
            }

            public System.Drawing.Size PressedStateImageSize
            {
                get { return imageBtn.PressedState.ImageSize; }
                set { GetPropertyByName("ImageSize", imageBtn.PressedState).SetValue(imageBtn.PressedState, value); }
            }

            public System.Drawing.Point PressedStateImageOffset
            {
                get { return imageBtn.PressedState.ImageOffset; }
                set { GetPropertyByName("ImageOffset", imageBtn.PressedState).SetValue(imageBtn.PressedState, value); }
            }

            /// <summary>
            /// The normal-look properties read and write the button itself rather than a state
            /// object.
            /// </summary>
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation ImageFlip
            {
                get { return imageBtn.ImageFlip; }
                set { GetPropertyByName("ImageFlip").SetValue(imageBtn, value); }
            }

            public float ImageRotate
            {
                get { return imageBtn.ImageRotate; }
                set { GetPropertyByName("ImageRotate").SetValue(imageBtn, value); }
            }

            public Image Image
            {
                get { return imageBtn.Image; }
                set { GetPropertyByName("Image").SetValue(imageBtn, value); }
            }

            public System.Drawing.Size ImageSize
            {
                get { return imageBtn.ImageSize; }
                set { GetPropertyByName("ImageSize").SetValue(imageBtn, value); }
            }

            public System.Drawing.Point ImageOffset
            {
                get { return imageBtn.ImageOffset; }
                set { GetPropertyByName("ImageOffset").SetValue(imageBtn, value); }
            }

            public bool UseTransparentBackground
            {
                get { return imageBtn.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(imageBtn, value); }
            }

            /// <summary>
            /// Each DesignerActionPropertyItem gives the member name in this list, the label, the
            /// category and a description, so HoverStateImage is shown as Image under Hover.
            /// IndicateFocus and UseTransparentBackground fall in a Behaviour category that has no
            /// header item, and IndicateFocus has an empty description.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // Items appear in the order they are listed, and each member name must match a
                // public property of this class exactly or the panel cannot bind it.
                DesignerActionItemCollection items = new DesignerActionItemCollection
                {
                    new DesignerActionHeaderItem("Normal"),
                    new DesignerActionPropertyItem("Image", "Image", "Normal", "The control's image."),
                    new DesignerActionPropertyItem("ImageSize", "ImageSize", "Normal", "The size of the control's image."),
                    new DesignerActionPropertyItem("ImageOffset", "ImageOffset", "Normal", "Setting the position of the control's image."),
                    new DesignerActionPropertyItem("ImageFlip", "ImageFlip", "Normal", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("ImageRotate", "ImageRotate", "Normal", "Set image rotation from 0 to 360."),
                    new DesignerActionHeaderItem("Hover"),
                    new DesignerActionPropertyItem("HoverStateImage", "Image", "Hover", "The control's image."),
                    new DesignerActionPropertyItem("HoverStateImageSize", "ImageSize", "Hover", "The size of the control's image."),
                    new DesignerActionPropertyItem("HoverStateImageOffset", "ImageOffset", "Hover", "Setting the position of the control's image."),
                    new DesignerActionPropertyItem("HoverStateImageFlip", "ImageFlip", "Hover", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("HoverStateImageRotate", "ImageRotate", "Hover", "Set image rotation from 0 to 360."),
                    new DesignerActionHeaderItem("Pressed"),
                    new DesignerActionPropertyItem("PressedStateImage", "Image", "Pressed", "The control's image."),
                    new DesignerActionPropertyItem("PressedStateImageSize", "ImageSize", "Pressed", "The size of the control's image."),
                    new DesignerActionPropertyItem("PressedStateImageOffset", "ImageOffset", "Pressed", "Setting the position of the control's image."),
                    new DesignerActionPropertyItem("PressedStateImageFlip", "ImageFlip", "Pressed", "Set the image orientation to flip the image."),
                    new DesignerActionPropertyItem("PressedStateImageRotate", "ImageRotate", "Pressed", "Set image rotation from 0 to 360."),
                    new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", ""),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color.")
                };
                return items;
            }
        }

        private DesignerActionListCollection actionLists;
        /// <summary>
        /// Built once and cached in actionLists, so every later read returns the same collection,
        /// which holds one ImageButtonActionList bound to Component.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new ImageButtonActionList(Component));
                }
                return actionLists;
            }
        }
    }
}
