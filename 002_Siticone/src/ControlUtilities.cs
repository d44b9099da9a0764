/*
 * Declares an empty internal sealed class that has no members.
 */
using System.Windows.Forms;

internal sealed class ControlUtilities
{
}
