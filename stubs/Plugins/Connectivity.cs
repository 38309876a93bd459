// Stand-in for Plugin.Connectivity (CrossConnectivity): reports this machine's network.
// RALBETO_NETWORK=up|down overrides; otherwise NetworkInterface.GetIsNetworkAvailable().
// ConnectionTypes come from the interfaces that are up (Ethernet -> Desktop, Wireless80211 -> WiFi,
// Ppp/Wwan -> Cellular, anything else, loopback included, -> Other; loopback listed last) and the
// list is empty when not connected. The enum keeps the plugin's order, so Cellular = 0 and
// FirstOrDefault() on an empty list gives Cellular.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public enum ConnectionType
    {
        Cellular,
        WiFi,
        Desktop,
        Wimax,
        Other,
        Bluetooth
    }

    public interface IConnectivity
    {
        bool IsConnected { get; }
        IEnumerable<ConnectionType> ConnectionTypes { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        static IConnectivity current;

        // Settable so tests can put in their own.
        public static IConnectivity Current
        {
            get => current ??= new ConnectivityImplementation();
            set => current = value;
        }
    }

    public class ConnectivityImplementation : IConnectivity
    {
        public bool IsConnected
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("RALBETO_NETWORK");
                if (string.Equals(setting, "up", StringComparison.OrdinalIgnoreCase))
                    return true;
                if (string.Equals(setting, "down", StringComparison.OrdinalIgnoreCase))
                    return false;
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }

        public IEnumerable<ConnectionType> ConnectionTypes
        {
            get
            {
                if (!IsConnected)
                    return new List<ConnectionType>();
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    .OrderBy(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    .Select(n => TypeOf(n.NetworkInterfaceType))
                    .Distinct()
                    .ToList();
            }
        }

        static ConnectionType TypeOf(NetworkInterfaceType type)
        {
            switch (type)
            {
                case NetworkInterfaceType.Ethernet:
                case NetworkInterfaceType.Ethernet3Megabit:
                case NetworkInterfaceType.FastEthernetT:
                case NetworkInterfaceType.FastEthernetFx:
                case NetworkInterfaceType.GigabitEthernet:
                    return ConnectionType.Desktop;
                case NetworkInterfaceType.Wireless80211:
                    return ConnectionType.WiFi;
                case NetworkInterfaceType.Ppp:
                case NetworkInterfaceType.Wwanpp:
                case NetworkInterfaceType.Wwanpp2:
                    return ConnectionType.Cellular;
                default:
                    return ConnectionType.Other;
            }
        }
    }
}
