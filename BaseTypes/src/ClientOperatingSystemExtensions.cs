/*
 * Maps a client operating system to its coarse device category through one switch.
 */
namespace BaseTypes
{
    public static class ClientOperatingSystemExtensions
    {
        public static ClientDeviceType ToClientDeviceType(this ClientOperatingSystem operatingSystem)
        {
            switch (operatingSystem)
            {
                case ClientOperatingSystem.Windows:
                // H5 counts as desktop here, grouped with Windows rather than with the mobile
                // systems.
                case ClientOperatingSystem.H5:
                    return ClientDeviceType.Desktop;
                case ClientOperatingSystem.Android:
                case ClientOperatingSystem.iOS:
                    return ClientDeviceType.Mobile;
                // Undefined, and any integer cast to the enum that has no named member, fall back
                // to Undefined.
                default:
                    return ClientDeviceType.Undefined;
            }
        }
    }
}
