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
        private DesignerActionListCollection actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new GradientButtonActionList(this.Component));
                }
                return actionLists;
            }
        }

        public class GradientButtonActionList : DesignerActionList
        {
            private SiticoneGradientButton p1type;
            private DesignerActionUIService designerActionUISvc = null;

            // Constructor receives the control being designed and calls the base class constructor.
            public GradientButtonActionList(IComponent component)
                  : base(component)
            {
                p1type = component as SiticoneGradientButton;
                designerActionUISvc = GetService(typeof(
                DesignerActionUIService)) as DesignerActionUIService;
            }

            private System.ComponentModel.PropertyDescriptor GetPropertyByName(String propName)

            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(p1type)[propName];
                if (prop == null)
                    throw new ArgumentException("Matching property not found!",
                                                propName);

                return prop;
            }

            public LinearGradientMode GradientMode
            {
                get { return p1type.GradientMode; }
                set { GetPropertyByName("GradientMode").SetValue(p1type, value); }
            }



            public Font Font
            {
                get { return p1type.Font; }
                set { GetPropertyByName("Font").SetValue(p1type, value); }
            }

            public string Text
            {
                get { return p1type.Text; }
                set { GetPropertyByName("Text").SetValue(p1type, value); }
            }

            public int BorderRadius
            {
                get { return p1type.BorderRadius; }
                set { GetPropertyByName("BorderRadius").SetValue(p1type, value); }
            }

            public int BorderThickness
            {
                get { return p1type.BorderThickness; }
                set { GetPropertyByName("BorderThickness").SetValue(p1type, value); }
            }


            public DashStyle BorderStyle
            {
                get { return p1type.BorderStyle; }
                set { GetPropertyByName("BorderStyle").SetValue(p1type, value); }
            }

            public Color ForeColor
            {
                get { return p1type.ForeColor; }
                set { GetPropertyByName("ForeColor").SetValue(p1type, value); }
            }

            public Color FillColor
            {
                get { return p1type.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(p1type, value); }

            }

            public Color FillColor2
            {
                get { return p1type.FillColor2; }
                set { GetPropertyByName("FillColor2").SetValue(p1type, value); }
            }


            public Color BorderColor
            {
                get { return p1type.BorderColor; }
                set { GetPropertyByName("BorderColor").SetValue(p1type, value); }
            }

            public ButtonMode ButtonMode
            {
                get { return p1type.ButtonMode; }
                set { GetPropertyByName("ButtonMode").SetValue(p1type, value); }
            }
            public bool AutoRoundedCorners
            {
                get { return p1type.AutoRoundedCorners; }
                set { GetPropertyByName("AutoRoundedCorners").SetValue(p1type, value); }
            }

            public bool Animated
            {
                get { return p1type.Animated; }
                set { GetPropertyByName("Animated").SetValue(p1type, value); }
            }

            public bool UseTransparentBackground
            {
                get { return p1type.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(p1type, value); }
            }


            public bool IndicateFocus
            {
                get { return p1type.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(p1type, value); }
            }

            public bool AutoSize
            {
                get { return p1type.DefaultAutoSize; }
                set { GetPropertyByName("DefaultAutoSize").SetValue(p1type, value); }
            }

            public override DesignerActionItemCollection GetSortedActionItems()
            {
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
