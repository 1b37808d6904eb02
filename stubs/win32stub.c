/*
 * Stand-in for the Windows API functions that QuickJump reaches under Mono (user32, kernel32,
 * psapi). QuickJump.exe.config maps those DLL names to this library when the build is not on
 * Windows. RegisterHotKey succeeds without watching the keyboard, so the hotkey never fires by
 * itself; CreateProcessW really starts the command line, through /bin/sh, in the given folder.
 */
#include <errno.h>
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

int RegisterHotKey(void *hwnd, int id, unsigned int modifiers, unsigned int vk) { return 1; }
int UnregisterHotKey(void *hwnd, int id) { return 1; }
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
