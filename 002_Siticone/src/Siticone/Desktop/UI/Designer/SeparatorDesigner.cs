/*
 * Supplies the design-time smart-tag panel for SiticoneSeparator. ActionLists creates one action
 * list for the component, and only when it is first read. The list's four wrapper properties read
 * the separator directly and write through TypeDescriptor property descriptors.
 * GetSortedActionItems lists those wrappers by name for the panel.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Siticone.Desktop.UI.Designer
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class SeparatorDesigner : ControlDesigner
    {
        private DesignerActionListCollection m_actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Created on first read only, so repeated reads share one list bound to Component.
                if (m_actionLists == null)
                {
                    m_actionLists = new DesignerActionListCollection();
                    m_actionLists.Add(new SeparatorActionList(Component));
                }

                return m_actionLists;
            }
        }

        public class SeparatorActionList : DesignerActionList
        {
            private SiticoneSeparator instance_;
            private DesignerActionUIService designerActionUISvc;
            public SeparatorActionList(IComponent component) : base(component)
            {
                // The as cast yields null for any other component type, so this list relies on
                // being attached to a SiticoneSeparator.
                instance_ = component as SiticoneSeparator;
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// A lookup on the separator itself is enough here, since every wrapped property sits
            /// directly on it; an unknown name raises ArgumentException naming the property.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop;
                prop = TypeDescriptor.GetProperties(instance_)[propName];
                if (prop == null)
                {
                    throw new ArgumentException("Matching property not found!", propName);
                }
                else
                {
                    return prop;
                }
            }
            public Color FillColor
            {
                get { return instance_.FillColor; }
                // Writing through the descriptor instead of assigning instance_.FillColor lets the
                // designer raise its change notifications, so undo and code generation see the
                // edit; the other setters follow the same pattern.
                set { GetPropertyByName("FillColor").SetValue(instance_, value); }
            }
            public DashStyle FillStyle
            {
                get { return instance_.FillStyle; }
                set { GetPropertyByName("FillStyle").SetValue(instance_, value); }
            }
            public int FillThickness
            {
                get { return instance_.FillThickness; }
                set { GetPropertyByName("FillThickness").SetValue(instance_, value); }
            }
            public Boolean UseTransparentBackground
            {
                get { return instance_.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(instance_, value); }
            }
            /// <summary>
            /// The first argument of each item must equal one of the wrapper property names above,
            /// since the panel binds by name; the rest give label, category and description, and no
            /// header items are added.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection()
                {
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("FillStyle", "FillStyle", "Design", "The css-style of the separator."),
                    new DesignerActionPropertyItem("FillThickness", "FillThickness", "Design", "The thickness of the separator control."),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),
                };
            }
        }
    }
}
