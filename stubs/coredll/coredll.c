/* Stand-in of the Windows CE system library coredll.dll, for the desktop build under Mono on Linux.
 * Built as libcoredll.so by coredll.targets; the other spellings the code imports (Coredll.dll,
 * CoreDll.dll) are mapped to it by a <dllmap> in the importing assembly's App.config. Each
 * function the parts import does the desktop's equivalent where there is one (free disk space,
 * special folders under the user's home, power status, device id from the machine, platform and
 * OEM names) and nothing where there is none (window, capture and GDI device-context calls, idle
 * timer). Strings without a CharSet come in as UTF-8; SystemParametersInfoW writes UTF-16. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <sys/utsname.h>

#define CSIDL_DESKTOP 0x0000
#define CSIDL_PROGRAMS 0x0002
#define CSIDL_PERSONAL 0x0005
#define CSIDL_FAVORITES 0x0006
#define CSIDL_STARTUP 0x0007
#define CSIDL_FONTS 0x0014
#define CSIDL_PROGRAM_FILES 0x0026

/* CE paths are rooted at "\": turn backslashes into slashes. */
static void ce_path(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static void make_dirs(char *path)
{
    char *p;
    for (p = path + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(path, 0755); *p = '/'; }
    mkdir(path, 0755);
}

/* Special folders: the desktop equivalents under the user's home (XDG layout). */
int SHGetSpecialFolderPath(void *hwnd, char *path, int folder, int create)
{
    const char *home = getenv("HOME");
    const char *sub;
    char buf[4096];
    if (!home || !*home) return 0;
    switch (folder) {
    case CSIDL_DESKTOP: sub = "/Desktop"; break;
    case CSIDL_PROGRAMS: sub = "/.local/share/applications"; break;
    case CSIDL_PERSONAL: sub = ""; break;
    case CSIDL_FAVORITES: sub = "/Favorites"; break;
    case CSIDL_STARTUP: sub = "/.config/autostart"; break;
    case CSIDL_FONTS: sub = "/.fonts"; break;
    case CSIDL_PROGRAM_FILES: sub = "/.local/lib"; break;
    default: return 0;
    }
    snprintf(buf, sizeof buf, "%s%s", home, sub);
    if (strlen(buf) >= 255) return 0;   /* the callers' buffer holds 255 characters */
    if (create) make_dirs(buf);
    strcpy(path, buf);
    return 1;
}

int GetDiskFreeSpaceEx(const char *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
    char p[4096];
    struct statvfs s;
    ce_path(dir ? dir : "/", p, sizeof p);
    if (statvfs(p[0] ? p : "/", &s) != 0) return 0;
    if (freeToCaller) *freeToCaller = (uint64_t)s.f_bavail * s.f_frsize;
    if (total) *total = (uint64_t)s.f_blocks * s.f_frsize;
    if (totalFree) *totalFree = (uint64_t)s.f_bfree * s.f_frsize;
    return 1;
}

/* Power: the first battery under /sys/class/power_supply, else a machine on mains. */
typedef struct {
    uint8_t ACLineStatus, BatteryFlag, BatteryLifePercent, Reserved1;
    uint32_t BatteryLifeTime, BatteryFullLifeTime;
    uint8_t Reserved2, BackupBatteryFlag, BackupBatteryLifePercent, Reserved3;
    uint32_t BackupBatteryLifeTime, BackupBatteryFullLifeTime;
    uint32_t BatteryVoltage, BatteryCurrent, BatteryAverageCurrent, BatteryAverageInterval;
    uint32_t BatterymAHourConsumed, BatteryTemperature, BackupBatteryVoltage;
    uint8_t BatteryChemistry;
} SYSTEM_POWER_STATUS_EX2;

static long read_long(const char *dir, const char *name, long dflt)
{
    char p[512];
    long v = dflt;
    FILE *f;
    snprintf(p, sizeof p, "/sys/class/power_supply/%s/%s", dir, name);
    if ((f = fopen(p, "r")) != NULL) { if (fscanf(f, "%ld", &v) != 1) v = dflt; fclose(f); }
    return v;
}

static int read_word(const char *dir, const char *name, char *out, size_t n)
{
    char p[512];
    FILE *f;
    int ok = 0;
    snprintf(p, sizeof p, "/sys/class/power_supply/%s/%s", dir, name);
    if ((f = fopen(p, "r")) != NULL) { ok = fscanf(f, "%63s", out) == 1; fclose(f); }
    (void)n;
    return ok;
}

static void power_status(SYSTEM_POWER_STATUS_EX2 *ps)
{
    static const char *names[] = { "BAT0", "BAT1", "battery", NULL };
    char status[64] = "";
    int i;
    memset(ps, 0, sizeof *ps);
    ps->ACLineStatus = 1;            /* AC_LINE_ONLINE */
    ps->BatteryFlag = 0x80;          /* BATTERY_FLAG_NO_BATTERY */
    ps->BatteryLifePercent = 100;
    ps->BatteryLifeTime = ps->BatteryFullLifeTime = 0xFFFFFFFF;
    ps->BackupBatteryFlag = 0x80;
    ps->BackupBatteryLifePercent = 255;
    ps->BackupBatteryLifeTime = ps->BackupBatteryFullLifeTime = 0xFFFFFFFF;
    for (i = 0; names[i]; i++) {
        long cap = read_long(names[i], "capacity", -1);
        if (cap < 0) continue;
        ps->BatteryLifePercent = (uint8_t)(cap > 100 ? 100 : cap);
        ps->BatteryFlag = cap < 5 ? 4 : cap < 33 ? 2 : 1;       /* CRITICAL, LOW, HIGH */
        if (read_word(names[i], "status", status, sizeof status) && strcmp(status, "Discharging") == 0)
            ps->ACLineStatus = 0;
        else if (strcmp(status, "Charging") == 0)
            ps->BatteryFlag |= 8;    /* BATTERY_FLAG_CHARGING */
        ps->BatteryVoltage = (uint32_t)(read_long(names[i], "voltage_now", 0) / 1000);
        break;
    }
}

uint32_t GetSystemPowerStatusEx2(SYSTEM_POWER_STATUS_EX2 *ps, uint32_t len, int update)
{
    SYSTEM_POWER_STATUS_EX2 s;
    power_status(&s);
    if (len > sizeof s) len = sizeof s;
    memcpy(ps, &s, len);
    return len;
}

int GetSystemPowerStatusEx(void *ps, int update)
{
    SYSTEM_POWER_STATUS_EX2 s;
    power_status(&s);
    memcpy(ps, &s, 16);              /* 013 declares SYSTEM_POWER_STATUS_EX up to Reserved3: the
                                        first 16 bytes of EX2 (the two DWORDs after it are left out) */
    return 1;
}

/* Device id: 20 bytes from the machine id and the application data, the same for the same
 * application on the same machine and different for another application. */
int GetDeviceUniqueID(const uint8_t *appdata, int cbAppData, int version, uint8_t *out, uint32_t *pcbOut)
{
    char id[128] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    uint64_t h;
    uint32_t i, n = pcbOut && *pcbOut ? *pcbOut : 20;
    int k;
    if (!f) f = fopen("/var/lib/dbus/machine-id", "r");
    if (f) { if (fscanf(f, "%127s", id) != 1) id[0] = 0; fclose(f); }
    if (!id[0]) { struct utsname u; uname(&u); snprintf(id, sizeof id, "%s", u.nodename); }
    if (n > 20) n = 20;
    for (i = 0; i < n; i++) {
        h = 1469598103934665603ULL ^ (uint64_t)(i * 0x9E3779B97F4A7C15ULL) ^ (uint64_t)version;
        for (k = 0; id[k]; k++) { h ^= (uint8_t)id[k]; h *= 1099511628211ULL; }
        for (k = 0; k < cbAppData; k++) { h ^= appdata[k]; h *= 1099511628211ULL; }
        out[i] = (uint8_t)(h >> 56);
    }
    if (pcbOut) *pcbOut = n;
    return 0;                        /* S_OK */
}

/* SPI_GETPLATFORMTYPE / SPI_GETOEMINFO: the operating system's name and the machine's. */
int SystemParametersInfoW(uint32_t action, uint32_t param, uint16_t *pv, uint32_t winini)
{
    struct utsname u;
    char s[256];
    uint32_t i;
    if (!pv || param == 0 || uname(&u) != 0) return 0;
    if (action == 0x0101) snprintf(s, sizeof s, "%s", u.sysname);
    else if (action == 0x0102) snprintf(s, sizeof s, "%s %s", u.sysname, u.machine);
    else return 0;
    for (i = 0; s[i] && i + 1 < param; i++) pv[i] = (uint8_t)s[i];
    pv[i] = 0;
    return 1;
}

/* Nothing on the desktop: the idle timer, the CE shell's windows, capture and GDI DCs. */
void SystemIdleTimerReset(void) { }
void *FindWindow(const char *cls, const char *name) { return NULL; }
int EnableWindow(void *hwnd, int enable) { return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
void *MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint) { return NULL; }
void *GetCapture(void) { return NULL; }
void *SetCapture(void *hwnd) { return NULL; }
void *SendMessage(void *hwnd, uint32_t msg, void *wp, void *lp) { return NULL; }
void *GetDC(void *hwnd) { return NULL; }
void *GetWindowDC(void *hwnd) { return NULL; }
void *ReleaseDC(void *hwnd, void *hdc) { return NULL; }
void *CreateCompatibleDC(void *hdc) { return NULL; }
void *CreateCompatibleBitmap(void *hdc, int w, int h) { return NULL; }
void *CreateDIBSection(void *hdc, void *hdr, uint32_t colors, void **bits, void *file, uint32_t off) { return NULL; }
void *SelectObject(void *hdc, void *obj) { return NULL; }
void *DeleteObject(void *obj) { return NULL; }
int DeleteDC(void *hdc) { return 0; }
int BitBlt(void *d, int x, int y, int w, int h, void *s, int sx, int sy, uint32_t rop) { return 0; }
typedef struct { uint8_t op, flags, alpha, format; } BLENDFUNCTION;
int AlphaBlend(void *d, int x, int y, int w, int h, void *s, int sx, int sy, int sw, int sh, BLENDFUNCTION bf) { return 0; }
