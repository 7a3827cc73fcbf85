/*
 * Stand-in for the Windows API calls of the configuration panel's model (004) under Mono:
 * keyboard layout functions (MapVirtualKeyEx, GetKeyNameTextW, GetKeyboardLayout) doing the real
 * mapping of a US keyboard layout, the window class name of an X window (GetClassName) and the
 * computer name (GetComputerNameEx). Built into libwinapi.so with the other stubs/native files.
 */
#include <ctype.h>
#include <netdb.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* One key of the US layout: virtual key, set-1 scan code (0xE0xx for extended keys) and the key
 * name GetKeyNameText gives. */
typedef struct { unsigned vk, scan; const char *name; } UsKey;

static const UsKey usKeys[] = {
    {0x08, 0x0E, "Backspace"}, {0x09, 0x0F, "Tab"}, {0x0D, 0x1C, "Enter"},
    {0x10, 0x2A, "Shift"}, {0x11, 0x1D, "Ctrl"}, {0x12, 0x38, "Alt"},
    {0x90, 0x45, "Num Lock"}, {0x13, 0xE046, "Pause"}, {0x14, 0x3A, "Caps Lock"},
    {0x1B, 0x01, "Esc"},
    {0x20, 0x39, "Space"}, {0x21, 0xE049, "Page Up"}, {0x22, 0xE051, "Page Down"},
    {0x23, 0xE04F, "End"}, {0x24, 0xE047, "Home"}, {0x25, 0xE04B, "Left"},
    {0x26, 0xE048, "Up"}, {0x27, 0xE04D, "Right"}, {0x28, 0xE050, "Down"},
    {0x2C, 0xE037, "Prnt Scrn"}, {0x2D, 0xE052, "Insert"}, {0x2E, 0xE053, "Delete"},
    {0x30, 0x0B, "0"}, {0x31, 0x02, "1"}, {0x32, 0x03, "2"}, {0x33, 0x04, "3"},
    {0x34, 0x05, "4"}, {0x35, 0x06, "5"}, {0x36, 0x07, "6"}, {0x37, 0x08, "7"},
    {0x38, 0x09, "8"}, {0x39, 0x0A, "9"},
    {'A', 0x1E, "A"}, {'B', 0x30, "B"}, {'C', 0x2E, "C"}, {'D', 0x20, "D"},
    {'E', 0x12, "E"}, {'F', 0x21, "F"}, {'G', 0x22, "G"}, {'H', 0x23, "H"},
    {'I', 0x17, "I"}, {'J', 0x24, "J"}, {'K', 0x25, "K"}, {'L', 0x26, "L"},
    {'M', 0x32, "M"}, {'N', 0x31, "N"}, {'O', 0x18, "O"}, {'P', 0x19, "P"},
    {'Q', 0x10, "Q"}, {'R', 0x13, "R"}, {'S', 0x1F, "S"}, {'T', 0x14, "T"},
    {'U', 0x16, "U"}, {'V', 0x2F, "V"}, {'W', 0x11, "W"}, {'X', 0x2D, "X"},
    {'Y', 0x15, "Y"}, {'Z', 0x2C, "Z"},
    {0x5B, 0xE05B, "Left Windows"}, {0x5C, 0xE05C, "Right Windows"},
    {0x5D, 0xE05D, "Application"}, {0x5F, 0xE05F, "Sleep"},
    {0x60, 0x52, "Num 0"}, {0x61, 0x4F, "Num 1"}, {0x62, 0x50, "Num 2"},
    {0x63, 0x51, "Num 3"}, {0x64, 0x4B, "Num 4"}, {0x65, 0x4C, "Num 5"},
    {0x66, 0x4D, "Num 6"}, {0x67, 0x47, "Num 7"}, {0x68, 0x48, "Num 8"},
    {0x69, 0x49, "Num 9"}, {0x6A, 0x37, "Num *"}, {0x6B, 0x4E, "Num +"},
    {0x6D, 0x4A, "Num -"}, {0x6E, 0x53, "Num Del"}, {0x6F, 0xE035, "Num /"},
    {0x70, 0x3B, "F1"}, {0x71, 0x3C, "F2"}, {0x72, 0x3D, "F3"}, {0x73, 0x3E, "F4"},
    {0x74, 0x3F, "F5"}, {0x75, 0x40, "F6"}, {0x76, 0x41, "F7"}, {0x77, 0x42, "F8"},
    {0x78, 0x43, "F9"}, {0x79, 0x44, "F10"}, {0x7A, 0x57, "F11"}, {0x7B, 0x58, "F12"},
    {0x7C, 0x64, "F13"}, {0x7D, 0x65, "F14"}, {0x7E, 0x66, "F15"}, {0x7F, 0x67, "F16"},
    {0x80, 0x68, "F17"}, {0x81, 0x69, "F18"}, {0x82, 0x6A, "F19"}, {0x83, 0x6B, "F20"},
    {0x84, 0x6C, "F21"}, {0x85, 0x6D, "F22"}, {0x86, 0x6E, "F23"}, {0x87, 0x76, "F24"},
    {0x91, 0x46, "Scroll Lock"},
    {0xA0, 0x2A, "Shift"}, {0xA1, 0x36, "Right Shift"}, {0xA2, 0x1D, "Ctrl"},
    {0xA3, 0xE01D, "Right Ctrl"}, {0xA4, 0x38, "Alt"}, {0xA5, 0xE038, "Right Alt"},
    {0xBA, 0x27, ";"}, {0xBB, 0x0D, "="}, {0xBC, 0x33, ","}, {0xBD, 0x0C, "-"},
    {0xBE, 0x34, "."}, {0xBF, 0x35, "/"}, {0xC0, 0x29, "`"}, {0xDB, 0x1A, "["},
    {0xDC, 0x2B, "\\"}, {0xDD, 0x1B, "]"}, {0xDE, 0x28, "'"}, {0xE2, 0x56, "\\"},
    {0x0D, 0xE01C, "Num Enter"}, {0x2C, 0x54, "Sys Req"}
};
#define US_KEY_COUNT (sizeof(usKeys) / sizeof(usKeys[0]))

/* user32 GetKeyboardLayout: every thread has the US English layout. */
void *GetKeyboardLayout(uint32_t threadId)
{
    (void)threadId;
    return (void *)(uintptr_t)0x04090409;
}

/* user32 MapVirtualKeyEx for the US layout, the two ways the callers map: 0 virtual key to scan
 * code, 4 the same with the 0xE0 prefix of extended keys. 0 when there is no mapping. */
uint32_t MapVirtualKeyEx(uint32_t code, uint32_t mapType, void *layout)
{
    (void)layout;
    for (unsigned i = 0; i < US_KEY_COUNT; i++)
        if (usKeys[i].vk == code)
            return mapType == 4 ? usKeys[i].scan : usKeys[i].scan & 0xFF;
    return 0;
}

/* user32 GetKeyNameTextW: the name of the key whose scan code is in bits 16-23 of lParam, bit 24
 * marking an extended key (the first key of the table with that scan code). Writes UTF-16 and
 * returns the length, 0 for an unknown key. */
int GetKeyNameTextW(uint32_t lParam, uint16_t *buffer, int size)
{
    unsigned scan = (lParam >> 16) & 0xFF;
    if (lParam & (1u << 24))
        scan |= 0xE000;
    for (unsigned i = 0; i < US_KEY_COUNT; i++) {
        if (usKeys[i].scan != scan)
            continue;
        int length = (int)strlen(usKeys[i].name);
        if (size <= 0)
            return 0;
        if (length > size - 1)
            length = size - 1;
        for (int c = 0; c < length; c++)
            buffer[c] = (unsigned char)usKeys[i].name[c];
        buffer[length] = 0;
        return length;
    }
    return 0;
}

static int ignore_x_error(Display *display, XErrorEvent *error)
{
    (void)display; (void)error;
    return 0;
}

/* user32 GetClassName: the class of an X window (its WM_CLASS class part); 0 when the window
 * has none, does not exist or there is no display. */
int GetClassName(void *window, char *className, int size)
{
    if (window == NULL || size <= 0)
        return 0;
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    int (*previous)(Display *, XErrorEvent *) = XSetErrorHandler(ignore_x_error);
    XClassHint hint = {NULL, NULL};
    int length = 0;
    if (XGetClassHint(display, (Window)(uintptr_t)window, &hint) && hint.res_class != NULL) {
        length = (int)strlen(hint.res_class);
        if (length > size - 1)
            length = size - 1;
        memcpy(className, hint.res_class, length);
    }
    className[length] = 0;
    if (hint.res_name) XFree(hint.res_name);
    if (hint.res_class) XFree(hint.res_class);
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return length;
}

/* kernel32 GetComputerNameEx: 0/4 NetBIOS name (upper case, 15 characters at most), 1/5 host
 * name, 2/6 DNS domain, 3/7 fully qualified name. *length holds the buffer size and comes back
 * with the length written; a too small buffer gives 0 and the size needed. */
int GetComputerNameEx(int format, char *name, int *length)
{
    char host[256] = "", full[256] = "", result[256] = "";
    gethostname(host, sizeof host - 1);
    strncpy(full, host, sizeof full - 1);
    struct addrinfo hints, *info = NULL;
    memset(&hints, 0, sizeof hints);
    hints.ai_flags = AI_CANONNAME;
    if (strchr(full, '.') == NULL && getaddrinfo(host, NULL, &hints, &info) == 0) {
        if (info->ai_canonname != NULL)
            strncpy(full, info->ai_canonname, sizeof full - 1);
        freeaddrinfo(info);
    }
    char *dot = strchr(full, '.');
    switch (format % 4) {
    case 0:
        for (int i = 0; host[i] && host[i] != '.' && i < 15; i++)
            result[i] = (char)toupper((unsigned char)host[i]);
        break;
    case 1: strncpy(result, full, dot ? (size_t)(dot - full) : sizeof result - 1); break;
    case 2: if (dot) strncpy(result, dot + 1, sizeof result - 1); break;
    default: strncpy(result, full, sizeof result - 1); break;
    }
    int needed = (int)strlen(result);
    if (format < 0 || format > 7 || needed + 1 > *length) {
        *length = needed + 1;
        return 0;
    }
    memcpy(name, result, needed + 1);
    *length = needed;
    return 1;
}
