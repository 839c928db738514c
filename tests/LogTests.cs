/*
 * Tests Log's level filter and StopWatch output by reading the console text that EngineTest
 * captures. Each test's Dispose sets Threshold back to Warn.
 */
using System;
using FenleNix;
using Xunit;

namespace Tests
{
    public class LogTests : EngineTest
    {
        [Fact]
        public void MessagesBelowTheThresholdAreDroppedButTempAlwaysWrites()
        {
            // Mute differs from the value expected later, so the final assertion proves that the
            // handler ran.
            LogLevel changed = LogLevel.Mute;
            Action<LogLevel> handler = level => changed = level;
            Log.ThresholdChanged += handler;
            Log.Threshold = LogLevel.Info;
            // The handler is removed before the switch to Mute, so changed keeps Info.
            Log.ThresholdChanged -= handler;
            // Debug is below Info and is dropped. Under Mute the error is dropped too and Errors
            // stays empty, while Temp still writes.
            Log.D("debug");
            Log.I("info");
            Log.Threshold = LogLevel.Mute;
            Log.E("error");
            Log.Temp("temp");

            Assert.Equal(LogLevel.Info, changed);
            Assert.Equal("info" + Environment.NewLine + "temp" + Environment.NewLine, Output.ToString());
            Assert.Equal("", Errors.ToString());
        }

        [Fact]
        public void StopWatchWritesItsTagAndDurationAtDebugLevel()
        {
            // Before the threshold is lowered to Debug, disposing a StopWatch must write nothing.
            using (new StopWatch("load"))
            {
            }
            Assert.Equal("", Output.ToString());

            Log.Threshold = LogLevel.Debug;
            using (new StopWatch("load"))
            {
            }
            // Only the prefix is compared, since the duration changes from run to run.
            Assert.StartsWith("[load] Duration: ", Output.ToString());
        }
    }
}
