// Stand-in of the POS host program's plug-in API: only the members that the plug-in calls.
// The host program sets the configs directory; the log writes each line with its level to
// standard error.
using System;

namespace HostApi
{
    public static class PluginContext
    {
        public static Integration Integration { get; } = new Integration();

        public static Log Log { get; } = new Log();
    }

    public sealed class Integration
    {
        public string ConfigsDirectoryPath { get; set; }

        public string GetConfigsDirectoryPath() => ConfigsDirectoryPath;
    }

    public sealed class Log
    {
        public void Info(string message) => Write("INFO", message);

        public void Warn(string message) => Write("WARN", message);

        public void Error(string message) => Write("ERROR", message);

        public void Error(string message, Exception exception) => Write("ERROR", $"{message} {exception}");

        private static void Write(string level, string message) => Console.Error.WriteLine($"{level} {message}");
    }
}
