// Stand-in of the POS host program's plug-in API: only the members that the plug-in calls.
// The host program sets the configs directory.
namespace HostApi
{
    public static class PluginContext
    {
        public static Integration Integration { get; } = new Integration();
    }

    public sealed class Integration
    {
        public string ConfigsDirectoryPath { get; set; }

        public string GetConfigsDirectoryPath() => ConfigsDirectoryPath;
    }
}
