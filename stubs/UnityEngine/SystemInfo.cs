// Stand-in for the Unity engine's SystemInfo: the processor frequency of the machine it runs on.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static readonly Lazy<int> frequency = new Lazy<int>(ReadFrequency);

        // In MHz: the CPU's rated maximum when the system tells it, else 2000 (the game only
        // uses it to pick a quality tier).
        public static int processorFrequency
        {
            get { return frequency.Value; }
        }

        private static int ReadFrequency()
        {
            try
            {
                const string maxFreq = "/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq";
                if (File.Exists(maxFreq)) return int.Parse(File.ReadAllText(maxFreq).Trim()) / 1000;
                if (File.Exists("/proc/cpuinfo"))
                {
                    string info = File.ReadAllText("/proc/cpuinfo");
                    Match rated = Regex.Match(info, @"model name\s*:.*@\s*([\d.]+)\s*GHz");
                    if (rated.Success) return (int)(double.Parse(rated.Groups[1].Value, CultureInfo.InvariantCulture) * 1000);
                    Match mhz = Regex.Match(info, @"cpu MHz\s*:\s*([\d.]+)");
                    if (mhz.Success) return (int)double.Parse(mhz.Groups[1].Value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // Unreadable: fall through to the usual value.
            }
            return 2000;
        }
    }
}
