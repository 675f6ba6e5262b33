/*
 * kernel32 stand-in: QueryPerformanceCounter and QueryPerformanceFrequency, which Utils.StopWatch
 * calls and Mono on Linux does not have, over the monotonic clock in nanoseconds. The viewer's
 * app config maps kernel32.dll to this library.
 */
#include <stdint.h>
#include <time.h>

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000;
    return 1;
}

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    *count = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
    return 1;
}
