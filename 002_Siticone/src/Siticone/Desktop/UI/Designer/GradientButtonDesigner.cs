/*
 * Supplies the design-time smart-tag panel for a SiticoneGradientButton. The designer's
 * ActionLists property builds, on first read, a collection holding one GradientButtonActionList
 * that wraps the component being designed. Each property of that list reads its value straight
 * from the button but writes it through the PropertyDescriptor found by name. The change therefore
 * goes through the designer's property machinery, such as change notification, undo and code
 * serialization, rather than a plain field assignment. GetSortedActionItems decides which of these
 * properties the panel shows, in what order, under which category and with what description.
 */
using Siticone.Desktop.UI.WinForms;
using Siticone.Desktop.UI.WinForms.Enums;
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
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class GradientButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached action lists for this designer; it stays null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built lazily and only once, so every later read returns the same collection
                // holding the same single action list.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new GradientButtonActionList(this.Component));
                }
                return actionLists;
            }
        }

        /// <summary>
        /// Smart-tag action list that mirrors selected button properties. The member name given to
        /// each DesignerActionPropertyItem must match a public property on this class, because the
        /// panel binds to this object, not to the button.
        /// </summary>
        public class GradientButtonActionList : DesignerActionList
        {
            private SiticoneGradientButton button;
            private DesignerActionUIService designerActionUISvc = null;

            // Constructor receives the control being designed and calls the base class constructor.
            public GradientButtonActionList(IComponent component)
                  : base(component)
            {
                // The as cast leaves button null when the component is not a
                // SiticoneGradientButton. Every accessor below dereferences it and relies on the
                // designer being attached to that control type.
                button = component as SiticoneGradientButton;
                designerActionUISvc = GetService(typeof(
                DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks up a property of the designed button by name so that setters can assign
            /// through the descriptor instead of directly.
            /// </summary>
            private System.ComponentModel.PropertyDescriptor GetPropertyByName(String propName)

            {
                // TypeDescriptor returns the properties as the component model exposes them,
                // including any that a designer filters or replaces, so the lookup matches what
                // the Properties window would edit.
                PropertyDescriptor prop = TypeDescriptor.GetProperties(button)[propName];
                // A misspelled or missing name fails loudly here with ArgumentException, with the
                // name as the parameter, at the moment a value is set; the getters are unaffected
                // because they read the button directly.
                if (prop == null)
                    throw new ArgumentException("Matching property not found!",
                                                propName);

                return prop;
            }

            /// <summary>
            /// Pattern repeated by every property below: the getter reads the live value, and the
            /// setter routes the new value through GetPropertyByName with the same property name.
            /// </summary>
            public LinearGradientMode GradientMode
            {
                get { return button.GradientMode; }
                set { GetPropertyByName("GradientMode").SetValue(button, value); }
            }



            public Font Font
            {
                get { return button.Font; }
                set { GetPropertyByName("Font").SetValue(button, value); }
            }

            public string Text
            {
                get { return button.Text; }
                set { GetPropertyByName("Text").SetValue(button, value); }
            }

            public int BorderRadius
            {
                get { return button.BorderRadius; }
                set { GetPropertyByName("BorderRadius").SetValue(button, value); }
            }

            public int BorderThickness
            {
                get { return button.BorderThickness; }
                set { GetPropertyByName("BorderThickness").SetValue(button, value); }
            }


            public DashStyle BorderStyle
            {
                get { return button.BorderStyle; }
                set { GetPropertyByName("BorderStyle").SetValue(button, value); }
            }

            public Color ForeColor
            {
                get { return button.ForeColor; }
                set { GetPropertyByName("ForeColor").SetValue(button, value); }
            }

            public Color FillColor
            {
                get { return button.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(button, value); }

            }

            public Color FillColor2
            {
                get { return button.FillColor2; }
                set { GetPropertyByName("FillColor2").SetValue(button, value); }
            }


            public Color BorderColor
            {
                get { return button.BorderColor; }
                set { GetPropertyByName("BorderColor").SetValue(button, value); }
            }

            public ButtonMode ButtonMode
            {
                get { return button.ButtonMode; }
                set { GetPropertyByName("ButtonMode").SetValue(button, value); }
            }
            public bool AutoRoundedCorners
            {
                get { return button.AutoRoundedCorners; }
                set { GetPropertyByName("AutoRoundedCorners").SetValue(button, value); }
            }

            public bool Animated
            {
                get { return button.Animated; }
                set { GetPropertyByName("Animated").SetValue(button, value); }
            }

            public bool UseTransparentBackground
            {
                get { return button.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(button, value); }
            }


            public bool IndicateFocus
            {
                get { return button.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(button, value); }
            }

            /// <summary>
            /// Exposed to the panel as AutoSize, but it reads and writes the button's
            /// DefaultAutoSize property, not the inherited Control.AutoSize. The string in the
            /// setter must therefore stay "DefaultAutoSize".
            /// </summary>
            public bool AutoSize
            {
                get { return button.DefaultAutoSize; }
                set { GetPropertyByName("DefaultAutoSize").SetValue(button, value); }
            }

            /// <summary>
            /// Defines the panel's contents. Items appear in this order and are grouped under
            /// headers by their third argument, here Common Tasks, Appearance and Behaviour. The
            /// first argument is the member name bound on this class, and the second is the label
            /// shown.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                // A fresh collection is built on every call, so edits to this list take effect the
                // next time the panel is shown. FillColor2 is given an empty description, so no
                // hint text is set for it.
                return new DesignerActionItemCollection
                    {

                        new DesignerActionPropertyItem("Font",
                        "Font", "Common Tasks", "The font used to display text in the control."),

                        new DesignerActionPropertyItem("Text",
                        "Text", "Common Tasks", "The control's text."),

                        new DesignerActionPropertyItem("BorderRadius",
                        "BorderRadius", "Appearance", "The curve angle of the control on all angles."),


                        new DesignerActionPropertyItem("BorderThickness",
                        "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),

                        new DesignerActionPropertyItem("BorderStyle",
                        "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),

                        new DesignerActionPropertyItem("BorderColor",
                        "BorderColor", "Appearance", "The control's border color."),

                        new DesignerActionPropertyItem("ForeColor",
                        "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),

                        new DesignerActionPropertyItem("FillColor",
                        "FillColor", "Appearance", "The BackColor that will fill the control."),

                        new DesignerActionPropertyItem("FillColor2",
                        "FillColor2", "Appearance", ""),

                        new DesignerActionPropertyItem("GradientMode",
                        "GradientMode", "Appearance", "The gradient mode to be applied."),

                        new DesignerActionPropertyItem("Animated",
                        "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."),

                        new DesignerActionPropertyItem("AutoRoundedCorners",
                        "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically."),

                        new DesignerActionPropertyItem("AutoSize",
                        "AutoSize", "Behaviour", "Enables automatic resizing based."),

                        new DesignerActionPropertyItem("IndicateFocus",
                        "IndicateFocus", "Behaviour", "The focus indicator."),

                        new DesignerActionPropertyItem("UseTransparentBackground",
                        "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),

                        new DesignerActionPropertyItem("ButtonMode",
                        "ButtonMode", "Behaviour", "The type of Button. The control can act as a toggle button, radio button, or general button.")
                    };
            }
        }
    }
}
