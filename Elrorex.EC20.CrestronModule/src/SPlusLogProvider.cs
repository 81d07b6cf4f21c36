using System;

using Crestron.SimplSharp;                          				// For Basic SIMPL# Classes

using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace Elrorex.EC20.CrestronModule
{
    /// <summary>
    /// Logger for one module instance. While enabled, each event at or above the level is rendered to
    /// one line, printed to the console under the shared console lock and raised on OnSimplLogEvent;
    /// while disabled, events are dropped. It starts disabled, at Information.
    /// </summary>
    internal class SPlusLogProvider : ILogEventSink
    {
        private readonly object _consoleSyncroot;

        private readonly LoggingLevelSwitch _levelSwitch = new LoggingLevelSwitch(LogEventLevel.Information);

        private volatile bool _enabled;

        public SPlusLogProvider(object consoleSyncroot)
        {
            _consoleSyncroot = consoleSyncroot;
            Logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(_levelSwitch)
                .WriteTo.Sink(this)
                .CreateLogger();
        }

        public event EventHandler<DraroRen.StringEventArgs> OnSimplLogEvent;

        public ILogger Logger { get; }

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }

        public void SetLevel(LogEventLevel level)
        {
            _levelSwitch.MinimumLevel = level;
        }

        public void Emit(LogEvent logEvent)
        {
            if (!_enabled)
            {
                return;
            }

            string text = logEvent.RenderMessage();
            if (logEvent.Exception != null)
            {
                text += $" {logEvent.Exception.GetType().Name}: {logEvent.Exception.Message}";
            }

            string line = $"[{logEvent.Timestamp:HH:mm:ss} {logEvent.Level}] {string.Join(" ", text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))}";

            lock (_consoleSyncroot)
            {
                CrestronConsole.PrintLine("{0}", line);
            }

            OnSimplLogEvent?.Invoke(this, new DraroRen.StringEventArgs(line));
        }
    }
}
