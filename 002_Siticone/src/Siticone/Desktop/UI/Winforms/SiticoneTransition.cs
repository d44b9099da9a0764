/*
 * Exposes Animator as a toolbox component under this name and adds no members.
 */
namespace Siticone.Desktop.UI.WinForms
{
    using Siticone.Desktop.UI.AnimatorNS;
    using System.ComponentModel;

    [ToolboxItem(true)]
    [Description("A transition component, integrate beautiful control transitions in your applications.")]
    public class SiticoneTransition : Animator { }
}
