/*
 * Stand-in for the Windows API (user32, gdi32, kernel32) under Mono on Linux.
 * The programs call a few Windows functions through P/Invoke; Mono finds this library instead
 * through the dllmap in each program's .config. Only the functions that a job calls are here,
 * each doing what this machine can do for real.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

/* The title of an X window, from _NET_WM_NAME (UTF-8) or else WM_NAME; 1 if it equals name. */
static int window_has_title(Display *display, Window window, const char *name)
{
    int found = 0;
    Atom utf8 = XInternAtom(display, "UTF8_STRING", False);
    Atom netWmName = XInternAtom(display, "_NET_WM_NAME", False);
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *value = NULL;
    if (XGetWindowProperty(display, window, netWmName, 0, 1024, False, utf8, &type, &format,
                           &count, &after, &value) == Success && value != NULL) {
        found = strcmp((const char *)value, name) == 0;
        XFree(value);
        if (found)
            return 1;
    }
    char *title = NULL;
    if (XFetchName(display, window, &title) && title != NULL) {
        found = strcmp(title, name) == 0;
        XFree(title);
    }
    return found;
}

/* Searches the window tree below parent, depth first, down to the given depth. */
static Window find_titled_window(Display *display, Window parent, const char *name, int depth)
{
    Window root, parentOut, *children = NULL, result = 0;
    unsigned int count = 0;
    if (!XQueryTree(display, parent, &root, &parentOut, &children, &count))
        return 0;
    for (unsigned int i = 0; i < count && result == 0; i++) {
        if (window_has_title(display, children[i], name))
            result = children[i];
        else if (depth > 1)
            result = find_titled_window(display, children[i], name, depth - 1);
    }
    if (children != NULL)
        XFree(children);
    return result;
}

/* user32 FindWindow: a top-level window by its title on the X display (the class is not
 * compared); 0 when there is none or no display. */
void *FindWindow(const char *className, const char *windowName)
{
    (void)className;
    if (windowName == NULL)
        return 0;
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    Window window = find_titled_window(display, DefaultRootWindow(display), windowName, 3);
    XCloseDisplay(display);
    return (void *)window;
}
