/*
 * Supplies the design-time smart-tag panel for SiticoneTrackBar. On first request the designer
 * builds one action list bound to the designed component. The list wraps several track bar
 * properties, reading them straight from the control and writing them through its property
 * descriptors so the host records each change. GetSortedActionItems decides which of those
 * wrappers the panel actually shows.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Siticone.Desktop.UI.WinForms;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Desktop.UI.Designer
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class TrackBarDesigner : ControlDesigner
    {
        /// <summary>
        /// Null until ActionLists is first read; after that the same single-list collection is
        /// reused for every read.
        /// </summary>
        DesignerActionListCollection actions;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (actions == null)
                {
                    actions = new DesignerActionListCollection();
                    actions.Add(new TrackBarActionList(this.Component));
                }

                return actions;
            }
        }
        public class TrackBarActionList : DesignerActionList
        {
            private SiticoneTrackBar control;
            private DesignerActionUIService designerActionUISvc;

            public TrackBarActionList(IComponent component) : base(component)
            {
                // Left null by the as-cast if the component is not a SiticoneTrackBar, and every
                // wrapper below dereferences it.
                this.control = component as SiticoneTrackBar;

                // Cache a reference to DesignerActionUIService so that the
                // DesignerActionList can be refreshed.
                this.designerActionUISvc =
                  GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }

            #region Helper methods

            /// <summary>
            /// Resolves the descriptor by exact property name and throws ArgumentException when
            /// none matches, so each setter's name string must track the control's property name.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop = TypeDescriptor.GetProperties(control)[propName];
                if (prop == null)
                    throw new ArgumentException("Matching property not found!", propName);
                else
                    return prop;
            }

            #endregion

            #region Public properties
            /// <summary>
            /// Written through PropertyDescriptor.SetValue so the design host is notified of the
            /// change and can undo and serialize it.
            /// </summary>
            public bool IndicateFocus
            {
                get { return control.IndicateFocus; }
                set { GetPropertyByName("IndicateFocus").SetValue(control, value); }
            }

            /// <summary>
            /// Value, Minimum and Maximum are each written through their own descriptor and passed
            /// to the control's setter unchanged, so any range check between them happens in the
            /// control.
            /// </summary>
            public Int32 Value
            {
                get { return control.Value; }
                set { GetPropertyByName("Value").SetValue(control, value); }
            }

            public Int32 Maximum
            {
                get { return control.Maximum; }
                set { GetPropertyByName("Maximum").SetValue(control, value); }
            }

            public Int32 Minimum
            {
                get { return control.Minimum; }
                set { GetPropertyByName("Minimum").SetValue(control, value); }
            }

            public Int32 LargeChange
            {
                get { return control.LargeChange; }
                set { GetPropertyByName("LargeChange").SetValue(control, value); }
            }

            public Int32 SmallChange
            {
                get { return control.SmallChange; }
                set { GetPropertyByName("SmallChange").SetValue(control, value); }
            }

            public System.Drawing.Color FillColor
            {
                get { return control.FillColor; }
                set { GetPropertyByName("FillColor").SetValue(control, (System.Drawing.Color)value); }
            }

            public System.Drawing.Color ThumbColor
            {
                get { return control.ThumbColor; }
                set { GetPropertyByName("ThumbColor").SetValue(control, (System.Drawing.Color)value); }
            }

            /// <summary>
            /// Style takes the TrackBarStyle enum, so the panel offers it as a drop-down of that
            /// enum's values.
            /// </summary>
            public TrackBarStyle Style
            {
                get { return control.Style; }
                set { GetPropertyByName("Style").SetValue(control, (TrackBarStyle)value); }
            }
            #endregion

            /// <summary>
            /// Only FillColor, ThumbColor, Style and IndicateFocus get items, so the other wrappers
            /// never appear in the panel. Items show in this order under the Design and Behaviour
            /// headings, and each first argument must match a property name on this list.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();

                items.Add(new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."));
                items.Add(new DesignerActionPropertyItem("ThumbColor", "ThumbColor", "Design", "The trackbar's thumb color."));
                items.Add(new DesignerActionPropertyItem("Style", "Style", "Design", "Gets or Sets the style of the trackbar."));
                items.Add(new DesignerActionPropertyItem("IndicateFocus", "IndicateFocus", "Behaviour", "If true, the focus feedback will be enabled, otherwise false."));

                return items;
            }

        }
    }
}
