/*
 * Stand-in for coredll.dll, the Windows CE kernel, for the calls Patroller2 P/Invokes.
 * Built by gcc into libcoredll.so beside Patroller2.exe; Mono loads it for
 * DllImport("coredll.dll") and, with SetLastError, reads errno as the last error.
 *
 * CreateEvent: a named event is a lock file under /tmp held with flock() for as long as
 * the handle is open, so a live process that holds an event of that name is seen by a
 * second one, which gets ERROR_ALREADY_EXISTS (183); a process that ended lets it go.
 * CloseHandle releases it. FindWindow finds no window: there are no Windows CE windows.
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_ALREADY_EXISTS 183

static unsigned long name_hash(const char *name)
{
	unsigned long h = 5381;
	if (name == NULL)
		return 0;
	while (*name)
		h = h * 33 + (unsigned char)*name++;
	return h;
}

intptr_t CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
	char path[64];
	int fd, exists = 0;

	(void)attributes; (void)manualReset; (void)initialState;
	snprintf(path, sizeof path, "/tmp/coredll-event-%lx.lock", name_hash(name));
	fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
	if (fd < 0)
		return 0;
	if (flock(fd, LOCK_EX | LOCK_NB) != 0)
		exists = 1;
	errno = exists ? ERROR_ALREADY_EXISTS : 0;
	return (intptr_t)fd + 1;
}

int CloseHandle(intptr_t handle)
{
	if (handle <= 0)
		return 0;
	errno = 0;
	return close((int)(handle - 1)) == 0;
}

intptr_t FindWindow(const char *className, const char *windowName)
{
	(void)className; (void)windowName;
	errno = 0;
	return 0;
}
