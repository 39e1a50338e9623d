/*
 * Stand-in for a real serial port's modem-control lines, loaded with LD_PRELOAD.
 *
 * Mono's SerialPort.Open sets RTS/DTR through ioctl(TIOCMGET/TIOCMSET), which a pseudo
 * terminal refuses with ENOTTY, so the port cannot be opened on the board stand-in's line.
 * Here only TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC succeed where they fail with ENOTTY
 * (TIOCMGET then reports no lines set); every other call is passed through untouched.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return ret;
}
