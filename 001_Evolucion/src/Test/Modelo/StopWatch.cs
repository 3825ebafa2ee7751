using System.Diagnostics;

namespace Modelo
{
    /// <summary>
    /// Ticks of the high-resolution clock, for timing frames.
    /// </summary>
    public class StopWatch
    {
        public long CurrentTick()
        {
            return Stopwatch.GetTimestamp();
        }

        public long DeltaTime_ms(long now, long start)
        {
            return (now - start) * 1000 / Stopwatch.Frequency;
        }
    }
}
