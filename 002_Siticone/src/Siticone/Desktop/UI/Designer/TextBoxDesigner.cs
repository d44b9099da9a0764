/*
 * Supplies the design-time smart-tag panel for SiticoneTextBox. On first request the designer
 * builds one action list bound to the component being designed. That list exposes a set of the
 * control's properties as wrappers: the getters read the control directly, and the setters route
 * through the control's property descriptors. GetSortedActionItems then picks which wrappers
 * appear in the panel, in what order and under which category headings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Siticone.Desktop.UI.WinForms;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Desktop.UI.Designer
{
    /// <summary>
    /// Code access security demand: callers must hold the FullTrust permission set to use this
    /// designer.
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class TextBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached action-list collection; stays null until ActionLists is first read, and the same
        /// instance is returned on every later read.
        /// </summary>
        DesignerActionListCollection actions;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // On first read this builds a collection holding a single TextBoxActionList for
                // the designed component. Later reads return the cached collection, so the panel
                // keeps working against the same list object.
                if (actions == null)
                {
                    actions = new DesignerActionListCollection();
                    actions.Add(new TextBoxActionList(this.Component));
                }

                return actions;
            }
        }
        /// <summary>
        /// Backs the smart-tag panel: each public property here mirrors a SiticoneTextBox property
        /// of the same name. The panel binds to these wrappers by the name strings given in
        /// GetSortedActionItems.
        /// </summary>
        public class TextBoxActionList : DesignerActionList
        {
            private SiticoneTextBox control;
            private DesignerActionUIService designerActionUISvc;

            public TextBoxActionList(IComponent component) : base(component)
            {
                // The as-cast leaves control null when the component is not a SiticoneTextBox, and
                // every wrapper below dereferences it, so the list relies on the designer being
                // attached only to that control.
                this.control = component as SiticoneTextBox;

                // Cache a reference to DesignerActionUIService so that the
                // DesignerActionList can be refreshed.
                this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            #region Helper methods

            /// <summary>
            /// Looks the property up by exact name through TypeDescriptor. A name with no match,
            /// such as a misspelt string in a setter, throws ArgumentException instead of returning
            /// null.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(control)[propName];
                if (prop == null) throw new ArgumentException("Matching property not found!", propName);
                return prop;
            }

            #endregion

            #region Public properties
            /// <summary>
            /// Setters write through PropertyDescriptor.SetValue rather than assigning to the
            /// control directly, so the host's component-change service sees each edit and can
            /// record it for undo and code serialization. Getters read the control directly because
            /// reading needs no notification.
            /// </summary>
            public Font Font
            {
                get { return control.Font; }
                set { GetPropertyByName("Font").SetValue(control, value); }
            }

            /// <summary>
            /// MultilineStringEditor lets the panel edit Text as multi-line input instead of in a
            /// single-line box.
            /// </summary>
            [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design",
                    typeof(System.Drawing.Design.UITypeEditor))]
            public String Text
            {
                get { return control.Text; }
                set { GetPropertyByName("Text").SetValue(control, (String)value); }
            }

            public System.Int32 BorderRadius
            {
                get { return control.BorderRadius; }
                set { GetPropertyByName("BorderRadius").SetValue(control, (System.Int32)value); }
            }

            public System.Int32 BorderThickness
            {
                get { return control.BorderThickness; }
                set { GetPropertyByName("BorderThickness").SetValue(control, (System.Int32)value); }
            }

            public System.Drawing.Drawing2D.DashStyle BorderStyle
            {
                get { return control.BorderStyle; }
                set { GetPropertyByName("BorderStyle").SetValue(control, (System.Drawing.Drawing2D.DashStyle)value); }
            }

            public System.Drawing.Color ForeColor
            {
                get { return control.ForeColor; }
                set { GetPropertyByName("ForeColor").SetValue(control, (System.Drawing.Color)value); }
            }

            public System.Drawing.Color FillColor
            {
                get { return control.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(control, (System.Drawing.Color)value); }
            }

            public System.Drawing.Color BorderColor
            {
                get { return control.BorderColor; }
                set { GetPropertyByName("BorderColor").SetValue(control, (System.Drawing.Color)value); }
            }

            public System.Boolean AutoRoundedCorners
            {
                get { return control.AutoRoundedCorners; }
                set { GetPropertyByName("AutoRoundedCorners").SetValue(control, (System.Boolean)value); }
            }

            public System.Boolean Animated
            {
                get { return control.Animated; }
                set { GetPropertyByName("Animated").SetValue(control, (System.Boolean)value); }
            }

            /// <summary>
            /// Same multi-line editor as Text, applied to the placeholder string.
            /// </summary>
            [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design",
        typeof(System.Drawing.Design.UITypeEditor))]
            public System.String PlaceholderText
            {
                get { return control.PlaceholderText; }
                set { GetPropertyByName("PlaceholderText").SetValue(control, (System.String)value); }
            }

            public System.Drawing.Color PlaceholderForeColor
            {
                get { return control.PlaceholderForeColor; }
                set { GetPropertyByName("PlaceholderForeColor").SetValue(control, (System.Drawing.Color)value); }
            }
            #endregion

            /// <summary>
            /// The panel shows items in the order they are added here, grouped under the category
            /// given as the third argument. The first argument must equal a public property name on
            /// this list, so renaming a wrapper also means changing its string here.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();

                items.Add(new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."));
                items.Add(new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."));
                items.Add(new DesignerActionPropertyItem("PlaceholderText", "PlaceholderText", "Common Tasks", "The control's placeholder text."));
                items.Add(new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Appearance", "The curve angle of the control on all angles."));
                items.Add(new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."));
                items.Add(new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."));
                items.Add(new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."));
                items.Add(new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."));
                items.Add(new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."));
                items.Add(new DesignerActionPropertyItem("PlaceholderForeColor", "PlaceholderForeColor", "Appearance", "The control's placeholder text ForeColor."));
                items.Add(new DesignerActionPropertyItem("Animated", "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."));
                items.Add(new DesignerActionPropertyItem("AutoRoundedCorners", "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically."));

                return items;
            }

        }
    }
}
