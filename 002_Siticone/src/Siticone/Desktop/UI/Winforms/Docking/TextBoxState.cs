/*
 * Groups the fore, placeholder, fill and border colors for one visual state of a SiticoneTextBox,
 * so the designer can edit them as one expandable property. Each color setter stores the value and
 * then asks the owning text box to repaint. Parent must therefore be set before a color change
 * shows on screen.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Docking
{
  [TypeConverter(typeof(ExpandableObjectConverter))]
  [DebuggerStepThrough]
  [Description("")]
  public class TextBoxState
  {
    private SiticoneTextBox parent;
    private Color foreColor;
    private Color placeholderForeColor;
    private Color fillColor;
    private Color borderColor;

    [Browsable(false)]
    public SiticoneTextBox Parent
    {
      get => parent;
      set => parent = value;
    }

    /// <summary>
    /// Returns an empty string so the collapsed row in the property grid shows no summary beside
    /// the expander.
    /// </summary>
    public override string ToString() => string.Empty;

    /// <summary>
    /// Without a Parent, the setters only store the value and nothing is redrawn.
    /// </summary>
    private void InvalidateParent()
    {
      if (Parent == null)
        return;
      Parent.Invalidate();
    }

    [EditorBrowsable(EditorBrowsableState.Always)]
    [Description("The textbox ForeColor")]
    [Browsable(true)]
    [NotifyParentProperty(true)]
    [DefaultValue(typeof (Color), "")]
    public Color ForeColor
    {
      get => foreColor;
      set { foreColor = value; InvalidateParent(); }
    }

    [NotifyParentProperty(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DefaultValue(typeof (Color), "")]
    [Description("The textbox Placeholder ForeColor")]
    [Browsable(true)]
    public Color PlaceholderForeColor
    {
      get => placeholderForeColor;
      set { placeholderForeColor = value; InvalidateParent(); }
    }

    [Browsable(true)]
    [DefaultValue(typeof (Color), "")]
    [NotifyParentProperty(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Description("The textbox fill color")]
    public Color FillColor
    {
      get => fillColor;
      set { fillColor = value; InvalidateParent(); }
    }

    [EditorBrowsable(EditorBrowsableState.Always)]
    [NotifyParentProperty(true)]
    [Browsable(true)]
    [DefaultValue(typeof (Color), "")]
    [Description("The textbox border color")]
    public Color BorderColor
    {
      get => borderColor;
      set { borderColor = value; InvalidateParent(); }
    }
  }
}
