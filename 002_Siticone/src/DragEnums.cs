/// <summary>
/// Identify what a drag moves (form or control) and along which axes.
/// </summary>
internal enum DragTargetType
{
    Form = 0,
    Control = 1
}

internal enum DragDirection
{
    Horizontal = 0,
    Vertical = 1,
    Both = 2
}
