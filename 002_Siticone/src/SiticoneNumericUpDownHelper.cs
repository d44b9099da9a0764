using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Siticone.Desktop.UI.WinForms.Enums;
using Siticone.Desktop.UI.WinForms.Suite;

[ToolboxItem(false)]
internal class SiticoneNumericUpDownHelper : NumericUpDown
{
    #region Inaccessible Members

    private bool isHovered;

    /// <summary>
    /// Gets a value that indicates whether the <see cref="Siticone.Desktop.UI.WinForms.SiticoneNumericUpDown"/> is currently in design mode.
    /// </summary>
    [Browsable(false)]
    [Description("Gets a value that indicates whether the Component is currently in design mode.")]
    public bool IsDesignMode => DesignMode;

    #region Interaction Events

    /// <summary>
    /// Delegate for an interaction event.
    /// </summary>
    /// <param name="state">State of the interaction.</param>
    public delegate void InteractionEventHandler(bool state);

    public event InteractionEventHandler HelperRaiseInteractionEvent;

    /// <summary>
    /// Used internally to ensure that <see cref="HelperRaiseInteractionEvent"/> is fired properly when able.
    /// </summary>
    /// <param name="state">State of the interaction.</param>
    protected virtual void OnHelperRaiseInteractionEvent(bool state)
    {
        if (HelperRaiseInteractionEvent != null)
        {
            HelperRaiseInteractionEvent(state);
        }
    }

    #endregion

    #region Mouse Events

    /// <summary>
    /// Raises the <see cref="Control.MouseDown"/> event.
    /// </summary>
    /// <param name="e">An <see cref="MouseEventArgs"/> that contains the event data.</param>
    [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Far too intensive for minute value.")]
    protected override void OnMouseDown(MouseEventArgs e)
    {
        isHovered = true;
        mouseState = MouseState.DOWN;

        base.OnMouseDown(e);
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseUp"/> event.
    /// </summary>
    /// <param name="e">An <see cref="MouseEventArgs"/> that contains the event data.</param>
    [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Far too intensive for minute value.")]
    protected override void OnMouseUp(MouseEventArgs e)
    {
        mouseState = isHovered ? MouseState.HOVER : MouseState.OUT;

        base.OnMouseUp(e);
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseEnter"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnMouseEnter(EventArgs e)
    {
        isHovered = true;
        mouseState = MouseState.HOVER;

        base.OnMouseEnter(e);
    }

    /// <summary>
    /// Raises the <see cref="Control.MouseLeave"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnMouseLeave(EventArgs e)
    {
        isHovered = false;
        mouseState = MouseState.OUT;

        base.OnMouseLeave(e);
    }
    #endregion

    #region Focus

    /// <summary>
    /// Raises the <see cref="Control.LostFocus"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", Justification = "Far too intensive for minute value.")]
    protected override void OnLostFocus(EventArgs e)
    {
        isHovered = false;
        mouseState = MouseState.OUT;

        base.OnLostFocus(e);
        OnHelperRaiseInteractionEvent(false);
    }

    /// <summary>
    /// Raises the <see cref="Control.GotFocus"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);

        OnHelperRaiseInteractionEvent(true);
    }

    #endregion

    #region InteractionManager
    internal MouseState mouseState = MouseState.OUT;
    #endregion

    #endregion
}
