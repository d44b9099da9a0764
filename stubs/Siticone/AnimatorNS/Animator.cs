// Stand-in for the outside transition engine that SiticoneTransition derives from. Only what
// SiticoneTransition needs: a component that can be placed on a form. No animation is rebuilt.
using System.ComponentModel;

namespace Siticone.Desktop.UI.AnimatorNS
{
    public class Animator : Component
    {
    }
}
