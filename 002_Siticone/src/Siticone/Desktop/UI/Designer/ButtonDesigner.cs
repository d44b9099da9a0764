/*
 * Supplies the smart-tag panel for SiticoneButton in the Windows Forms designer. ButtonDesigner
 * lazily builds one collection holding a single ButtonActionList for the designed component. That
 * list exposes proxy properties that read the button's values directly and write them back through
 * TypeDescriptor property descriptors. GetSortedActionItems tells the panel which of those proxies
 * to show, under which category heading and with what description.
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
    /// <summary>
    /// Requires callers to hold full trust before this designer's members can run.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    public class ButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached collection; it stays null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built only on first access, so every later read by the host returns the same
                // collection and the same ButtonActionList instance.
                if (this.actionLists == null)
                {
                    this.actionLists = new DesignerActionListCollection();
                    this.actionLists.Add(new ButtonActionList(this.Component));
                }

                return this.actionLists;
            }
        }

        public ButtonDesigner()
        {
        }

        /// <summary>
        /// Smart-tag list bound to one component; each public property here is a member the panel
        /// edits, matched by name from GetSortedActionItems.
        /// </summary>
        public class ButtonActionList : DesignerActionList
        {
            private SiticoneButton button;
            private DesignerActionUIService designerActionUIService;

            public ButtonActionList(IComponent c) : base(c)
            {
                // The as cast leaves button null when the component is not a SiticoneButton.
                this.button = c as SiticoneButton;
                // GetService yields null when the host offers no DesignerActionUIService, and the
                // as cast keeps that null instead of throwing.
                this.designerActionUIService = this.GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks up a property on the button by its exact name through TypeDescriptor, so
            /// writes go through the same descriptor the Properties window uses.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(
              string propName)
            {
                // Indexing the collection by name gives null rather than throwing when nothing
                // matches, which is why the check below exists; an unknown name then throws
                // ArgumentException naming it.
                PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this.button)[propName];
                if (propertyDescriptor == null)
                {
                    throw new ArgumentException("Matching property not found!", propName);
                }

                return propertyDescriptor;
            }

            /// <summary>
            /// Each proxy reads straight from the button but writes through
            /// PropertyDescriptor.SetValue, which in the designer raises component-change
            /// notifications so the edit is recorded for undo and serialized; assigning the button
            /// property directly would skip those notifications.
            /// </summary>
            public Font Font
            {
                get
                {
                    return this.button.Font;
                }
                set
                {
                    this.GetPropertyByName("Font").SetValue(this.button, value);
                }
            }

            public string Text
            {
                get
                {
                    return this.button.Text;
                }
                set
                {
                    this.GetPropertyByName("Text").SetValue(this.button, value);
                }
            }

            public int BorderRadius
            {
                get
                {
                    return this.button.BorderRadius;
                }
                set
                {
                    this.GetPropertyByName("BorderRadius").SetValue(this.button, value);
                }
            }

            public int BorderThickness
            {
                get
                {
                    return this.button.BorderThickness;
                }
                set
                {
                    this.GetPropertyByName("BorderThickness").SetValue(this.button, value);
                }
            }

            public DashStyle BorderStyle
            {
                get
                {
                    return this.button.BorderStyle;
                }
                set
                {
                    this.GetPropertyByName("BorderStyle").SetValue(this.button, value);
                }
            }

            public Color ForeColor
            {
                get
                {
                    return this.button.ForeColor;
                }
                set
                {
                    this.GetPropertyByName("ForeColor").SetValue(this.button, value);
                }
            }

            public Color FillColor
            {
                get
                {
                    return this.button.FillColor;
                }
                set
                {
                    this.GetPropertyByName("FillColor").SetValue(this.button, value);
                }
            }

            public Color BorderColor
            {
                get
                {
                    return this.button.BorderColor;
                }
                set
                {
                    this.GetPropertyByName("BorderColor").SetValue(this.button, value);
                }
            }

            /// <summary>
            /// ButtonMode is an enum type, so the panel presents it as a choice among that enum's
            /// values.
            /// </summary>
            public ButtonMode ButtonMode
            {
                get
                {
                    return this.button.ButtonMode;
                }
                set
                {
                    this.GetPropertyByName("ButtonMode").SetValue(this.button, value);
                }
            }

            public bool AutoRoundedCorners
            {
                get
                {
                    return this.button.AutoRoundedCorners;
                }
                set
                {
                    this.GetPropertyByName("AutoRoundedCorners").SetValue(this.button, value);
                }
            }

            public bool Animated
            {
                get
                {
                    return this.button.Animated;
                }
                set
                {
                    this.GetPropertyByName("Animated").SetValue(this.button, value);
                }
            }

            public bool UseTransparentBackground
            {
                get
                {
                    return this.button.UseTransparentBackground;
                }
                set
                {
                    this.GetPropertyByName("UseTransparentBackground").SetValue(this.button, value);
                }
            }

            public bool IndicateFocus
            {
                get
                {
                    return this.button.IndicateFocus;
                }
                set
                {
                    this.GetPropertyByName("IndicateFocus").SetValue(this.button, value);
                }
            }

            /// <summary>
            /// Shown to the panel as AutoSize, but it reads and writes the button's
            /// DefaultAutoSize, so the descriptor lookup must use that name and not AutoSize.
            /// </summary>
            public bool AutoSize
            {
                get
                {
                    return this.button.DefaultAutoSize;
                }
                set
                {
                    this.GetPropertyByName("DefaultAutoSize").SetValue(this.button, value);
                }
            }

            /// <summary>
            /// Each item's first argument must equal the name of a property on this list, because
            /// the panel binds to the member by that name; the second is the label shown, the third
            /// the category heading the item is grouped under, and the fourth the description text.
            /// The AutoSize item therefore binds to this list's AutoSize proxy, which in turn
            /// writes DefaultAutoSize.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection()
                {
                    new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
                    new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."),
                    new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Appearance", "The curve angle of the control on all angles."),
                    new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),
                    new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
                    new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."),
                    new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("Animated", "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."),
                    new DesignerActionPropertyItem("AutoRoundedCorners", "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically."),
                    new DesignerActionPropertyItem("AutoSize", "AutoSize", "Behaviour", "Enables automatic resizing based."),
                    new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", "The focus indicator."),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),
                    new DesignerActionPropertyItem("ButtonMode", "ButtonMode", "Behaviour", "The type of Button. The control can act as a toggle button, radio button, or general button.")
                };
            }
        }
    }
}
