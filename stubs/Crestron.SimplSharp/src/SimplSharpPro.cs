// Stand-in for the Crestron SIMPL#Pro namespaces that the SIMPL+ module imports and uses nothing from.
// Each marker type only makes its namespace exist.
namespace Crestron.SimplSharpPro
{
    internal static class NamespaceMarker
    {
    }
}

namespace Crestron.SimplSharpPro.CrestronThread
{
    internal static class NamespaceMarker
    {
    }
}

namespace Crestron.SimplSharpPro.Diagnostics
{
    internal static class NamespaceMarker
    {
    }
}

namespace Crestron.SimplSharpPro.DeviceSupport
{
    internal static class NamespaceMarker
    {
    }
}
