/*
 * Times intervals with the Windows high-resolution performance counter, called through kernel32.
 * start and stop record raw counter values, and elapsed divides their difference by the counter
 * frequency, giving seconds. elapsed is meaningful only after start and then stop.
 */
using System.Runtime.InteropServices;

namespace Utils
{
    class StopWatch
    {
        class Helper
        {
            [DllImport("kernel32.dll", SetLastError = true)]
            static extern bool
				QueryPerformanceFrequency(out long frequency);

            public static double counterFrequency
            {
                get
                {
                    long f;
                    QueryPerformanceFrequency(out f);
                    return (f);
                }
            }
        }

        [DllImport("kernel32.dll")]
        static extern bool QueryPerformanceCounter(out long count);

        public void start()
        {
            QueryPerformanceCounter(out startCount);
        }
        public void stop()
        {
            QueryPerformanceCounter(out stopCount);
        }
        public double elapsed()
        {
            return (stopCount - startCount) / frequency;
        }

        long startCount;
        long stopCount;
        /// <summary>
        /// Read once per process, when the class is first initialized. Example: 3,000,000 counts at
        /// 10,000,000 per second give 0.3 seconds.
        /// </summary>
        static double frequency = Helper.counterFrequency;
    }
}
