/// <summary>
/// What a drag moves: the form that holds the grabbed control, or the control itself.
/// </summary>
internal enum DragMode
{
    Form = 0,
    Control = 1
}
