/*
 * Supplies the smart-tag panel that the Windows Forms designer shows for a SiticoneCheckBox.
 * ActionLists builds one CheckBoxActionList around the designed component. That list exposes flat
 * proxy properties. Each proxy reads straight from the control or from its CheckedState or
 * UncheckedState object. Each proxy writes through a TypeDescriptor property descriptor, so the
 * designer's property machinery sees the edit. GetSortedActionItems turns the proxy names into
 * panel entries grouped by category.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Designer
{
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class CheckBoxDesigner : ControlDesigner
	{
		/// <summary>
		/// Created on the first read of ActionLists and reused afterwards, so every request gets
		/// the same collection and the same action list.
		/// </summary>
		private DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Lazy creation means Component is only read once the designer asks for actions,
				// by which point the designer has been initialized with its component.
				if (actionLists == null)
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new CheckBoxActionList(Component));
				}
				return actionLists;
			}
		}
		public class CheckBoxActionList : DesignerActionList
		{
			private SiticoneCheckBox checkBox;
			private DesignerActionUIService designerActionUISvc;
			
			public CheckBoxActionList(IComponent component) : base(component)
			{
				// The `as` cast yields null for any other component type, and every proxy below
				// dereferences checkBox, so this list only works when attached to a
				// SiticoneCheckBox.
				checkBox = component as SiticoneCheckBox;
				designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
			}

			/// <summary>
			/// Finds a public property on the check box by its exact name. A misspelled or missing
			/// name throws ArgumentException, with the name passed as the parameter name, instead
			/// of returning null.
			/// </summary>
			private PropertyDescriptor property(string propName)
			{
				var prop = TypeDescriptor.GetProperties(checkBox)[propName];
				if (prop == null)
				{
					throw new ArgumentException("Matching property not found!", propName);
				}
				return prop;
			}
			
			/// <summary>
			/// Same lookup on an arbitrary object. It is needed for the state sub-objects, whose
			/// BorderColor, FillColor and similar properties are not properties of the check box
			/// itself.
			/// </summary>
			private PropertyDescriptor property(string propName, object component)
			{
				var prop = TypeDescriptor.GetProperties(component)[propName];
				if (prop == null)
				{
					throw new ArgumentException("Matching property not found!", propName);
				}
				return prop;
			}

			/// <summary>
			/// Getters read the control directly. Setters go through the descriptor's SetValue
			/// rather than plain assignment, which lets designer services observe the change.
			/// </summary>
			public bool Checked
			{
				get
				{
					return checkBox.Checked;
				}
				set
				{
					property("Checked").SetValue(checkBox, value);
				}
			}
			
			public Font Font
			{
				get
				{
					return checkBox.Font;
				}
				set
				{
					property("Font").SetValue(checkBox, value);
				}
			}
			
			public string Text
			{
				get
				{
					return checkBox.Text;
				}
				set
				{
					property("Text").SetValue(checkBox, value);
				}
			}
			
			public Color ForeColor
			{
				get
				{
					return checkBox.ForeColor;
				}
				set
				{
					property("ForeColor").SetValue(checkBox, value);
				}
			}
			
			public Color CheckMarkColor
			{
				get
				{
					return checkBox.CheckMarkColor;
				}
				set
				{
					property("CheckMarkColor").SetValue(checkBox, value);
				}
			}
			
			public DashStyle BorderStyle
			{
				get
				{
					return checkBox.BorderStyle;
				}
				set
				{
					property("BorderStyle").SetValue(checkBox, value);
				}
			}
			
			/// <summary>
			/// Both the descriptor lookup and SetValue target checkBox.CheckedState. Passing the
			/// check box itself there would not find a BorderColor property of the state object.
			/// </summary>
			public Color CheckedStateBorderColor
			{
				get
				{
					return checkBox.CheckedState.BorderColor;
				}
				set
				{
					property("BorderColor", checkBox.CheckedState).SetValue(checkBox.CheckedState, value);
				}
			}
			
			public Color CheckedStateFillColor
			{
				get
				{
					return checkBox.CheckedState.FillColor;
				}
				set
				{
					property("FillColor", checkBox.CheckedState).SetValue(checkBox.CheckedState, value);
				}
			}
			
			public int CheckedStateBorderThickness
			{
				get
				{
					return checkBox.CheckedState.BorderThickness;
				}
				set
				{
					property("BorderThickness", checkBox.CheckedState).SetValue(checkBox.CheckedState, value);
				}
			}
			
			/// <summary>
			/// GetSortedActionItems refers to this property by the exact string
			/// "CheckedStateBorderBorderRadius". Renaming it requires changing that string too, or
			/// the panel entry cannot bind.
			/// </summary>
			public int CheckedStateBorderBorderRadius
			{
				get
				{
					return checkBox.CheckedState.BorderRadius;
				}
				set
				{
					property("BorderRadius", checkBox.CheckedState).SetValue(checkBox.CheckedState, value);
				}
			}

			/// <summary>
			/// The Unchecked proxies mirror the Checked ones but operate on the UncheckedState
			/// object.
			/// </summary>
			public Color UncheckedStateBorderColor
			{
				get
				{
					return checkBox.UncheckedState.BorderColor;
				}
				set
				{
					property("BorderColor", checkBox.UncheckedState).SetValue(checkBox.UncheckedState, value);
				}
			}
			
			public Color UncheckedStateFillColor
			{
				get
				{
					return checkBox.UncheckedState.FillColor;
				}
				set
				{
					property("FillColor", checkBox.UncheckedState).SetValue(checkBox.UncheckedState, value);
				}
			}
			
			public int UncheckedStateBorderThickness
			{
				get
				{
					return checkBox.UncheckedState.BorderThickness;
				}
				set
				{
					property("BorderThickness", checkBox.UncheckedState).SetValue(checkBox.UncheckedState, value);
				}
			}
			
			public int UncheckedStateBorderRadius
			{
				get
				{
					return checkBox.UncheckedState.BorderRadius;
				}
				set
				{
					property("BorderRadius", checkBox.UncheckedState).SetValue(checkBox.UncheckedState, value);
				}
			}

			/// <summary>
			/// Every DesignerActionPropertyItem's first argument must equal one of the public proxy
			/// property names above, since the panel binds to them by name. The second argument is
			/// the label shown, the third is the category, and the fourth is the description. A
			/// header item labels the entries that follow it, which here share its category text,
			/// so "Checked" and "Unchecked" each introduce four state entries. The items are built
			/// anew on each call, in the listed order.
			/// </summary>
			public override DesignerActionItemCollection GetSortedActionItems()
			{
				return new DesignerActionItemCollection{
					//Other Properties
					new DesignerActionPropertyItem("Font", "Font", "Common Tasks", "The font used to display text in the control."),
					new DesignerActionPropertyItem("Text", "Text", "Common Tasks", "The control's text."),
					new DesignerActionPropertyItem("BorderStyle", "BorderStyle", "Appearance", "The css-like style of the border. You can customize the border to meet your design needs."),
					new DesignerActionPropertyItem("CheckMarkColor", "CheckMarkColor", "Appearance", "Allows you to define the color of the tick icon of the checkbox."),
					new DesignerActionPropertyItem("ForeColor", "ForeColor", "Appearance", "The foreground color of this control, which is used to display text."),
					new DesignerActionHeaderItem("Checked"),
					new DesignerActionPropertyItem("CheckedStateBorderColor", "BorderColor", "Checked", "The control's border color."),
					new DesignerActionPropertyItem("CheckedStateBorderBorderRadius", "BorderRadius", "Checked", "The curve angle of the control on all angles."),
					new DesignerActionPropertyItem("CheckedStateBorderThickness", "BorderThickness", "Checked", "The border thickness. The higher the value, the thicker the border."),
					new DesignerActionPropertyItem("CheckedStateFillColor", "FillColor", "Checked", "The BackColor that will fill the control."),
					new DesignerActionHeaderItem("Unchecked"),
					new DesignerActionPropertyItem("UncheckedStateBorderColor", "BorderColor", "Unchecked", "The control's border color."),
					new DesignerActionPropertyItem("UncheckedStateBorderRadius", "BorderRadius", "Unchecked", "The curve angle of the control on all angles."),
					new DesignerActionPropertyItem("UncheckedStateBorderThickness", "BorderThickness", "Unchecked", "The border thickness. The higher the value, the thicker the border."),
					new DesignerActionPropertyItem("UncheckedStateFillColor", "FillColor", "Unchecked", "The BackColor that will fill the control."),
					//Behaviour Properties
					new DesignerActionPropertyItem("Checked", "Checked", "Behaviour", "The properties that will be applied when the control is checked."),
				};
			}
		}
	}
}
