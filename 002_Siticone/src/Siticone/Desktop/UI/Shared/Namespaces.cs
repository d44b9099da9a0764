// SiticonePictureBox.cs names these namespaces in its using directives but uses no type from them;
// they are declared here so that those directives resolve.
namespace Siticone.Desktop.UI.Shared
{
}

namespace Siticone.Desktop.UI.Shared.Serialization
{
}
