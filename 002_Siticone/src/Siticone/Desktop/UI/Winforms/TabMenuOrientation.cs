namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// The side of a <see cref="SiticoneTabControl"/> that holds its tab buttons. Each value equals
    /// the <see cref="System.Windows.Forms.TabAlignment"/> of that side.
    /// </summary>
    public enum TabMenuOrientation
    {
        HorizontalTop = System.Windows.Forms.TabAlignment.Top,
        HorizontalBottom = System.Windows.Forms.TabAlignment.Bottom,
        VerticalLeft = System.Windows.Forms.TabAlignment.Left,
        VerticalRight = System.Windows.Forms.TabAlignment.Right
    }
}
