/*
 * Sets up NLog with a console target and a size-archived log file, both filtered at the level
 * passed to the constructor, then writes messages through a single named logger. The constructor
 * replaces the process-wide LogManager configuration, so the last logger constructed decides where
 * all NLog output goes. Each write method also checks the base class's Verbosity before calling
 * NLog, so a message must pass both that check and the NLog rule.
 */
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.MiscServices;
using CommonAppBaseNetStandard.UI;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using System;

namespace SharedLibrary.Android.Services
{
    public class NLogLogger : LoggerBase
    {
        public NLogLogger(LogLevelTypes logLevel, IClientSpecificParameters clientSpecificParameters) : base(logLevel)
        {
            var config = new LoggingConfiguration();
            var consoleTarget = new ConsoleTarget { Layout = "${message}" };
            config.AddTarget("console", consoleTarget);

            // The log file lives directly under the client's data path, and the path is exposed
            // through LogFileName.
            LogFileName = clientSpecificParameters.DataPath + "/log.txt";
            // AutoFlush writes each entry to disk at once. Once the file exceeds 204,800 bytes
            // (200 KB) it is archived, and at most two archives are kept.
            var fileTarget = new FileTarget
            {
                AutoFlush = true,
                FileName = LogFileName, 
                FileNameKind = FilePathKind.Absolute, 
                MaxArchiveFiles = 2,
                ArchiveAboveSize = 200*1024
            };
            config.AddTarget("file", fileTarget);

            // Starts at Off, so Null and any value that no case matches disable both targets.
            var nLogLevel = LogLevel.Off;
            switch (logLevel)
            {
                case LogLevelTypes.Trace:
                    nLogLevel = LogLevel.Trace;
                    break;
                case LogLevelTypes.Error:
                    nLogLevel = LogLevel.Error;
                    break;
                case LogLevelTypes.Null:
                    nLogLevel = LogLevel.Off;
                    break;
                case LogLevelTypes.Debug:
                    nLogLevel = LogLevel.Debug;
                    break;
                case LogLevelTypes.Warn:
                    nLogLevel = LogLevel.Warn;
                    break;
            }

            // "*" matches every logger name, and the level is the minimum that reaches the target.
            var loggingRuleConsole = new LoggingRule("*", nLogLevel, consoleTarget);
            config.LoggingRules.Add(loggingRuleConsole);

            var loggingRuleFile = new LoggingRule("*", nLogLevel, fileTarget);
            config.LoggingRules.Add(loggingRuleFile);

            // Assigning the configuration applies it immediately to all NLog loggers in the
            // process.
            LogManager.Configuration = config;
        }

        private Logger Logger
        {
            get
            {
                // Looked up by name on each access rather than stored, so it always follows the
                // current LogManager configuration.
                return LogManager.GetLogger("NLogLogger");
            }
        }

        public override String LogFileName { get; }

        public override void Error(string text)
        {
            // Relies on the declared order of LogLevelTypes. A call writes only when Verbosity is
            // at or beyond this level, and the text is prefixed with a fixed marker, for example
            // "*** ERROR:   disk full".
            if (Verbosity >= LogLevelTypes.Error)
            {
                Logger.Error("*** ERROR:   " + text);
            }
        }

        public override void Warn(string text)
        {
            if (Verbosity >= LogLevelTypes.Warn)
            {
                Logger.Warn("*** WARNING: " + text);
            }
        }

        public override void Trace(string text)
        {
            if (Verbosity >= LogLevelTypes.Trace)
            {
                Logger.Trace("*** TRACE:   " + text);
            }
        }

        public override void Debug(string text)
        {
            if (Verbosity >= LogLevelTypes.Debug)
            {
                Logger.Debug("*** DEBUG:   " + text);
            }
        }
    }
}
