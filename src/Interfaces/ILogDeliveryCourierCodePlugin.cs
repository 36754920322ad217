/*
 * Declares the plugin's logging surface at three levels, Info, Warn and Error. Each level has a
 * plain-message call plus format-string overloads taking one, two, three or any number of
 * arguments, and only Error also accepts an Exception. ConfigService resolves it from the
 * container to report config loading and saving.
 */
using System;

namespace Brarovo.Front.Api.DeliveryCourierCode.Interfaces
{
    /// <summary>
    /// Интерфейс для взаимодействия с логированием
    /// </summary>
    public interface ILogDeliveryCourierCodePlugin
    {
        void Info(string message);
        void InfoFormat(string format, object arg);
        void InfoFormat(string format, object arg0, object arg1);
        void InfoFormat(string format, object arg0, object arg1, object arg2);
        void InfoFormat(string format, params object[] args);

        void Warn(string message);
        void WarnFormat(string format, object arg);
        void WarnFormat(string format, object arg0, object arg1);
        void WarnFormat(string format, object arg0, object arg1, object arg2);
        void WarnFormat(string format, params object[] args);

        void Error(string message);
        void Error(string message, Exception exception);
        void ErrorFormat(string format, object arg);
        void ErrorFormat(string format, object arg0, object arg1);
        void ErrorFormat(string format, object arg0, object arg1, object arg2);
        void ErrorFormat(string format, params object[] args);
    }
}
