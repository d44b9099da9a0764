/*
 * Supplies the Windows Forms design-time smart-tag panel for SiticoneRadioButton. The designer
 * builds one action list bound to the designed component, and only when that list is first needed.
 * The list exposes wrapper properties whose getters read the control directly and whose setters go
 * through TypeDescriptor property descriptors, either on the control itself or on its CheckedState
 * and UncheckedState objects. GetSortedActionItems then names those wrapper properties, so the
 * panel can find them by name and group them under category headers.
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
    /// <summary>
    /// Code-access security demand that callers hold full trust; runtimes without code-access
    /// security do not enforce it.
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class RadioButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached action lists, null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection m_actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built only once per designer, so each later read returns the same collection and
                // the same list bound to Component.
                if (m_actionLists == null)
                {
                    m_actionLists = new DesignerActionListCollection();
                    m_actionLists.Add(new RadioButtonActionList(Component));
                }

                return m_actionLists;
            }
        }

        public class RadioButtonActionList : DesignerActionList
        {
            private SiticoneRadioButton instance_;
            private DesignerActionUIService designerActionUISvc;
            public RadioButtonActionList(IComponent component) : base(component)
            {
                // The as cast leaves instance_ null when the component is not a
                // SiticoneRadioButton, so the accessors below rely on the designer being attached
                // to that control type.
                instance_ = component as SiticoneRadioButton;
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks up the named property on the designed control through TypeDescriptor. It
            /// throws ArgumentException, with the name as the parameter name, when no such property
            /// exists, for example after a control property is renamed.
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

            /// <summary>
            /// Same lookup against any object, used for the nested CheckedState and UncheckedState
            /// objects whose properties are not on the control itself; the descriptor must then be
            /// applied to that same object, as the setters below do.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName, object component)
            {
                PropertyDescriptor prop;
                prop = TypeDescriptor.GetProperties(component)[propName];
                if (prop == null)
                {
                    throw new ArgumentException("Matching property not found!", propName);
                }
                else
                {
                    return prop;
                }
            }

            public Font Font
            {
                get { return instance_.Font; }
                // Setting through the property descriptor rather than assigning instance_.Font
                // lets the designer raise its component-change notifications, so undo and
                // generated code see the edit; every setter in this class follows the same
                // pattern.
                set { GetPropertyByName("Font").SetValue(instance_, value); }
            }

            public String Text
            {
                get { return instance_.Text; }
                set { GetPropertyByName("Text").SetValue(instance_, value); }
            }

            public Color ForeColor
            {
                get { return instance_.ForeColor; }
                set { GetPropertyByName("ForeColor").SetValue(instance_, value); }
            }

            public DashStyle BorderStyle
            {
                get { return instance_.BorderStyle; }
                set { GetPropertyByName("BorderStyle").SetValue(instance_, value); }
            }

            /// <summary>
            /// The Checked and Unchecked wrappers give nested state properties distinct names on
            /// this list, because the panel binds each item to one property of the list;
            /// CheckedStateBorderColor and UncheckedStateBorderColor both target a property named
            /// BorderColor, but on different objects.
            /// </summary>
            public Color CheckedStateBorderColor
            {
                get { return instance_.CheckedState.BorderColor; }
                // The descriptor is fetched from CheckedState and applied to CheckedState, not to
                // instance_, since BorderColor belongs to the state object.
                set { GetPropertyByName("BorderColor", instance_.CheckedState).SetValue(instance_.CheckedState, value); }
            }

            public Color CheckedStateFillColor
            {
                get { return instance_.CheckedState.FillColor; }
                set { GetPropertyByName("FillColor", instance_.CheckedState).SetValue(instance_.CheckedState, value); }
            }

            public int CheckedStateBorderThickness
            {
                get { return instance_.CheckedState.BorderThickness; }
                set { GetPropertyByName("BorderThickness", instance_.CheckedState).SetValue(instance_.CheckedState, value); }
            }

            public Color CheckedStateInnerColor
            {
                get { return instance_.CheckedState.InnerColor; }
                set { GetPropertyByName("InnerColor", instance_.CheckedState).SetValue(instance_.CheckedState, value); }
            }

            public int CheckedStateInnerOffset
            {
                get { return instance_.CheckedState.InnerOffset; }
                set { GetPropertyByName("InnerOffset", instance_.CheckedState).SetValue(instance_.CheckedState, value); }
            }

            public Color UncheckedStateBorderColor
            {
                get { return instance_.UncheckedState.BorderColor; }
                set { GetPropertyByName("BorderColor", instance_.UncheckedState).SetValue(instance_.UncheckedState, value); }
            }

            public Color UncheckedStateFillColor
            {
                get { return instance_.UncheckedState.FillColor; }
                set { GetPropertyByName("FillColor", instance_.UncheckedState).SetValue(instance_.UncheckedState, value); }
            }

            public int UncheckedStateBorderThickness
            {
                get { return instance_.UncheckedState.BorderThickness; }
                set { GetPropertyByName("BorderThickness", instance_.UncheckedState).SetValue(instance_.UncheckedState, value); }
            }

            public Color UncheckedStateInnerColor
            {
                get { return instance_.UncheckedState.InnerColor; }
                set { GetPropertyByName("InnerColor", instance_.UncheckedState).SetValue(instance_.UncheckedState, value); }
            }

            public int UncheckedStateInnerOffset
            {
                get { return instance_.UncheckedState.InnerOffset; }
                set { GetPropertyByName("InnerOffset", instance_.UncheckedState).SetValue(instance_.UncheckedState, value); }
            }

            public Boolean Checked
            {
                get { return instance_.Checked; }
                set { GetPropertyByName("Checked").SetValue(instance_, value); }
            }

            /// <summary>
            /// Builds the panel's items in display order. Each property item's first argument must
            /// match a public property of this list exactly, because the panel resolves it by name;
            /// the second is the label shown, the third the category and the fourth the
            /// description.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // The header items Checked and Unchecked carry the same text as the categories of
                // the items after them. For example, CheckedStateBorderColor appears labelled
                // BorderColor under Checked, and UncheckedStateBorderColor has the same label
                // under Unchecked. The four entries before the first header use categories that
                // have no header item here.
                return new DesignerActionItemCollection()
                {
                    new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
                    new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."),
                    new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
                    new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
                    new DesignerActionHeaderItem("Checked"),
                    new DesignerActionPropertyItem("CheckedStateBorderColor", "BorderColor", "Checked", "The control's border color."),
                    new DesignerActionPropertyItem("CheckedStateBorderThickness", "BorderThickness", "Checked", "The border thickness. The higher the value, the thicker the border."),
                    new DesignerActionPropertyItem("CheckedStateFillColor", "FillColor", "Checked", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("CheckedStateInnerColor", "InnerColor", "Checked", "The inner BackColor of the control."),
                    new DesignerActionPropertyItem("CheckedStateInnerOffset", "InnerOffset", "Checked", "Offset values within the inner bounds of the control."),
                    new DesignerActionHeaderItem("Unchecked"),
                    new DesignerActionPropertyItem("UncheckedStateBorderColor", "BorderColor", "Unchecked", "The control's border color."),
                    new DesignerActionPropertyItem("UncheckedStateBorderThickness", "BorderThickness", "Unchecked", "The border thickness. The higher the value, the thicker the border."),
                    new DesignerActionPropertyItem("UncheckedStateFillColor", "FillColor", "Unchecked", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("UncheckedStateInnerColor", "InnerColor", "Unchecked", "The inner BackColor of the control."),
                    new DesignerActionPropertyItem("UncheckedStateInnerOffset", "InnerOffset", "Unchecked", "Offset values within the inner bounds of the control."),
                    new DesignerActionPropertyItem("Checked", "Checked", "Behavior", "The properties that will be applied when the control is checked.")
                };
            }
        }
    }
}
