/*
 * Supplies the smart-tag panel that the Windows Forms designer shows for a SiticoneHScrollBar. The
 * designer creates a single action list for the selected component on first request and caches it.
 * The list's getters read the scroll bar directly. Its setters resolve the matching
 * PropertyDescriptor by name and assign through it, so each edit passes through the designer's
 * change tracking. GetSortedActionItems fixes which properties the panel lists and groups them
 * under Common Task, Design, Appearance and Behaviour.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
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
    public class ScrollBarDesigner : ControlDesigner
    {
        /// <summary>
        /// Stays null until ActionLists is first read. From then on, the same collection is
        /// returned each time.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Building the collection only once keeps one ScrollBarActionList tied to
                // Component for the whole design session.
                if (actionLists is null)
                {
                    actionLists = new DesignerActionListCollection
                    {
                        new ScrollBarActionList(Component)
                    };
                }
                return actionLists;
            }
        }

        /// <summary>
        /// Wraps the scroll bar so the smart-tag panel can show and change its range, step sizes,
        /// colours and shape.
        /// </summary>
        public class ScrollBarActionList : DesignerActionList
        {
            /// <summary>
            /// Set by an as-cast in the constructor, so it is null when the component passed in is
            /// not a SiticoneHScrollBar.
            /// </summary>
            SiticoneHScrollBar ScrollBarActionListCtrl;
            private DesignerActionUIService designerActionUISvc;

            public ScrollBarActionList(IComponent component) : base(component)
            {
                ScrollBarActionListCtrl = component as SiticoneHScrollBar;
                // Comes from the component's site. GetService yields null when the host offers no
                // such service.
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks up a descriptor for the scroll bar by exact, case-sensitive name. A name with
            /// no match throws ArgumentException, naming the missing property as the parameter.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(string propName)
            {
                PropertyDescriptor pDescriptor = TypeDescriptor.GetProperties(ScrollBarActionListCtrl)[propName];
                if (pDescriptor is null)
                {
                    throw new ArgumentException("Matching property not found!", propName);
                }
                return pDescriptor;
            }

            /// <summary>
            /// This pattern repeats for every property below. Writing through the descriptor,
            /// rather than the control property, raises component-change notifications, so the edit
            /// can be undone and is serialized. Any clamping of Value against Minimum and Maximum
            /// happens in the control's own setter, which the descriptor calls.
            /// </summary>
            public int Value
            {
                get
                {
                    return ScrollBarActionListCtrl.Value;
                }
                set
                {
                    GetPropertyByName("Value").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public int Maximum
            {
                get
                {
                    return ScrollBarActionListCtrl.Maximum;
                }
                set
                {
                    GetPropertyByName("Maximum").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public int BorderRadius
            {
                get
                {
                    return ScrollBarActionListCtrl.BorderRadius;
                }
                set
                {
                    GetPropertyByName("BorderRadius").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public WinForms.Enums.ThumbStyle ThumbStyle
            {
                get
                {
                    return ScrollBarActionListCtrl.ThumbStyle;
                }
                set
                {
                    GetPropertyByName("ThumbStyle").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            /// <summary>
            /// Holds a reference to another control rather than a plain value. It goes through the
            /// same descriptor path, so the designer records the reference like any other property
            /// edit.
            /// </summary>
            public Control BindingContainer
            {
                get
                {
                    return ScrollBarActionListCtrl.BindingContainer;
                }
                set
                {
                    GetPropertyByName("BindingContainer").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public int Minimum
            {
                get
                {
                    return ScrollBarActionListCtrl.Minimum;
                }
                set
                {
                    GetPropertyByName("Minimum").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public int LargeChange
            {
                get
                {
                    return ScrollBarActionListCtrl.LargeChange;
                }
                set
                {
                    GetPropertyByName("LargeChange").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public int SmallChange
            {
                get
                {
                    return ScrollBarActionListCtrl.SmallChange;
                }
                set
                {
                    GetPropertyByName("SmallChange").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public Color BorderColor
            {
                get
                {
                    return ScrollBarActionListCtrl.BorderColor;
                }
                set
                {
                    GetPropertyByName("BorderColor").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public Color FillColor
            {
                get
                {
                    return ScrollBarActionListCtrl.FillColor;
                }
                set
                {
                    GetPropertyByName("FillColor").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public Color ThumbColor
            {
                get
                {
                    return ScrollBarActionListCtrl.ThumbColor;
                }
                set
                {
                    GetPropertyByName("ThumbColor").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            /// <summary>
            /// Padding is a struct, so the panel assigns a whole new Padding. Changing one side
            /// therefore still passes through this setter and the descriptor.
            /// </summary>
            public Padding FillOffset
            {
                get
                {
                    return ScrollBarActionListCtrl.FillOffset;
                }
                set
                {
                    GetPropertyByName("FillOffset").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            public bool AutoRoundedCorners
            {
                get
                {
                    return ScrollBarActionListCtrl.AutoRoundedCorners;
                }
                set
                {
                    GetPropertyByName("AutoRoundedCorners").SetValue(ScrollBarActionListCtrl, value);
                }
            }

            /// <summary>
            /// Each item's first argument must name a public property of this action list, because
            /// the panel binds to it by reflection. The third argument is the group heading, and
            /// order within a heading is kept, so BindingContainer leads the Common Task group.
            /// BindingContainer is given an empty description, so its item carries no tooltip text.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection
                {
                    new DesignerActionPropertyItem("BindingContainer", "BindingContainer", "Common Task", ""),
                    new DesignerActionPropertyItem("Maximum", "Maximum", "Common Task", "The maximum scrollbar value"),
                    new DesignerActionPropertyItem("Minimum", "Minimum", "Common Task", "The minimum scrollbar value"),
                    new DesignerActionPropertyItem("LargeChange", "LargeChange", "Common Task", "The amount by which the scroll box position changes when the user clicks a scroll arrow or presses the PAGE UP or PAGE DOWN keys."),
                    new DesignerActionPropertyItem("SmallChange", "SmallChange", "Common Task", "The amount by which the scroll box position changes when the user clicks a scroll arrow or presses an arrow key."),
                    new DesignerActionPropertyItem("Value", "Value", "Common Task", "The scrollbar current value."),
                    new DesignerActionPropertyItem("BorderColor", "BorderColor", "Design", "The control's border color."),
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("ThumbColor", "ThumbColor", "Design", "The scrollbar thumb color."),
                    new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Appearance", "The curve angle of the control on all angles."),
                    new DesignerActionPropertyItem("ThumbStyle", "ThumbStyle", "Appearance", "Sets the thumb's style in relation to the ScrollBar."),
                    new DesignerActionPropertyItem("FillOffset", "FillOffset", "Appearance", "The bar positioning property."),
                    new DesignerActionPropertyItem("AutoRoundedCorners", "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically.")
                };
            }
        }
    }
}
