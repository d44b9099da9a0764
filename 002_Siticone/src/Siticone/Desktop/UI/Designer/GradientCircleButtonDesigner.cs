/*
 * Supplies the smart-tag panel that the Windows Forms designer shows for a
 * SiticoneGradientCircleButton. The designer builds one action list around the selected component
 * the first time it is asked, then hands back that same list. The panel reads the list's
 * properties to show current values and writes edits back through them. Each getter reads the
 * button directly. Each setter looks up the button's PropertyDescriptor by name and assigns
 * through it. GetSortedActionItems chooses which of these properties appear, under which heading
 * and in what order.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siticone.Desktop.UI.Designer
{
    /// <summary>
    /// Demands the FullTrust permission set under .NET Framework code access security for code that
    /// uses this designer.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class GradientCircleButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Stays null until ActionLists is first read. After that, the same collection is returned
        /// for the life of the designer.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Building the collection only once keeps a single action list bound to Component,
                // so opening the smart tag again reuses the same wrapper.
                if (actionLists is null)
                {
                    actionLists = new DesignerActionListCollection
                    {
                        new GradientCircleButtonActionList(Component)
                    };
                }
                return actionLists;
            }
        }

        /// <summary>
        /// Exposes selected button properties so the smart-tag panel can edit them in place. It
        /// also supplies the item list that tells the panel how to lay them out.
        /// </summary>
        public class GradientCircleButtonActionList : DesignerActionList
        {
            /// <summary>
            /// The button being edited. Because the constructor uses an as-cast, this is null when
            /// the component is not a SiticoneGradientCircleButton.
            /// </summary>
            SiticoneGradientCircleButton GradientCircleButtonActionListCtrl;
            private DesignerActionUIService designerActionUISvc;

            public GradientCircleButtonActionList(IComponent component) : base(component)
            {
                GradientCircleButtonActionListCtrl = component as SiticoneGradientCircleButton;
                // Resolved through the component's site. GetService yields null when the host
                // offers no such service.
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Finds a descriptor in TypeDescriptor's property list for the button, and the lookup
            /// is case-sensitive. The string each setter passes must match the control's property
            /// name exactly, for example "FillColor2". A misspelt name throws ArgumentException at
            /// edit time instead of silently dropping the change.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(string propName)
            {
                PropertyDescriptor pDescriptor = TypeDescriptor.GetProperties(GradientCircleButtonActionListCtrl)[propName];
                if (pDescriptor is null)
                {
                    throw new ArgumentException("Matching property not found!", propName);
                }
                return pDescriptor;
            }

            /// <summary>
            /// Every property below follows this pattern. Reads go straight to the control. Writes
            /// go through PropertyDescriptor.SetValue, which for a sited component raises the
            /// designer's component-change notifications. That makes the edit undoable and gets it
            /// written to the form's generated code; assigning the control property directly would
            /// bypass both.
            /// </summary>
            public LinearGradientMode GradientMode
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.GradientMode;
                }
                set
                {
                    GetPropertyByName("GradientMode").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            /// <summary>
            /// The name string must stay in step with this property. Renaming one without the other
            /// makes the setter throw through GetPropertyByName.
            /// </summary>
            public System.Drawing.Font Font
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.Font;
                }
                set
                {
                    GetPropertyByName("Font").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public string Text
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.Text;
                }
                set
                {
                    GetPropertyByName("Text").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            /// <summary>
            /// Any range rule on the thickness is enforced by the control's own setter, which the
            /// descriptor invokes. This wrapper passes the value on unchecked.
            /// </summary>
            public int BorderThickness
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.BorderThickness;
                }
                set
                {
                    GetPropertyByName("BorderThickness").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public DashStyle BorderStyle
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.BorderStyle;
                }
                set
                {
                    GetPropertyByName("BorderStyle").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public Color ForeColor
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.ForeColor;
                }
                set
                {
                    GetPropertyByName("ForeColor").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public Color FillColor
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.FillColor;
                }
                set
                {
                    GetPropertyByName("FillColor").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public Color FillColor2
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.FillColor2;
                }
                set
                {
                    GetPropertyByName("FillColor2").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public Color BorderColor
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.BorderColor;
                }
                set
                {
                    GetPropertyByName("BorderColor").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            /// <summary>
            /// Uses the control's ButtonMode enum from WinForms.Enums, so the panel offers the same
            /// choices as the property grid.
            /// </summary>
            public WinForms.Enums.ButtonMode ButtonMode
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.ButtonMode;
                }
                set
                {
                    GetPropertyByName("ButtonMode").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public bool Animated
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.Animated;
                }
                set
                {
                    GetPropertyByName("Animated").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public bool UseTransparentBackground
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.UseTransparentBackground;
                }
                set
                {
                    GetPropertyByName("UseTransparentBackground").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            public bool IndicateFocus
            {
                get
                {
                    return GradientCircleButtonActionListCtrl.IndicateFocus;
                }
                set
                {
                    GetPropertyByName("IndicateFocus").SetValue(GradientCircleButtonActionListCtrl, value);
                }
            }

            /// <summary>
            /// In each item, the first argument names a public property of this action list, which
            /// the panel reads and writes by reflection. The second argument is the label, the
            /// third the category heading and the fourth the tooltip text. The panel groups items
            /// by heading and keeps this order within each group, so Font and Text come first under
            /// Common Tasks and ButtonMode comes last under Behaviour.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection
                {
                    new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
                    new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."),
                    new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),
                    new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
                    new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."),
                    new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("FillColor2", "FillColor2", "Appearance", "The second fill BackColor in a gradient mode."),
                    new DesignerActionPropertyItem("GradientMode", "GradientMode", "Appearance", "The gradient mode to be applied."),
                    new DesignerActionPropertyItem("Animated", "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."),
                    new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", "The focus indicator."),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),
                    new DesignerActionPropertyItem("ButtonMode", "ButtonMode", "Behaviour", "The type of Button. The control can act as a toggle button, radio button, or general button.")
                };
            }
        }
    }
}
