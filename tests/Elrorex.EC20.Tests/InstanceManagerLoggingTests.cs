/*
 * Checks that a logger fetched from InstanceManager by id raises OnSimplLogEvent only while debug
 * is enabled for that id and only for events the current level admits, with each event raised as a
 * single line.
 */
using System.Collections.Generic;
using Elrorex.EC20.CrestronModule;
using Xunit;

namespace Elrorex.EC20.Tests
{
    public class InstanceManagerLoggingTests
    {
        [Fact]
        public void InstanceLoggerRaisesOneLineEventsOnlyWhileEnabledAndAtItsLevel()
        {
            const string id = "logging-test";
            var provider = InstanceManager.GetLogger(id);
            var lines = new List<string>();
            provider.OnSimplLogEvent += (sender, e) => lines.Add(e.Data);

            // Debug is off by default, so even an Error raised before SetDebugEnabled must not
            // reach the handler.
            provider.Logger.Error("dropped: debug starts disabled");
            InstanceManager.SetDebugEnabled(id, true);
            InstanceManager.SetLoggingLevel(id, 5);
            // Level 5 admits Verbose, and the template's newline comes out as a space, giving
            // "poll 3 sent".
            provider.Logger.Verbose("poll {Count}\nsent", 3);
            // At level 2 Information is dropped but Warning passes.
            InstanceManager.SetLoggingLevel(id, 2);
            provider.Logger.Information("dropped: below warning");
            provider.Logger.Warning("camera {Port} offline", 8080);
            InstanceManager.SetDebugEnabled(id, false);
            provider.Logger.Error("dropped: debug disabled again");

            Assert.Collection(lines,
                line => Assert.EndsWith("Verbose] poll 3 sent", line),
                line => Assert.EndsWith("Warning] camera 8080 offline", line));
        }
    }
}
