// Stand-in for the commercial Crownwood DotNetMagic library, written from the project's callers,
// built on the WinForms controls.
//
// The callers name these namespaces in using lines but use no type from them. Each holds one
// internal placeholder so that the namespace exists; being internal, none can clash with a
// WinForms type in a file that imports both.

namespace Crownwood.DotNetMagic.Common { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.Commands { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.ControlHelpers { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.Docking { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.Forms { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.Menus { internal static class NamespacePlaceholder { } }
namespace Crownwood.DotNetMagic.Resources { internal static class NamespacePlaceholder { } }
