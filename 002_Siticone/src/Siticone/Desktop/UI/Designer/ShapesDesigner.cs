/*
 * Supplies the Visual Studio smart-tag panel for SiticoneShapes controls at design time. The
 * designer lazily builds one action list for the selected component. That list's properties read
 * straight from the control but write through the control's PropertyDescriptor.
 * GetSortedActionItems then lays the properties out under headers. Each item's name must match one
 * of the list's public properties, because the panel binds items to them by name.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;
using System.Drawing.Drawing2D;
using Siticone.Desktop.UI.WinForms.Suite;
using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Designer
{
    /// <summary>
    /// Declarative security demand for full trust on callers. The designer host runs with that
    /// trust, so it has no effect on normal design-time use.
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class ShapesDesigner : ControlDesigner
    {
        /// <summary>
        /// The host may read this property many times. The collection is built on the first read
        /// and cached, so each read returns the same list bound to this designer's Component.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                if (_lists == null)
                {
                    _lists = new DesignerActionListCollection();
                    _lists.Add(new ShapeActionList(this.Component));
                }
                return _lists;
            }
        }
        private DesignerActionListCollection _lists;

        /// <summary>
        /// Wraps one SiticoneShapes instance so the smart-tag panel can show a selected subset of
        /// its properties. The panel reads and writes these wrapper properties, not the control's
        /// own.
        /// </summary>
        public class ShapeActionList : DesignerActionList
        {
            private DesignerActionUIService designerActionUISvc = null;
            /// <summary>
            /// Set by an "as" cast, so it is null when the component is not a SiticoneShapes. Every
            /// getter and GetPropertyByName dereference it.
            /// </summary>
            private SiticoneShapes control = null;

            public ShapeActionList(IComponent component) : base(component)
            {
                this.control = component as SiticoneShapes;
                this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;

            }

            /// <summary>
            /// Looks the property up on the live control through TypeDescriptor, so
            /// designer-filtered or shadowed descriptors are used, not raw reflection. A name that
            /// is misspelled or missing on the control raises ArgumentException with that name as
            /// the parameter name. The error surfaces only when that setter runs.
            /// </summary>
            private PropertyDescriptor GetPropertyByName(String propName)
            {
                PropertyDescriptor prop;
                prop = TypeDescriptor.GetProperties(control)[propName];
                if (null == prop)
                    throw new ArgumentException("Matching property not found!", propName);
                return prop;
            }

            /// <summary>
            /// Every setter below follows this pattern: it writes through
            /// PropertyDescriptor.SetValue instead of assigning the control property directly.
            /// SetValue raises the component-change notifications the designer relies on, so edits
            /// from the panel can be undone, mark the form dirty and are serialized into the
            /// designer-generated code.
            /// </summary>
            public int Zoom
            {
                get
                {
                    // Getters read the control directly. Reading raises no change notification, so
                    // the descriptor is not needed here.
                    return control.Zoom;
                }
                set
                {
                    GetPropertyByName("Zoom").SetValue(control, value);
                }
            }

            public Color FillColor
            {
                get
                {
                    return control.FillColor;
                }
                set
                {
                    GetPropertyByName("FillColor").SetValue(control, value);
                }
            }

            public Color BorderColor
            {
                get
                {
                    return control.BorderColor;
                }
                set
                {
                    GetPropertyByName("BorderColor").SetValue(control, value);
                }
            }

            public DashStyle BorderStyle
            {
                get
                {
                    return control.BorderStyle;
                }
                set
                {
                    GetPropertyByName("BorderStyle").SetValue(control, value);
                }
            }

            public int BorderThickness
            {
                get
                {
                    return control.BorderThickness;
                }
                set
                {
                    GetPropertyByName("BorderThickness").SetValue(control, value);
                }
            }
            public int RoundedRadius
            {
                get
                {
                    return control.RoundedRadius;
                }
                set
                {
                    GetPropertyByName("RoundedRadius").SetValue(control, value);
                }
            }

            /// <summary>
            /// The panel builds its editor from this wrapper property's descriptor, so the
            /// converter has to be declared here for RoundedEdges to be editable in the smart tag.
            /// An attribute on the control's own property is not used by the panel.
            /// </summary>
            [TypeConverter(typeof(RoundedEdgesTypeConverter))]
            public CustomizableEdges RoundedEdges
            {
                get
                {
                    return control.RoundedEdges;
                }
                set
                {
                    GetPropertyByName("RoundedEdges").SetValue(control, value);
                }
            }

            public LineCap LineEndCap
            {
                get
                {
                    return control.LineEndCap;
                }
                set
                {
                    GetPropertyByName("LineEndCap").SetValue(control, value);
                }
            }

            public LineCap LineStartCap
            {
                get
                {
                    return control.LineStartCap;
                }
                set
                {
                    GetPropertyByName("LineStartCap").SetValue(control, value);
                }
            }

            public int LineThickness
            {
                get
                {
                    return control.LineThickness;
                }
                set
                {
                    GetPropertyByName("LineThickness").SetValue(control, value);
                }
            }
            /// <summary>
            /// Orientation here is the System.Windows.Forms enum, pulled in by the using directives
            /// above.
            /// </summary>
            public Orientation LineOrientation
            {
                get
                {
                    return control.LineOrientation;
                }
                set
                {
                    GetPropertyByName("LineOrientation").SetValue(control, value);
                }
            }
            public int PolygonSides
            {
                get
                {
                    return control.PolygonSides;
                }
                set
                {
                    GetPropertyByName("PolygonSides").SetValue(control, value);
                }
            }

            public int PolygonSkip
            {
                get
                {
                    return control.PolygonSkip;
                }
                set
                {
                    GetPropertyByName("PolygonSkip").SetValue(control, value);
                }
            }

            /// <summary>
            /// Listed first in the panel because the other groups ("Rounded Shape", "Polygon
            /// Shape", "Line Shape") only affect certain values of this property.
            /// </summary>
            public ShapeType Shape
            {
                get
                {
                    return control.Shape;
                }
                set
                {
                    GetPropertyByName("Shape").SetValue(control, value);
                }
            }

            public FlipOrientation Flip
            {
                get
                {
                    return control.Flip;
                }
                set
                {
                    GetPropertyByName("Flip").SetValue(control, value);
                }
            }

            public float Rotate
            {
                get
                {
                    return control.Rotate;
                }
                set
                {
                    GetPropertyByName("Rotate").SetValue(control, value);
                }
            }

            public DashStyle LineStyle
            {
                get
                {
                    return control.LineStyle;
                }
                set
                {
                    GetPropertyByName("LineStyle").SetValue(control, value);
                }
            }

            public bool UseTransparentBackground
            {
                get
                {
                    return control.UseTransparentBackground;
                }
                set
                {
                    GetPropertyByName("UseTransparentBackground").SetValue(control, value);
                }
            }

            /// <summary>
            /// The panel shows items in the order added. Each property item's first argument must
            /// equal a public property name on this class, or the panel cannot bind it. The third
            /// argument is the category. Items are grouped under the header whose text equals that
            /// category, so "Design", "Rounded Shape", "Polygon Shape", "Line Shape" and
            /// "Behaviour" each pair one header with its properties. Wrapper properties left out of
            /// this collection never appear in the panel.
            /// </summary>
            public override DesignerActionItemCollection GetSortedActionItems()
            {
                DesignerActionItemCollection items = new DesignerActionItemCollection();
                items.Add(new DesignerActionHeaderItem("Design"));

                // An empty description string gives the item no tooltip text. Items with empty
                // descriptions in later groups get none either.
                items.Add(new DesignerActionPropertyItem("Shape",
                    "Shape",
                    "Design", 
                    ""));

                items.Add(new DesignerActionPropertyItem("FillColor",
                    "FillColor",
                    "Design",
                    "The BackColor that will fill the control."));

                items.Add(new DesignerActionPropertyItem("BorderColor",
                    "BorderColor",
                    "Design", 
                    "The control's border color."));

                items.Add(new DesignerActionPropertyItem("BorderStyle",
                    "BorderStyle",
                    "Design",
                    "The css-like style of the border. You can customize the border to meet your design needs."));

                items.Add(new DesignerActionPropertyItem("BorderThickness",
                    "BorderThickness",
                    "Design", 
                    "The border thickness. The higher the value, the thicker the border."));

                items.Add(new DesignerActionPropertyItem("Flip",
                    "Flip",
                    "Design", 
                    ""));

                // Rotate is a float, so the panel edits it with the default numeric text editor.
                // Only the control's own property decides which values it accepts.
                items.Add(new DesignerActionPropertyItem("Rotate",
                        "Rotate",
                        "Design", 
                        ""));

                items.Add(new DesignerActionPropertyItem("Zoom",
                    "Zoom",
                    "Design", 
                    ""));

                // A header only groups items whose category string matches its text exactly.
                // Renaming a header without renaming its items' category leaves those items
                // ungrouped.
                items.Add(new DesignerActionHeaderItem("Rounded Shape"));

                items.Add(new DesignerActionPropertyItem("RoundedRadius",
                    "RoundedRadius",
                    "Rounded Shape", 
                    ""));

                items.Add(new DesignerActionPropertyItem("RoundedEdges",
                    "RoundedEdges",
                    "Rounded Shape", 
                    ""));

                items.Add(new DesignerActionHeaderItem("Polygon Shape"));

                // PolygonSides and PolygonSkip are passed through unchecked. Range checks, if any,
                // happen in the control's own setters, and an exception thrown there surfaces from
                // SetValue into the designer.
                items.Add(new DesignerActionPropertyItem("PolygonSides",
                    "PolygonSides",
                    "Polygon Shape", 
                    ""));

                items.Add(new DesignerActionPropertyItem("PolygonSkip",
                    "PolygonSkip",
                    "Polygon Shape", 
                    ""));

                items.Add(new DesignerActionHeaderItem("Line Shape"));

                // Start and end caps are separate items, so each end of the line can take a
                // different System.Drawing.Drawing2D.LineCap.
                items.Add(new DesignerActionPropertyItem("LineEndCap",
                    "LineEndCap",
                    "Line Shape", 
                    ""));

                items.Add(new DesignerActionPropertyItem("LineStartCap",
                    "LineStartCap",
                    "Line Shape",
                    ""));

                items.Add(new DesignerActionPropertyItem("LineThickness",
                    "LineThickness",
                    "Line Shape", 
                    ""));

                items.Add(new DesignerActionPropertyItem("LineOrientation",
                    "LineOrientation",
                    "Line Shape", 
                    ""));

                items.Add(new DesignerActionPropertyItem("LineStyle",
                    "LineStyle",
                    "Line Shape",
                    ""));

                // The "Behaviour" category string must match this header text exactly, including
                // its spelling, for the transparency item to appear under it.
                items.Add(new DesignerActionHeaderItem("Behaviour"));

                items.Add(new DesignerActionPropertyItem("UseTransparentBackground",
                    "UseTransparentBackground",
                    "Behaviour", 
                    "If true, the background will allow a transparent color."));
                

                // A new collection is built on every call, so the panel is rebuilt from scratch
                // each time it refreshes.
                return items;
            }
        }
    }
}
