/* Stand-in for the modem lines of the SM902 serial line. The storage machines are devices: a socat
 * pseudo-terminal pair stands for their serial line (README). A pseudo-terminal has no modem lines, and Mono's
 * SerialPort.Open sets DTR/RTS, which the pseudo-terminal refuses (ENOTTY). Preloaded, this answers those
 * requests as a line whose modem lines are all low; every other request goes to the real ioctl. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int x_iFd, unsigned long x_ulRequest, ...)
{
    static int (*s_Real)(int, unsigned long, ...);
    va_list l_Args;
    va_start(l_Args, x_ulRequest);
    void *l_Arg = va_arg(l_Args, void *);
    va_end(l_Args);
    if (!s_Real)
        s_Real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int l_iResult = s_Real(x_iFd, x_ulRequest, l_Arg);
    if (l_iResult < 0 && errno == ENOTTY &&
        (x_ulRequest == TIOCMGET || x_ulRequest == TIOCMSET || x_ulRequest == TIOCMBIS || x_ulRequest == TIOCMBIC))
    {
        if (x_ulRequest == TIOCMGET)
            *(int *)l_Arg = 0;
        return 0;
    }
    return l_iResult;
}
