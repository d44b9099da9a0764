/*
 * Gives the Windows Forms designer a smart-tag panel for SiticonePictureBox. ActionLists builds
 * one PictureBoxActionList on first request and caches it. The panel reads GetSortedActionItems to
 * learn which entries to show, then binds each entry by name to the matching public property of
 * the action list. Those properties read straight from the control but write through its
 * PropertyDescriptor, so the designer is told of each change instead of the control being set
 * directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Designer
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class PictureBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Null until ActionLists first runs; after that the same collection is returned on every
        /// request.
        /// </summary>
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new PictureBoxActionList(this.Component));
                }
                
                return _actionLists;
            }
        }

		public class PictureBoxActionList : DesignerActionList
		{
            private SiticonePictureBox picturebox;
            private DesignerActionUIService designerActionUISvc;

            /// <summary>
            /// The base constructor keeps the component for GetService. The cast leaves picturebox
            /// null when the component is not a SiticonePictureBox.
            /// </summary>
            public PictureBoxActionList(IComponent component) : base(component)
            {
                picturebox = component as SiticonePictureBox;
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }


            /// <summary>
            /// Looks up the named property through TypeDescriptor, so the setters below change it
            /// the way the property grid would. An unknown name throws ArgumentException with that
            /// name as the parameter name, so a misspelt string fails only when its setter runs.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(picturebox)[propName];

                if (property == null)
                    throw new ArgumentException("Matching property not found!", propName);

                return property;
            }
            public Siticone.Desktop.UI.WinForms.Enums.FlipOrientation ImageFlip
            {
                get { return picturebox.ImageFlip; }
                // Setting through the descriptor rather than picturebox.ImageFlip lets the
                // designer host record the change. Every setter below follows the same pattern.
                set { GetPropertyByName("ImageFlip").SetValue(picturebox, value); }
            }
            public float ImageRotate
            {
                get { return picturebox.ImageRotate; }
                set { GetPropertyByName("ImageRotate").SetValue(picturebox, value); }
            }
            public Color FillColor
            {
                get { return picturebox.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(picturebox, value); }
            }
            public System.Drawing.Image Image
            { 
                get { return picturebox.Image; }
                set { GetPropertyByName("Image").SetValue(picturebox, value); }
            }
            public PictureBoxSizeMode SizeMode
            { 
                get { return picturebox.SizeMode; }
                set { GetPropertyByName("SizeMode").SetValue(picturebox, value); }
            }
            public int BorderRadius
            { 
                get { return picturebox.BorderRadius; }
                set { GetPropertyByName("BorderRadius").SetValue(picturebox, value); }
            }
            public bool UseTransparentBackground
            { 
                get { return picturebox.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(picturebox, value); }
            }

            /// <summary>
            /// Each item's first argument must equal the name of a public property of this class,
            /// because the panel binds to it by that name. The second argument is the label, the
            /// third is the category that groups the items, and the fourth is the description.
            /// Items appear in the order they are added, so Image is listed first.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection propList = new DesignerActionItemCollection();
                propList.Add(new DesignerActionPropertyItem("Image", "Image", "Design", "The control's image."));
                propList.Add(new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Design", "The curve angle of the control on all angles."));
                propList.Add(new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."));
                propList.Add(new DesignerActionPropertyItem("ImageFlip", "ImageFlip", "Design", "Set the image orientation to flip the image."));
                propList.Add(new DesignerActionPropertyItem("ImageRotate", "ImageRotate", "Design", "Set image rotation from 0 to 360."));
                propList.Add(new DesignerActionPropertyItem("SizeMode", "SizeMode", "Design", "The size mode or style of the image to be rendered within the control."));
                propList.Add(new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."));
                return propList;
            }
        }
    }
}
