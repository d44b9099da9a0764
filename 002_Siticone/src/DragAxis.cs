/// <summary>
/// The axes along which a drag may move its target.
/// </summary>
internal enum DragAxis
{
    Horizontal = 0,
    Vertical = 1,
    Both = 2
}
