using global::Serilog.Events;

namespace DraroRen.Libraries.Serilog
{
    /// <summary>
    /// A logger that drops every event, for classes given no logger.
    /// </summary>
    public class SandboxSilentLogger : global::Serilog.ILogger
    {
        public bool IsEnabled(LogEventLevel level)
        {
            return false;
        }

        public void Write(LogEvent logEvent)
        {
        }
    }
}
