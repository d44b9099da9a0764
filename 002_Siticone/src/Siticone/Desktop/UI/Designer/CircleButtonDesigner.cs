/*
 * Supplies the Visual Studio smart-tag panel for SiticoneCircleButton at design time. The designer
 * builds one action list on first request and caches it. That list exposes a set of the button's
 * properties as its own properties. Reads go straight to the control. Writes go through the
 * control's PropertyDescriptor, so the designer host sees each change. GetSortedActionItems names
 * which of these properties the panel shows, under which heading and with what hint text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;
using Siticone.Desktop.UI.WinForms;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Siticone.Desktop.UI.Designer
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class CircleButtonDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached for the life of this designer; it stays null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The list is built only once, so every later read returns the same collection and
                // the same CircleButtonActionList instance.
                if (this._actionLists == null)
                {

                    this._actionLists = new DesignerActionListCollection();
                    // base.Component is the button this designer is attached to; the action list
                    // is bound to it for its whole life.
                    this._actionLists.Add(new CircleButtonActionList(base.Component));
                }
                return this._actionLists;
            }
        }

        /// <summary>
        /// Each public property here mirrors the control property of the same name, and the panel
        /// finds these members by the names given in GetSortedActionItems.
        /// </summary>
        public class CircleButtonActionList : DesignerActionList
        {
            private SiticoneCircleButton _control;
            private DesignerActionUIService _service;

            public CircleButtonActionList(IComponent component)
                : base(component)
            {
                // The component is expected to be a SiticoneCircleButton; any other type leaves
                // _control null, and then every getter below throws.
                _control = component as SiticoneCircleButton;

                // The service is looked up through the component's site, and the as-cast yields
                // null if the service is not there.
                _service = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Looks up a property descriptor by name on the live control, so the name must match a
            /// control property exactly. For example, Property("BorderThickness") returns the
            /// descriptor, while a misspelled name throws an ArgumentException whose parameter name
            /// is the requested string.
            /// </summary>
            private PropertyDescriptor Property(string propertyName)
            {
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(_control)[propertyName];

                if (descriptor != null)
                {
                    return descriptor;
                }

                throw new ArgumentException("Matching property not found!", propertyName);
            }

            /// <summary>
            /// Every getter reads the control directly, but every setter calls
            /// PropertyDescriptor.SetValue rather than assigning the property. The designer is
            /// notified of the change that way, which a plain assignment would skip.
            /// </summary>
            public Font Font
            {
                get { return _control.Font; }
                set { Property("Font").SetValue(_control, value); }
            }

            public string Text
            {
                get { return _control.Text; }
                set { Property("Text").SetValue(_control, value); }
            }

            public int BorderThickness
            {
                get { return _control.BorderThickness; }
                set { Property("BorderThickness").SetValue(_control, value); }
            }

            public DashStyle BorderStyle
            {
                get { return _control.BorderStyle; }
                set { Property("BorderStyle").SetValue(_control, value); }
            }

            public Color ForeColor
            {
                get { return _control.ForeColor; }
                set { Property("ForeColor").SetValue(_control, value); }
            }

            public Color FillColor
            {
                get { return _control.FillColor; }
                set { Property("FillColor").SetValue(_control, value); }
            }

            public Color BorderColor
            {
                get { return _control.BorderColor; }
                set { Property("BorderColor").SetValue(_control, value); }
            }

            public WinForms.Enums.ButtonMode ButtonMode
            {
                get { return _control.ButtonMode; }
                set { Property("ButtonMode").SetValue(_control, value); }
            }

            public bool Animated
            {
                get { return _control.Animated; }
                set { Property("Animated").SetValue(_control, value); }
            }

            public bool UseTransparentBackground
            {
                get { return _control.UseTransparentBackground; }
                set { Property("UseTransparentBackground").SetValue(_control, value); }
            }

            public bool IndicateFocus
            {
                get { return _control.IndicateFocus; }
                set { Property("IndicateFocus").SetValue(_control, value); }
            }

            /// <summary>
            /// In each item the first argument must equal a property name of this list, the second
            /// is the label shown, the third is the category heading the panel groups by, and the
            /// fourth is the hint text. Adding a property here without a matching public property
            /// above breaks the panel for that entry.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection()
                {
                    new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
                    new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."),
                    new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),
                    new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
                    new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."),
                    new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
                    new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."),
                    new DesignerActionPropertyItem("Animated", "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."),
                    new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", "The focus indicator."),
                    new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."),
                    new DesignerActionPropertyItem("ButtonMode", "ButtonMode", "Behaviour", "The type of Button. The control can act as a toggle button, radio button, or general button."),
                };
            }
        }
    }
}
