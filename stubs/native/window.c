/*
 * Stand-in for the user32 window functions that tortaNor calls (bringing the running copy
 * forward, and the finder tool that names the program under the cursor), done on the X display.
 * A window handle is an X window id, as Mono's Windows Forms hands them out.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

typedef struct { int x; int y; } POINT;

static int ignore_error(Display *display, XErrorEvent *error)
{
    (void)display; (void)error;
    return 0;
}

/* The child of the root window that holds window (its top-level frame). */
static Window top_level(Display *display, Window window)
{
    Window root, parent, *children = NULL;
    unsigned int count;
    while (XQueryTree(display, window, &root, &parent, &children, &count)) {
        if (children != NULL)
            XFree(children);
        if (parent == root || parent == 0)
            break;
        window = parent;
    }
    return window;
}

/* user32 SetForegroundWindow: raises the window's top-level window and gives it the focus. */
int SetForegroundWindow(void *window)
{
    Display *display = XOpenDisplay(NULL);
    if (display == NULL || window == NULL) {
        if (display != NULL)
            XCloseDisplay(display);
        return 0;
    }
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
    Window top = top_level(display, (Window)(uintptr_t)window);
    XMapRaised(display, top);
    XSetInputFocus(display, (Window)(uintptr_t)window, RevertToParent, CurrentTime);
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return 1;
}

/* user32 WindowFromPoint: the deepest mapped window under a screen point; 0 if none. */
void *WindowFromPoint(POINT point)
{
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    Window root = DefaultRootWindow(display), window = root, child = 0;
    int x, y;
    while (XTranslateCoordinates(display, root, window, point.x, point.y, &x, &y, &child) && child != 0)
        window = child;
    XCloseDisplay(display);
    return window == root ? 0 : (void *)(uintptr_t)window;
}

/* The window's text: _NET_WM_NAME (UTF-8) or WM_NAME, of the window or else of the nearest
 * ancestor that has one. Returns a copy the caller frees with XFree, or NULL. */
static char *window_text(Display *display, Window window)
{
    Atom utf8 = XInternAtom(display, "UTF8_STRING", False);
    Atom netWmName = XInternAtom(display, "_NET_WM_NAME", False);
    Window root, parent, *children = NULL;
    unsigned int count;
    while (window != 0) {
        Atom type;
        int format;
        unsigned long items, after;
        unsigned char *value = NULL;
        if (XGetWindowProperty(display, window, netWmName, 0, 1024, False, utf8, &type, &format,
                               &items, &after, &value) == Success && value != NULL)
            return (char *)value;
        char *name = NULL;
        if (XFetchName(display, window, &name) && name != NULL)
            return name;
        if (!XQueryTree(display, window, &root, &parent, &children, &count))
            break;
        if (children != NULL)
            XFree(children);
        window = parent == root ? 0 : parent;
    }
    return NULL;
}

/* user32 GetWindowTextLength: the length of the window's title in bytes (UTF-8). */
int GetWindowTextLength(void *window)
{
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
    char *text = window_text(display, (Window)(uintptr_t)window);
    int length = text != NULL ? (int)strlen(text) : 0;
    if (text != NULL)
        XFree(text);
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return length;
}

/* user32 GetWindowText: copies at most size - 1 bytes of the title and a terminating 0. */
int GetWindowText(void *window, char *buffer, int size)
{
    if (buffer == NULL || size <= 0)
        return 0;
    buffer[0] = 0;
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
    char *text = window_text(display, (Window)(uintptr_t)window);
    int length = 0;
    if (text != NULL) {
        length = (int)strlen(text);
        if (length > size - 1)
            length = size - 1;
        memcpy(buffer, text, length);
        buffer[length] = 0;
        XFree(text);
    }
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return length;
}

/* user32 GetWindowThreadProcessId: the process id the window's top-level window announces in
 * _NET_WM_PID; the thread id is not known here and comes back as the same number. */
uint32_t GetWindowThreadProcessId(void *window, uint32_t *processId)
{
    uint32_t pid = 0;
    Display *display = XOpenDisplay(NULL);
    if (display != NULL) {
        int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_error);
        Atom netWmPid = XInternAtom(display, "_NET_WM_PID", False);
        Window root, parent, *children = NULL;
        unsigned int count;
        Window current = (Window)(uintptr_t)window;
        while (current != 0 && pid == 0) {
            Atom type;
            int format;
            unsigned long items, after;
            unsigned char *value = NULL;
            if (XGetWindowProperty(display, current, netWmPid, 0, 1, False, XA_CARDINAL, &type,
                                   &format, &items, &after, &value) == Success && value != NULL) {
                if (items == 1)
                    pid = (uint32_t)*(unsigned long *)value;
                XFree(value);
            }
            if (pid != 0 || !XQueryTree(display, current, &root, &parent, &children, &count))
                break;
            if (children != NULL)
                XFree(children);
            current = parent == root ? 0 : parent;
        }
        XSync(display, False);
        XSetErrorHandler(previous);
        XCloseDisplay(display);
    }
    if (processId != NULL)
        *processId = pid;
    return pid;
}
