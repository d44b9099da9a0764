/*
 * Supplies the design-time smart-tag panel for SiticoneCircleProgressBar. The designer builds one
 * action list around the selected component. That list has mirror properties: their getters read
 * the control directly, and their setters look up the control's own property descriptor by name
 * and write through it. GetSortedActionItems then picks which mirror properties appear in the
 * panel and under which category, so each item's first argument must match a public property of
 * the action list.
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
	/// Callers must hold full trust for this designer to be used.
	/// </summary>
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class CircleProgressBarDesigner : ControlDesigner
	{
		/// <summary>
		/// Cached collection, built on the first read of ActionLists and reused afterwards.
		/// </summary>
		private DesignerActionListCollection _actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (_actionLists == null)
				{
					// Assigns the new collection to the field and the local at once, so the cache
					// is already filled when the list is added.
					DesignerActionListCollection designerActionListCollection = _actionLists = new DesignerActionListCollection();
					designerActionListCollection.Add(new CircleProgressBarActionList(base.Component));
				}
				return _actionLists;
			}
		}

		public class CircleProgressBarActionList : DesignerActionList
		{
			private SiticoneCircleProgressBar _control;

			private DesignerActionUIService _designerService;

			public int Value
			{
				get
				{
					return _control.Value;
				}
				set
				{
					// Writes through the control's property descriptor instead of assigning
					// _control.Value, which is the same path the Properties window uses.
					GetPropertyByName("Value").SetValue(_control, value);
				}
			}

			public int Maximum
			{
				get
				{
					return _control.Maximum;
				}
				set
				{
					GetPropertyByName("Maximum").SetValue(_control, value);
				}
			}

			public int Minimum
			{
				get
				{
					return _control.Minimum;
				}
				set
				{
					GetPropertyByName("Minimum").SetValue(_control, value);
				}
			}

			public Color FillColor
			{
				get
				{
					return _control.FillColor;
				}
				set
				{
					GetPropertyByName("FillColor").SetValue(_control, value);
				}
			}

			public Color ProgressColor
			{
				get
				{
					return _control.ProgressColor;
				}
				set
				{
					GetPropertyByName("ProgressColor").SetValue(_control, value);
				}
			}

			public Color ProgressColor2
			{
				get
				{
					return _control.ProgressColor2;
				}
				set
				{
					GetPropertyByName("ProgressColor2").SetValue(_control, value);
				}
			}

			public bool Backwards
			{
				get
				{
					return _control.Backwards;
				}
				set
				{
					GetPropertyByName("Backwards").SetValue(_control, value);
				}
			}

			public bool UseTransparentBackground
			{
				get
				{
					return _control.UseTransparentBackground;
				}
				set
				{
					GetPropertyByName("UseTransparentBackground").SetValue(_control, value);
				}
			}

			public CircleProgressBarActionList(IComponent component)
				: base(component)
			{
				// Expects a SiticoneCircleProgressBar; for any other component the cast leaves
				// _control null and the mirror properties cannot reach a control.
				_control = component as SiticoneCircleProgressBar;
				_designerService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			}

			private PropertyDescriptor GetPropertyByName(string name)
			{
				// Looks up the property by exact name on the control's descriptor collection; an
				// unknown name gives null, which becomes an ArgumentException with the name as the
				// parameter name.
				PropertyDescriptor property = TypeDescriptor.GetProperties(_control)[name];
				if (property == null)
				{
					throw new ArgumentException("Matching property not found!", name);
				}
				return property;
			}

			public override DesignerActionItemCollection GetSortedActionItems()
			{
				// The panel shows these entries grouped by their third argument (Design, Progress,
				// Behaviour), with descriptions taken from the fourth.
				return new DesignerActionItemCollection
				{
					new DesignerActionPropertyItem("FillColor", "FillColor", "Design", "The BackColor that will fill the control."),
					new DesignerActionPropertyItem("ProgressColor", "ProgressColor", "Design", "The progress bar color."),
					new DesignerActionPropertyItem("ProgressColor2", "ProgressColor2", "Design", "The progress bar second color in a gradient mode."),
					new DesignerActionPropertyItem("Minimum", "Minimum", "Progress", "The control's minimum value."),
					new DesignerActionPropertyItem("Maximum", "Maximum", "Progress", "The control's maximum value."),
					new DesignerActionPropertyItem("Backwards", "Backwards", "Behaviour", "If true, the control will progress in a backward direction."),
					new DesignerActionPropertyItem("UseTransparentBackground", "UseTransparentBackground", "Behaviour", "If true, the background will allow a transparent color.")
				};
			}
		}
	}
}
