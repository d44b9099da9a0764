/*
 * Gives the Windows Forms designer a smart-tag panel for SiticoneProgressIndicator, exposing its
 * progress color, auto-start and transparent-background settings. ActionLists creates one
 * ProgressIndicatorActionList on first use and caches it. The panel lists the items from
 * GetSortedActionItems and binds each one by name to the action list's matching property, which
 * reads from the control and writes through its PropertyDescriptor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Designer
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ProgressIndicatorDesigner : ControlDesigner
    {
        /// <summary>
        /// Null until ActionLists first runs; afterwards the same collection is returned.
        /// </summary>
        private DesignerActionListCollection _actionLists;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new ProgressIndicatorActionList(this.Component));
                }

                return _actionLists;
            }
        }

		public class ProgressIndicatorActionList : DesignerActionList
		{
            private SiticoneProgressIndicator progressIndicator;
            private DesignerActionUIService designerActionUISvc;

            public ProgressIndicatorActionList(IComponent component) : base(component)
            {
                progressIndicator = component as SiticoneProgressIndicator;
                designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            }


            /// <summary>
            /// Resolves a property of the indicator through TypeDescriptor. A name with no match
            /// throws ArgumentException, so a misspelt string here fails when the setter runs
            /// rather than at compile time.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(progressIndicator)[propName];

                if (property == null)
                    throw new ArgumentException("Matching property not found!", propName);

                return property;
            }
            public Color ProgressColor
            {
                get { return progressIndicator.ProgressColor; }
                set { GetPropertyByName("ProgressColor").SetValue(progressIndicator, value); }
            }
            public bool AutoStart
            {
                get { return progressIndicator.AutoStart; }
                // Writing through the descriptor rather than the control's property lets the
                // designer host see the change, as with ProgressColor and
                // UseTransparentBackground.
                set { GetPropertyByName("AutoStart").SetValue(progressIndicator, value); }
            }
            public bool UseTransparentBackground
            {
                get { return progressIndicator.UseTransparentBackground; }
                set { GetPropertyByName("UseTransparentBackground").SetValue(progressIndicator, value); }
            }

            /// <summary>
            /// Each item's member name must match one of this class's property names exactly.
            /// ProgressColor is grouped under Design and the other two under Behaviour, and they
            /// appear in the order they are added.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection propList = new DesignerActionItemCollection();
                propList.Add(new DesignerActionPropertyItem("ProgressColor", "ProgressColor", "Design", "Gets or sets the base color for the circles."));
                propList.Add(new DesignerActionPropertyItem("AutoStart", "AutoStart", "Behaviour", "Gets or sets a value indicating if the animation should start automatically."));
                propList.Add(new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color."));
                return propList;
            }
        }
    }
}
