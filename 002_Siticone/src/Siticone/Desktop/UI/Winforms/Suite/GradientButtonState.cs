/*
 * Adds a second fill color to ButtonState for gradient buttons. Setting it to a new value calls
 * the inherited InvalidateParent.
 */
using System.ComponentModel;
using System.Drawing;

namespace Siticone.Desktop.UI.WinForms.Suite {
    #region ButtonStates
    public class GradientButtonState : ButtonState {

        Color state_fillColor2;

        /// <summary>
        /// The second fill color in a gradient mode
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Color), "")]
        [Description("The second fill color in a gradient mode")]
        public virtual Color FillColor2 {
            get { return state_fillColor2; }
            set {
                // Equal values are ignored, so assigning the current color skips InvalidateParent.
                if (state_fillColor2 != value) { state_fillColor2 = value; InvalidateParent(); }
            }
        }

    }
    #endregion

}
