using System;

namespace CommonAppBaseNetStandard.MiscServices
{
    /// <summary>
    /// Null is 0 and so the default level.
    /// </summary>
    public enum LogLevelTypes { Null, Error, Warn, Debug, Trace };

    /// <summary>
    /// An application wide logger with a file appender quite similar to log4net API
    /// </summary>
    public interface ILogger
    {        
        String LogFileName { get; }

        void Error(string text);

        void Warn(string text);

        void Debug(string text);

        void Trace(string text);

        /// <summary>
        /// The factory overloads take a callback instead of a finished string, so building the text
        /// can be left to the logger.
        /// </summary>
        void Error(Func<String> textFactory);

        void Warn(Func<String> textFactory);

        void Debug(Func<String> textFactory);

        void Trace(Func<String> textFactory);
    }
}
