/*
 * Stand-in for the Windows API functions that QuickJump reaches under Mono (user32, kernel32,
 * psapi). QuickJump.exe.config maps those DLL names to this library when the build is not on
 * Windows. RegisterHotKey grabs the key on the X display and delivers WM_HOTKEY to the window as
 * a message posted the way Mono's X11 driver takes it; CreateProcessW really starts the command
 * line, through /bin/sh, in the given folder.
 */
#include <X11/Xlib.h>
#include <ctype.h>
#include <errno.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <sys/types.h>
#include <sys/wait.h>
#include <unistd.h>

typedef struct {
    void *hProcess;
    void *hThread;
    uint32_t dwProcessId;
    uint32_t dwThreadId;
} PROCESS_INFORMATION;

#define WM_HOTKEY 0x0312
#define HOTKEY_MASKS (Mod1Mask | ControlMask | ShiftMask | Mod4Mask)

typedef struct {
    Window window;
    int id;
    KeyCode keycode;
    unsigned int mask;
} HOTKEY;

static Display *display;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static HOTKEY *hotkeys;
static int hotkey_count;
static int grab_failed;
static XErrorHandler previous_handler;

static void post_hotkey(HOTKEY *hotkey)
{
    XEvent event = { 0 };
    event.xclient.type = ClientMessage;
    event.xclient.window = hotkey->window;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = hotkey->window;
    event.xclient.data.l[1] = WM_HOTKEY;
    event.xclient.data.l[2] = hotkey->id;
    XSendEvent(display, hotkey->window, False, NoEventMask, &event);
    XFlush(display);
}

/* The thread reads from the display only while it holds the lock, which RegisterHotKey holds around
   the grab and its XSync: a BadAccess answer is then read by the registering thread while
   on_grab_error is set, never by this thread with Mono's handler in place. */
static void *watch_keyboard(void *unused)
{
    for (;;) {
        struct pollfd ready = { ConnectionNumber(display), POLLIN, 0 };
        poll(&ready, 1, -1);
        pthread_mutex_lock(&lock);
        while (XPending(display)) {
            XEvent event;
            XNextEvent(display, &event);
            if (event.type != KeyPress) continue;
            for (int i = 0; i < hotkey_count; i++)
                if (hotkeys[i].keycode == event.xkey.keycode && hotkeys[i].mask == (event.xkey.state & HOTKEY_MASKS))
                    post_hotkey(&hotkeys[i]);
        }
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

static int on_grab_error(Display *failed, XErrorEvent *error)
{
    if (failed != display) return previous_handler(failed, error);
    grab_failed = 1;
    return 0;
}

/* MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4, MOD_WIN 8; vk is the upper-case letter. */
int RegisterHotKey(void *hwnd, int id, unsigned int modifiers, unsigned int vk)
{
    pthread_mutex_lock(&lock);
    if (!display) {
        pthread_t thread;
        XInitThreads();
        display = XOpenDisplay(NULL);
        if (display) pthread_create(&thread, NULL, watch_keyboard, NULL);
    }
    int registered = 0;
    HOTKEY *grown = realloc(hotkeys, (hotkey_count + 1) * sizeof *hotkeys);
    if (grown) hotkeys = grown;
    if (display && grown) {
        HOTKEY hotkey = { (Window)(uintptr_t)hwnd, id, XKeysymToKeycode(display, tolower((int)vk)),
                          (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0) |
                          (modifiers & 4 ? ShiftMask : 0) | (modifiers & 8 ? Mod4Mask : 0) };
        /* Another client holding the key answers BadAccess, caught only around the grab. */
        grab_failed = 0;
        previous_handler = XSetErrorHandler(on_grab_error);
        XGrabKey(display, hotkey.keycode, hotkey.mask, DefaultRootWindow(display), False, GrabModeAsync, GrabModeAsync);
        XSync(display, False);
        XSetErrorHandler(previous_handler);
        registered = hotkey.keycode && !grab_failed;
        if (registered) hotkeys[hotkey_count++] = hotkey;
    }
    pthread_mutex_unlock(&lock);
    return registered;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int found = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < hotkey_count; i++) {
        if (hotkeys[i].window != (Window)(uintptr_t)hwnd || hotkeys[i].id != id) continue;
        XUngrabKey(display, hotkeys[i].keycode, hotkeys[i].mask, DefaultRootWindow(display));
        XFlush(display);
        hotkeys[i--] = hotkeys[--hotkey_count];
        found = 1;
    }
    pthread_mutex_unlock(&lock);
    return found;
}

int SetForegroundWindow(void *hwnd) { return 1; }
int EmptyWorkingSet(void *process) { return 1; }
int CloseHandle(void *handle) { return 1; }

/* UTF-16 as Mono passes it for CharSet.Unicode, to UTF-8. */
static char *to_utf8(const uint16_t *text)
{
    size_t n = 0;
    while (text[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

int CreateProcessW(const uint16_t *application, const uint16_t *commandLine, void *processAttributes,
                   void *threadAttributes, int inheritHandles, uint32_t creationFlags, void *environment,
                   const uint16_t *currentDirectory, void *startupInfo, PROCESS_INFORMATION *info)
{
    const uint16_t *command = commandLine ? commandLine : application;
    if (!command) { errno = EINVAL; return 0; }
    char *cmd = to_utf8(command);
    char *dir = currentDirectory && currentDirectory[0] ? to_utf8(currentDirectory) : NULL;
    if (dir && access(dir, X_OK) != 0) { free(cmd); free(dir); return 0; }
    /* The started process is not waited on: an intermediate child exits at once, so the command
       is adopted by init and leaves no zombie behind. */
    pid_t child = fork();
    if (child == 0) {
        if (fork() == 0) {
            if (dir && chdir(dir) != 0) _exit(127);
            execl("/bin/sh", "sh", "-c", cmd, (char *)NULL);
            _exit(127);
        }
        _exit(0);
    }
    free(cmd);
    free(dir);
    if (child < 0) return 0;
    waitpid(child, NULL, 0);
    /* No handle or id of the started command is kept. */
    info->hProcess = NULL;
    info->hThread = NULL;
    info->dwProcessId = 0;
    info->dwThreadId = 0;
    return 1;
}
