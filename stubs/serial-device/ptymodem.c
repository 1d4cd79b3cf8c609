/* Stand-in for a serial port's modem lines: a pseudo-terminal has none, so the ioctls that get or
 * set them (DTR, RTS, ...) fail and Mono's SerialPort.Open gives up. Loaded with LD_PRELOAD, this
 * lets TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC succeed where the real call fails; TIOCMGET then
 * reports no line set. Every other ioctl goes to the C library untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real(fd, request, arg);
    if (rc == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
