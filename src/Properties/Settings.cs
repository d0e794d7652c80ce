using System.Configuration;

namespace PcGameConsole.Properties
{
    /// <summary>
    /// The app's settings, read from PcGameConsole.exe.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The address that GetLocalIPAddress routes to, to find the local IP of the outbound
        /// adapter. No packet is sent to it.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("8.8.8.8")]
        public string IPProbeAddress => (string)this["IPProbeAddress"];
    }
}
