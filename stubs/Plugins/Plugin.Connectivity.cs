// Stand-in for the Plugin.Connectivity package: CrossConnectivity.Current.IsConnected. The machine counts as
// connected when one of its network interfaces is up; loopback counts, since the server stand-in runs there.
// CrossConnectivity.Offline lets a test take the app offline.
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        /// <summary>
        /// Not in the package; while true, IsConnected reports false.
        /// </summary>
        public static bool Offline { get; set; }

        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected =>
            !CrossConnectivity.Offline
            && NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up);
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
