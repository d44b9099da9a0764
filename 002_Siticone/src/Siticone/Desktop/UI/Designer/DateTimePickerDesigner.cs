/*
 * Supplies the design-time smart-tag panel for SiticoneDateTimePicker. The designer builds a
 * single action list the first time it is asked, holding a DateTimePickerActionList bound to the
 * component being designed. That action list mirrors chosen properties of the picker. Getters read
 * the control directly, while setters go through TypeDescriptor property descriptors.
 * GetSortedActionItems decides which of those mirrored properties the panel shows, in what order,
 * and under which category headings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Designer
{
    /// <summary>
    /// Code access security demand: callers of this designer are checked for the FullTrust
    /// permission set.
    /// </summary>
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class DateTimePickerDesigner : ControlDesigner
    {
        /// <summary>
        /// Cached action list collection; stays null until ActionLists is first read.
        /// </summary>
        private DesignerActionListCollection actionLists;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Building the collection only once means repeated requests from the panel reuse
                // the same DateTimePickerActionList instance instead of creating a new one each
                // time.
                if (actionLists == null)
                {
                    actionLists = new DesignerActionListCollection();
                    actionLists.Add(new DateTimePickerActionList(Component));
                }
                return actionLists;
            }
        }

        #region "ActionList"
        /// <summary>
        /// Each public property here pairs a direct read of the picker with a descriptor-based
        /// write, so the panel shows live values and edits travel the same route as Properties
        /// window edits.
        /// </summary>
        public class DateTimePickerActionList : DesignerActionList
        {
            private SiticoneDateTimePicker m_SiticoneDateTimePicker;
            private DesignerActionUIService designerService;

            public DateTimePickerActionList(IComponent component) : base(component)
            {
                // The as cast yields null when the component is not a SiticoneDateTimePicker, and
                // every accessor below would then throw a NullReferenceException on first use.
                this.m_SiticoneDateTimePicker = component as SiticoneDateTimePicker;
                // GetService asks the component's site for the service and returns null when the
                // host does not offer it.
                this.designerService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            /// <summary>
            /// Resolves a property by name through TypeDescriptor, so it finds the properties as
            /// the designer environment exposes them, not just by plain reflection; a misspelled
            /// name in a setter fails here with an ArgumentException naming that string.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop;
                prop = TypeDescriptor.GetProperties(m_SiticoneDateTimePicker)[propName];
                if (prop == null)
                    throw new ArgumentException("Matching property not found!", propName);
                return prop;
            }

            public Font Font
            {
                get { return m_SiticoneDateTimePicker.Font; }
                // Writing through PropertyDescriptor.SetValue rather than assigning to the control
                // lets the designer raise component change notifications, so the edit can be
                // undone and is serialized into the form's code. Every setter below follows this
                // pattern.
                set { GetPropertyByName("Font").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public int BorderRadius
            {
                get { return m_SiticoneDateTimePicker.BorderRadius; }
                set { GetPropertyByName("BorderRadius").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public int BorderThickness
            {
                get { return m_SiticoneDateTimePicker.BorderThickness; }
                set { GetPropertyByName("BorderThickness").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public System.Drawing.Drawing2D.DashStyle BorderStyle
            {
                get { return m_SiticoneDateTimePicker.BorderStyle; }
                set { GetPropertyByName("BorderStyle").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public Color ForeColor
            {
                get { return m_SiticoneDateTimePicker.ForeColor; }
                set { GetPropertyByName("ForeColor").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public Color FillColor
            {
                get { return m_SiticoneDateTimePicker.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public Color BorderColor
            {
                get { return m_SiticoneDateTimePicker.BorderColor; }
                set { GetPropertyByName("BorderColor").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public bool AutoRoundedCorners
            {
                get { return m_SiticoneDateTimePicker.AutoRoundedCorners; }
                set { GetPropertyByName("AutoRoundedCorners").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public bool Animated
            {
                get { return m_SiticoneDateTimePicker.Animated; }
                set { GetPropertyByName("Animated").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public bool UseTransparentBackground
            {
                get { return m_SiticoneDateTimePicker.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(m_SiticoneDateTimePicker, value); }
            }

            public bool IndicateFocus
            {
                get { return m_SiticoneDateTimePicker.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(m_SiticoneDateTimePicker, value); }
            }

            /// <summary>
            /// Exposed like the others, but a property only appears in the panel when
            /// GetSortedActionItems lists an item for it.
            /// </summary>
            public bool AutoSize
            {
                get { return m_SiticoneDateTimePicker.AutoSize; }
                set { GetPropertyByName("AutoSize").SetValue(m_SiticoneDateTimePicker, value); }
            }

            /// <summary>
            /// Items appear in the order listed, grouped under their category strings. Each item's
            /// first argument must exactly match a public property name on this class, because the
            /// panel binds to the action list's property by that name.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                return new DesignerActionItemCollection
                {
                new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
                new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Appearance", "The control's border color."),
                new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),
                new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
                new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."),
                new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
                new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."),
                new DesignerActionPropertyItem("Animated", "Animated", "Behaviour", "If true, the control will be animated while interacting with the mouse."),
                new DesignerActionPropertyItem("AutoRoundedCorners", "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically."),
                new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", "The focus indicator."),
                new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color.")
                };
            }
        }
        #endregion
    }
}
