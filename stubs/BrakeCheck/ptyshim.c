/*
 * Stand-in shim for trying BCPrint without a serial port: loaded with LD_PRELOAD, it lets Mono's
 * SerialPort open a pseudo-terminal. Mono sets the DTR and RTS modem lines by ioctl, which a pty
 * refuses with ENOTTY; only those modem-line requests are made to succeed, and a pty reports no
 * lines set. Every other call goes to the real ioctl unchanged.
 * Build: gcc -shared -fPIC -o stubs/BrakeCheck/ptyshim.so stubs/BrakeCheck/ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
