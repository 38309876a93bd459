// Stands in for android.telephony (Mono.Android's Android.Telephony) on a machine with no modem: the
// device id and operator come from settings, no cells are seen, and the data state follows this
// machine's network (or the setting RALBETO_NETWORK).
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Android.Telephony
{
    public enum NetworkType
    {
        Unknown = 0,
        Gprs = 1,
        Edge = 2,
        Umts = 3,
        Hsdpa = 8,
        Hspa = 10,
        Lte = 13,
        Nr = 20,
    }

    public enum DataConnectionStatus
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Suspended = 3,
    }

    public abstract class CellInfo
    {
        public bool IsRegistered { get; protected set; }
    }

    public class CellSignalStrengthLte
    {
        public int AsuLevel { get; set; }
    }

    public class CellSignalStrengthWcdma
    {
        public int AsuLevel { get; set; }
    }

    public class CellInfoLte : CellInfo
    {
        public CellSignalStrengthLte CellSignalStrength { get; set; }
    }

    public class CellInfoWcdma : CellInfo
    {
        public CellSignalStrengthWcdma CellSignalStrength { get; set; }
    }

    public class TelephonyManager : Java.Lang.Object
    {
        internal const string DeviceIdSetting = "RALBETO_DEVICE_ID";
        internal const string DefaultDeviceId = "358240051111110";

        /// <summary>The device id: setting RALBETO_DEVICE_ID, default 358240051111110.</summary>
        public string GetImei(int slotIndex)
        {
            return Android.Stubs.Host.Setting(DeviceIdSetting, DefaultDeviceId);
        }

        /// <summary>Setting RALBETO_OPERATOR, default "".</summary>
        public string NetworkOperatorName
        {
            get { return Android.Stubs.Host.Setting("RALBETO_OPERATOR", ""); }
        }

        /// <summary>Empty: no cell is seen.</summary>
        public IList<CellInfo> AllCellInfo
        {
            get { return new List<CellInfo>(); }
        }

        public NetworkType NetworkType
        {
            get { return NetworkType.Unknown; }
        }

        /// <summary>
        /// Connected while this machine has a network, else Disconnected; the setting
        /// RALBETO_NETWORK=up|down decides instead when it is set.
        /// </summary>
        public DataConnectionStatus DataState
        {
            get
            {
                string setting = Android.Stubs.Host.Setting("RALBETO_NETWORK", "");
                bool up = setting == "up" || (setting != "down" && NetworkInterface.GetIsNetworkAvailable());
                return up ? DataConnectionStatus.Connected : DataConnectionStatus.Disconnected;
            }
        }
    }
}
