/*
 * Logs, at debug level under the tag, the milliseconds from construction to Dispose, so wrapping
 * code in a using block times it.
 */
using System;

namespace FenleNix
{
    public class StopWatch : IDisposable
    {
        private readonly string _tag;
        private readonly int _ticks;

        public StopWatch(string tag)
        {
            _tag = tag;
            _ticks = Environment.TickCount;
        }

        public void Dispose()
        {
            Log.D("[" + _tag + "] Duration: " + (Environment.TickCount - _ticks));
        }
    }
}
