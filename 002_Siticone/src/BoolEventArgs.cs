/*
 * Event arguments carrying one boolean, fixed at construction since the setter is private.
 */
using System;
using System.Windows.Forms;

internal class BoolEventArgs : EventArgs
{
    private bool _value;
    public BoolEventArgs(bool value) { Value = value; }
    public bool Value { get => _value; private set => _value = value; }
}
