/* Part of the device stand-in (stubs/device): preloaded into Mono so that SerialPort.Open works on
 * the simulator's pseudo-terminal. Mono sets DTR and RTS with TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * which a pty refuses with ENOTTY; those four requests are answered with success instead
 * (TIOCMGET reporting no lines set). Every other call goes to the real ioctl unchanged. */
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
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
