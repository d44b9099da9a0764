/// <summary>
/// The edge or corner of a control that a resize grabs; None when the pointer is on no edge.
/// </summary>
internal enum Anchors
{
    None = 0,
    Left,
    Right,
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
