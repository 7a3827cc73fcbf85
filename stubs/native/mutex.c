/*
 * Stand-in for the kernel32 named mutex that keeps tortaNor to one copy. Mono keeps a named
 * Mutex within its own process, so two copies would never see each other's. Here a named mutex
 * is a lock (flock) on a file in /tmp, one for each X display as Windows has one for each
 * session; the system lets it go when its process ends, as Windows does with an abandoned mutex.
 * A handle is the file descriptor plus one.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/file.h>
#include <unistd.h>

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define INFINITE 0xFFFFFFFF

uint32_t WaitForSingleObject(void *handle, uint32_t milliseconds);

void *CreateMutex(void *attributes, int initialOwner, const char *name)
{
    char path[512];
    const char *display = getenv("DISPLAY");
    (void)attributes;
    snprintf(path, sizeof path, "/tmp/%s%s.lock", name, display ? display : "");
    int fd = open(path, O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return 0;
    if (initialOwner)
        WaitForSingleObject((void *)(intptr_t)(fd + 1), 0);
    return (void *)(intptr_t)(fd + 1);
}

uint32_t WaitForSingleObject(void *handle, uint32_t milliseconds)
{
    int fd = (int)(intptr_t)handle - 1;
    if (milliseconds == INFINITE)
        return flock(fd, LOCK_EX) == 0 ? WAIT_OBJECT_0 : WAIT_TIMEOUT;
    for (uint32_t waited = 0; ; waited++)
    {
        if (flock(fd, LOCK_EX | LOCK_NB) == 0)
            return WAIT_OBJECT_0;
        if (waited >= milliseconds)
            return WAIT_TIMEOUT;
        usleep(1000);
    }
}

int ReleaseMutex(void *handle)
{
    return flock((int)(intptr_t)handle - 1, LOCK_UN) == 0;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle - 1) == 0;
}
