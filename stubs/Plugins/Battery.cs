// Stand-in for Plugin.Battery (CrossBattery): reads /sys/class/power_supply. The charge is the first
// battery's "capacity"; the power source is the first external supply that is "online" (Mains -> Ac,
// USB* -> Usb, Wireless -> Wireless), else Battery when a battery exists. With no battery (or no
// /sys/class/power_supply) it reports 100 % on Ac.
using System;
using System.IO;
using System.Linq;
using Plugin.Battery.Abstractions;

namespace Plugin.Battery.Abstractions
{
    public enum PowerSource
    {
        Battery,
        Ac,
        Usb,
        Wireless,
        Other
    }

    public interface IBattery
    {
        int RemainingChargePercent { get; }
        PowerSource PowerSource { get; }
    }
}

namespace Plugin.Battery
{
    public static class CrossBattery
    {
        static IBattery current;

        // Settable so tests can put in their own.
        public static IBattery Current
        {
            get => current ??= new BatteryImplementation();
            set => current = value;
        }
    }

    public class BatteryImplementation : IBattery
    {
        readonly string powerSupplyDir;

        public BatteryImplementation(string powerSupplyDir = "/sys/class/power_supply")
        {
            this.powerSupplyDir = powerSupplyDir;
        }

        public int RemainingChargePercent
        {
            get
            {
                string battery = Supplies().FirstOrDefault(d => Read(d, "type") == "Battery");
                return battery != null && int.TryParse(Read(battery, "capacity"), out int percent) ? percent : 100;
            }
        }

        public PowerSource PowerSource
        {
            get
            {
                string[] supplies = Supplies();
                foreach (string d in supplies.Where(d => Read(d, "type") != "Battery" && Read(d, "online") == "1"))
                {
                    string type = Read(d, "type");
                    if (type == "Mains")
                        return PowerSource.Ac;
                    if (type.StartsWith("USB", StringComparison.Ordinal))
                        return PowerSource.Usb;
                    if (type == "Wireless")
                        return PowerSource.Wireless;
                }
                return supplies.Any(d => Read(d, "type") == "Battery") ? PowerSource.Battery : PowerSource.Ac;
            }
        }

        string[] Supplies()
        {
            return Directory.Exists(powerSupplyDir) ? Directory.GetDirectories(powerSupplyDir).OrderBy(d => d).ToArray() : new string[0];
        }

        static string Read(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
        }
    }
}
