/*
 * Groups the fill color, border color, border radius and border thickness that describe one state
 * of a SiticoneCustomCheckBox, and the designer shows the group as an expandable sub-object. Every
 * setter stores its value and then calls UpdateParent. UpdateParent invalidates the linked
 * checkbox so that it repaints with the new values. While Parent is null, a change is only stored.
 * NotifyParentProperty on each property lets the designer refresh the owning property when a
 * sub-value changes.
 */
using System.Drawing;
using System.ComponentModel;

namespace Siticone.Desktop.UI.WinForms.Suite
{
    [System.ComponentModel.Description("An abstract class used to define various states within Siticone CheckBox.")]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomCheckBoxState
    {
        private SiticoneCustomCheckBox _parent;

        /// <summary>
        /// Hidden from the designer and never serialized, so this back-reference has to be set from
        /// code for repaints to happen.
        /// </summary>
        [System.ComponentModel.Browsable(false),
        System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never), 
        System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SiticoneCustomCheckBox Parent
        {
            get => _parent;
            set
            {
                if (_parent != value)
                    _parent = value;
            }
        }

        /// <summary>
        /// Invalidate queues a repaint instead of drawing at once, so several setters called in a
        /// row lead to a single redraw. The null-conditional call keeps a detached state from
        /// throwing.
        /// </summary>
        void UpdateParent() => Parent?.Invalidate();

        /// <summary>
        /// The converter uses ToString as the row text, so the collapsed entry shows no summary.
        /// </summary>
        public override string ToString() => string.Empty;

        private Color _fillColor;

        [System.ComponentModel.Description("Allows you to apply fill color of your checkbox by setting the color value."),
        System.ComponentModel.DefaultValue(typeof(Color), ""),
        System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always),
        System.ComponentModel.NotifyParentProperty(true),
        System.ComponentModel.Browsable(true)]
        public Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                UpdateParent();
            }
        }

        private Color _borderColor;

        [System.ComponentModel.Description("Allows you to set the checkbox border color."),
        System.ComponentModel.DefaultValue(typeof(Color), ""),
        System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always),
        System.ComponentModel.NotifyParentProperty(true),
        System.ComponentModel.Browsable(true)]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                UpdateParent();
            }
        }

        /// <summary>
        /// Starts at 0, meaning square corners.
        /// </summary>
        private int _borderRadius = 0;

        [System.ComponentModel.Description("Allows you to set the border radius of your checkbox hence defines the roundness of your checkbox."),
        System.ComponentModel.DefaultValue(typeof(int), ""),
        System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always),
        System.ComponentModel.NotifyParentProperty(true),
        System.ComponentModel.Browsable(true)]
        public int BorderRadius
        {
            get => _borderRadius;
            set
            {
                // Negative input is clamped, so -5 stores 0 while 8 stores 8.
                _borderRadius = value < 0 ? 0 : value;
                UpdateParent();
            }
        }

        /// <summary>
        /// Starts at 0.
        /// </summary>
        private int _borderThickness = 0;

        [System.ComponentModel.Description("Allows you to set the border thickness of your checkbox."),
        System.ComponentModel.DefaultValue(typeof(int), ""),
        System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always),
        System.ComponentModel.NotifyParentProperty(true),
        System.ComponentModel.Browsable(true)]
        public int BorderThickness
        {
            get => _borderThickness;
            set
            {
                // Unlike BorderRadius, the value is stored exactly as given, with no lower bound
                // applied here.
                _borderThickness = value;
                UpdateParent();
            }
        }
    }
}
