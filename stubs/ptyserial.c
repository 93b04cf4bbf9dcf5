/*
 * Stand-in for the modem-line handling of a Windows serial driver, for running the program under
 * Mono on a pseudo-terminal (stubs/device.py). Mono's SerialPort.Open sets DTR and RTS with
 * ioctls that a pseudo-terminal refuses ("Inappropriate ioctl for device"). Loaded with
 * LD_PRELOAD, this lets TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC succeed where the real call
 * fails (TIOCMGET then reports no lines set); every other call passes through.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = NULL;
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (NULL == real_ioctl)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }

    ret = real_ioctl(fd, request, arg);
    if ((0 > ret) &&
        ((TIOCMGET == request) || (TIOCMSET == request) || (TIOCMBIS == request) || (TIOCMBIC == request)))
    {
        if ((TIOCMGET == request) && (NULL != arg))
        {
            *(int *)arg = 0;
        }
        return 0;
    }
    return ret;
}
