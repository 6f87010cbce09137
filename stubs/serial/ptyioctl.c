/* Stand-in for the modem lines of a real serial port, for the pty pair that plays the serial
   device on Linux (socat pty,raw,echo=0,link=A pty,raw,echo=0,link=B). A pty has no modem lines,
   so Mono's SerialPort.Open fails there ("Inappropriate ioctl for device") when it sets DTR/RTS.
   Loaded with LD_PRELOAD, this lets TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC succeed on a terminal
   that refuses them, reporting CTS, DSR and CD as set; every other call goes to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *argp;
    int result;

    va_start(args, request);
    argp = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, argp);
    if (result < 0 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && argp)
            *(int *)argp = TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        errno = 0;
        result = 0;
    }
    return result;
}
