/* Stands in for kernel32.dll's Sleep (Mono's own kernel32 map has none): waits ms milliseconds. */
#include <time.h>

void Sleep(int ms)
{
    struct timespec t = { ms / 1000, (long)(ms % 1000) * 1000000L };
    while (nanosleep(&t, &t) != 0)
        ;
}
