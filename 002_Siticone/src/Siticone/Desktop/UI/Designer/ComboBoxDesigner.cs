/*
 * Provides the design-time smart-tag panel for SiticoneComboBox, following the same pattern as the
 * circle progress bar designer. A cached action list wraps the component, and its mirror
 * properties read the control directly and write through the control's property descriptors,
 * looked up by name. GetSortedActionItems picks which mirror properties show and under which
 * category. Besides colors and border settings, the panel exposes Font, StartIndex and the Items
 * collection, and Items has a collection editor attached so entries can be edited from the panel.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Siticone.Desktop.UI.Designer
{
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class ComboBoxDesigner : ControlDesigner
	{
		/// <summary>
		/// Holds the action lists once built, so every later request gets the same instance.
		/// </summary>
		private DesignerActionListCollection _actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (_actionLists == null)
				{
					// Built only on the first read; later reads return this collection and the
					// ComboBoxActionList inside it unchanged.
					_actionLists = new DesignerActionListCollection
					{
						new ComboBoxActionList(base.Component)
					};
				}
				return _actionLists;
			}
		}

		public class ComboBoxActionList : DesignerActionList
		{
			private SiticoneComboBox _control;

			private DesignerActionUIService _designerService;

			public Font Font
			{
				get
				{
					return _control.Font;
				}
				set
				{
					GetPropertyByName("Font").SetValue(_control, value);
				}
			}

			public int StartIndex
			{
				get
				{
					return _control.StartIndex;
				}
				set
				{
					GetPropertyByName("StartIndex").SetValue(_control, value);
				}
			}

			/// <summary>
			/// Names the string collection editor by type name, so the panel opens a list editor
			/// for Items rather than an inline field. The attribute sits on this mirror property
			/// because the panel reads the property's metadata from the action list, not from the
			/// control.
			/// </summary>
			[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design", typeof(UITypeEditor))]
			public ComboBox.ObjectCollection Items
			{
				get
				{
					return _control.Items;
				}
				set
				{
					// A replacement collection is written through the control's Items descriptor,
					// like every other setter here.
					GetPropertyByName("Items").SetValue(_control, value);
				}
			}

			public int BorderRadius
			{
				get
				{
					return _control.BorderRadius;
				}
				set
				{
					GetPropertyByName("BorderRadius").SetValue(_control, value);
				}
			}

			public int BorderThickness
			{
				get
				{
					return _control.BorderThickness;
				}
				set
				{
					GetPropertyByName("BorderThickness").SetValue(_control, value);
				}
			}

			public DashStyle BorderStyle
			{
				get
				{
					return _control.BorderStyle;
				}
				set
				{
					// Uses the GDI+ DashStyle enum, not the WinForms BorderStyle enum, so the
					// panel offers line patterns such as Solid or Dash.
					GetPropertyByName("BorderStyle").SetValue(_control, value);
				}
			}

			public Color ForeColor
			{
				get
				{
					return _control.ForeColor;
				}
				set
				{
					GetPropertyByName("ForeColor").SetValue(_control, value);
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

			public Color BorderColor
			{
				get
				{
					return _control.BorderColor;
				}
				set
				{
					GetPropertyByName("BorderColor").SetValue(_control, value);
				}
			}

			public bool AutoRoundedCorners
			{
				get
				{
					return _control.AutoRoundedCorners;
				}
				set
				{
					GetPropertyByName("AutoRoundedCorners").SetValue(_control, value);
				}
			}

			public ComboBoxActionList(IComponent component)
				: base(component)
			{
				// Expects a SiticoneComboBox; any other component leaves _control null, and then
				// no getter or setter here can reach a control.
				_control = component as SiticoneComboBox;
				_designerService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			}

			private PropertyDescriptor GetPropertyByName(string name)
			{
				// Looks up the name exactly as given; a property the control lacks gives null,
				// which is raised as an ArgumentException naming that property.
				PropertyDescriptor property = TypeDescriptor.GetProperties(_control)[name];
				if (property == null)
				{
					throw new ArgumentException("Matching property not found!", name);
				}
				return property;
			}

			public override DesignerActionItemCollection GetSortedActionItems()
			{
				// Entries are grouped under Common Tasks, Appearance and Behaviour, and Font,
				// Items and StartIndex come first. Each first argument must name a property of
				// this action list, or the panel has nothing to bind the entry to.
				return new DesignerActionItemCollection
				{
					new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
					new DesignerActionPropertyItem("Items", "Items", "Common Tasks", "The control's enumerated items as combo item list."),
					new DesignerActionPropertyItem("StartIndex", "StartIndex", "Common Tasks", "The starting or pre-selected index or position in the items list."),
					new DesignerActionPropertyItem("BorderRadius", "BorderRadius", "Appearance", "The curve angle of the control on all angles."),
					new DesignerActionPropertyItem("BorderThickness", "BorderThickness", "Appearance", "The border thickness. The higher the value, the thicker the border."),
					new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
					new DesignerActionPropertyItem("BorderColor", "BorderColor", "Appearance", "The control's border color."),
					new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
					new DesignerActionPropertyItem("FillColor", "FillColor", "Appearance", "The BackColor that will fill the control."),
					new DesignerActionPropertyItem("AutoRoundedCorners", "AutoRoundedCorners", "Behaviour", "If true, the border on the control is rounded off automatically.")
				};
			}
		}
	}
}
