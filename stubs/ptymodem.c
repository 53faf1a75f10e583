/*
 * Stand-in for a serial port's modem lines on a pseudo-terminal, loaded with LD_PRELOAD under
 * mono. Mono's SerialPort asks for the modem lines (TIOCMGET) when it opens a port, and Linux
 * answers ENOTTY for a pty. Where libc's ioctl fails that way, TIOCMGET reports no lines set and
 * TIOCMSET, TIOCMBIS and TIOCMBIC succeed, as on a port with no modem lines; every other call
 * goes to libc's ioctl unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*libc_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int ret;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!libc_ioctl)
		libc_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	ret = libc_ioctl(fd, request, arg);
	if (ret == -1 && errno == ENOTTY) {
		switch (request) {
		case TIOCMGET:
			*(int *)arg = 0;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	return ret;
}
