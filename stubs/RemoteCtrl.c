/*
 * Stand-in for the maker's RemoteCtrl.dll and for the engraver behind it.
 * It simulates one engraver and its job queue in memory, with only the functions that
 * UCPInterface calls. Strings are UTF-16, C# bool is a 4-byte int, the callback is a plain
 * function pointer. There is no control panel window: ShowUCP / HideUCP only keep the state.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

typedef uint16_t wch;
typedef void (*event_cb)(int);

enum { EV_JOB_COMPLETED = 1, EV_FILE_FOUND = 3, EV_FILE_IMPORTED = 4, EV_PIPE_CONNECTED = 5,
       EV_PIPE_DISCONNECTED = 6 };
enum { ST_IDLE = 0, ST_PAUSED = 1, ST_ENGRAVING = 5 };

#define MAX_JOBS 256
#define NAME_LEN 260
#define PATH_LEN 1024

typedef struct {
    wch name[NAME_LEN];
    int id;
    unsigned engrave_ms;
    int estimated;
    unsigned options;
    char las[PATH_LEN], printer[NAME_LEN];
} job_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static job_t jobs[MAX_JOBS];
static int job_count, selected = -1, next_id = 1;
static int connected = 1, ucp_visible, delete_after_complete;
static int state = ST_IDLE, running_id;
static unsigned run_ms;
static long long run_since;
static char app_name[NAME_LEN];
static event_cb callback;

/* Events waiting for GetEvent, and those still to hand to the callback once the lock is free. */
static int queue[64] = { EV_PIPE_CONNECTED }, queue_head, queue_len = 1;
static int pending[16], pending_len;

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

static void emit(int ev)
{
    if (queue_len == 64) { queue_head = (queue_head + 1) % 64; queue_len--; }
    queue[(queue_head + queue_len++) % 64] = ev;
    if (pending_len < 16) pending[pending_len++] = ev;
}

/* Unlocks, then calls the callback on this thread with the events the call raised. */
static void leave(void)
{
    int evs[16], n = pending_len, i;
    event_cb cb = callback;
    memcpy(evs, pending, sizeof evs);
    pending_len = 0;
    pthread_mutex_unlock(&lock);
    for (i = 0; cb && i < n; i++) cb(evs[i]);
}

static size_t wlen(const wch *s, size_t max)
{
    size_t n = 0;
    while (n < max && s[n]) n++;
    return n;
}

static void to_utf8(const wch *s, size_t n, char *out, size_t cap)
{
    size_t o = 0, i;
    for (i = 0; i < n && o + 4 < cap; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | c >> 6; out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | c >> 12; out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | c >> 18; out[o++] = 0x80 | (c >> 12 & 0x3F); out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

static long file_size(const char *path)
{
    struct stat st;
    FILE *f = fopen(path, "rb");
    if (!f) return -1;
    fclose(f);
    return stat(path, &st) == 0 && S_ISREG(st.st_mode) ? (long)st.st_size : -1;
}

/* The engraving time of a file: one second, and a millisecond for every two bytes. */
static unsigned engrave_time(long size)
{
    return 1000 + (unsigned)(size / 2);
}

static int index_of(int id)
{
    int i;
    for (i = 0; i < job_count; i++)
        if (jobs[i].id == id) return i;
    return -1;
}

static void remove_job(int i)
{
    memmove(&jobs[i], &jobs[i + 1], (job_count - i - 1) * sizeof(job_t));
    job_count--;
    if (selected > i || selected >= job_count) selected--;
    if (selected < 0 && job_count > 0) selected = 0;
}

/* Brings the running job up to now: its run time, and its completion. */
static void advance(void)
{
    int i;
    long long now;
    if (state != ST_ENGRAVING) return;
    i = index_of(running_id);
    now = now_ms();
    run_ms += (unsigned)(now - run_since);
    run_since = now;
    if (i < 0 || run_ms >= jobs[i].engrave_ms) {
        if (i >= 0) run_ms = jobs[i].engrave_ms;
        state = ST_IDLE;
        emit(EV_JOB_COMPLETED);
        if (i >= 0 && delete_after_complete) remove_job(i);
    }
}

#define ENTER() pthread_mutex_lock(&lock); advance()

static int add_job(const wch *path, const wch *printer, unsigned options, int index)
{
    char p8[PATH_LEN], pr8[NAME_LEN];
    size_t n = wlen(path, NAME_LEN - 1);
    long size;
    int r = 0;
    ENTER();
    to_utf8(path, n, p8, sizeof p8);
    to_utf8(printer, wlen(printer, NAME_LEN), pr8, sizeof pr8);
    size = file_size(p8);
    if (size >= 0 && job_count < MAX_JOBS) {
        if (index < 0 || index > job_count) index = job_count;
        memmove(&jobs[index + 1], &jobs[index], (job_count - index) * sizeof(job_t));
        job_count++;
        memset(&jobs[index], 0, sizeof(job_t));
        memcpy(jobs[index].name, path, n * sizeof(wch));
        jobs[index].id = next_id++;
        jobs[index].engrave_ms = engrave_time(size);
        strcpy(jobs[index].printer, pr8);
        jobs[index].options = options;
        selected = index;
        fprintf(stderr, "RemoteCtrl stand-in: job %s queued at %d for printer %s with options %u\n", p8, index, pr8, options);
        emit(EV_FILE_IMPORTED);
        r = 1;
    }
    leave();
    return r;
}

int ImportDXF(const wch *path, const wch *printer, unsigned params) { return add_job(path, printer, params, -1); }
int ImportPDF(const wch *path, const wch *printer, unsigned params) { return add_job(path, printer, params, -1); }
int InsertDXF(const wch *path, const wch *printer, unsigned params, int index) { return add_job(path, printer, params, index); }
int InsertPDF(const wch *path, const wch *printer, unsigned params, int index) { return add_job(path, printer, params, index); }

int FindJobName(const wch *text, int length)
{
    int i, r = 0;
    size_t n = wlen(text, length > 0 ? (size_t)length : 0);
    ENTER();
    for (i = 0; i < job_count && !r; i++)
        if (wlen(jobs[i].name, NAME_LEN) == n && memcmp(jobs[i].name, text, n * sizeof(wch)) == 0) {
            selected = i;
            emit(EV_FILE_FOUND);
            r = 1;
        }
    leave();
    return r;
}

int GetJobName(wch *out, int length)
{
    int r = 0;
    ENTER();
    if (selected >= 0 && length > 0) {
        size_t n = wlen(jobs[selected].name, length - 1);
        memcpy(out, jobs[selected].name, n * sizeof(wch));
        out[n] = 0;
        r = 1;
    }
    leave();
    return r;
}

int JobCount(void) { int r; ENTER(); r = job_count; leave(); return r; }
int JobIndex(void) { int r; ENTER(); r = selected; leave(); return r; }

int PurgeJobs(void)
{
    ENTER();
    job_count = 0;
    selected = -1;
    state = ST_IDLE;
    fprintf(stderr, "RemoteCtrl stand-in: job queue purged\n");
    leave();
    return 1;
}

int DeleteAfterJobComplete(int del) { ENTER(); delete_after_complete = del; leave(); return 1; }

int StartJob(void)
{
    int r = 0;
    ENTER();
    if (connected && selected >= 0) {
        running_id = jobs[selected].id;
        run_ms = 0;
        run_since = now_ms();
        state = ST_ENGRAVING;
        r = 1;
    }
    leave();
    return r;
}

int StopJob(void)
{
    int r = 0;
    ENTER();
    if (state == ST_ENGRAVING) { state = ST_PAUSED; r = 1; }
    leave();
    return r;
}

int ResumeJob(void)
{
    int r = 0;
    ENTER();
    if (state == ST_PAUSED) { state = ST_ENGRAVING; run_since = now_ms(); r = 1; }
    leave();
    return r;
}

unsigned JobRunTime(void) { unsigned r; ENTER(); r = run_ms; leave(); return r; }
int MachineState(void) { int r; ENTER(); r = state; leave(); return r; }
int MachineBusy(void) { int r; ENTER(); r = state != ST_IDLE; leave(); return r; }
int MachineReady(void) { int r; ENTER(); r = connected && state == ST_IDLE; leave(); return r; }
int InterlockStatus(void) { return 0; }
int GetAbortCode(void) { int r; ENTER(); r = connected ? 0 : 0x13; leave(); return r; }
int UpdateDeviceInfo(void) { int r; ENTER(); r = connected; leave(); return r; }

int EstimateJob(void)
{
    char p8[PATH_LEN];
    long size;
    int r = 0;
    ENTER();
    if (selected >= 0) {
        to_utf8(jobs[selected].name, wlen(jobs[selected].name, NAME_LEN), p8, sizeof p8);
        size = file_size(p8);
        if (size >= 0) jobs[selected].engrave_ms = engrave_time(size);
        jobs[selected].estimated = r = 1;
    }
    leave();
    return r;
}

unsigned EstEngravingTime(void)
{
    unsigned r = 0;
    ENTER();
    if (selected >= 0 && jobs[selected].estimated) r = jobs[selected].engrave_ms;
    leave();
    return r;
}

/* The carriage sweeps a 1000-step row every second of run time, one row down each time. */
int GetCarriageLocation(int *xy)
{
    ENTER();
    xy[0] = state == ST_IDLE ? 0 : (int)(run_ms % 1000);
    xy[1] = state == ST_IDLE ? 0 : (int)(run_ms / 1000 * 10);
    leave();
    return 1;
}

int GetEvent(void)
{
    int r = 0;
    ENTER();
    if (queue_len > 0) { r = queue[queue_head]; queue_head = (queue_head + 1) % 64; queue_len--; }
    leave();
    return r;
}

void SetRemoteEventsCallback(event_cb cb) { pthread_mutex_lock(&lock); callback = cb; pthread_mutex_unlock(&lock); }

void KillPipe(void)
{
    ENTER();
    if (connected) { connected = 0; emit(EV_PIPE_DISCONNECTED); }
    leave();
}

int ReconnectPipe(void)
{
    ENTER();
    if (!connected) { connected = 1; emit(EV_PIPE_CONNECTED); }
    leave();
    return 1;
}

static int show(int visible)
{
    ENTER();
    ucp_visible = visible;
    fprintf(stderr, "RemoteCtrl stand-in: control panel %s (the stand-in has no window)\n", visible ? "shown" : "hidden");
    leave();
    return 1;
}

int ShowUCP(void) { return show(1); }
int HideUCP(void) { return show(0); }

int SetAppName(const wch *name)
{
    ENTER();
    to_utf8(name, wlen(name, 64), app_name, sizeof app_name);
    fprintf(stderr, "RemoteCtrl stand-in: application name %s\n", app_name);
    leave();
    return 1;
}

/* The installed printers, as CUPS lists them, tab-separated. */
int GetPrinterList(wch *out, unsigned chars)
{
    char line[NAME_LEN];
    unsigned n = 0;
    FILE *p = popen("lpstat -e 2>/dev/null", "r");
    if (!p) return 0;
    while (fgets(line, sizeof line, p)) {
        size_t i, len = strcspn(line, "\r\n");
        if (len == 0 || n + len + 2 > chars) continue;
        if (n > 0) out[n++] = '\t';
        for (i = 0; i < len; i++) out[n++] = (unsigned char)line[i];
    }
    pclose(p);
    if (n < chars) out[n] = 0;
    return (int)n;
}

static int las_path(const wch *name, int length, char *out)
{
    to_utf8(name, wlen(name, length > 0 ? (size_t)length : 0), out, PATH_LEN);
    return file_size(out) >= 0;
}

/* Copies the LAS file into the stand-in's settings folder, $HOME/.RemoteCtrl. */
int CopyLAS(const wch *name, int length)
{
    char src[PATH_LEN], dst[PATH_LEN * 2], buf[8192];
    const char *home = getenv("HOME"), *base;
    FILE *in, *out;
    size_t n;
    int r = 0;
    ENTER();
    if (las_path(name, length, src) && home) {
        base = strrchr(src, '/') ? strrchr(src, '/') + 1 : src;
        snprintf(dst, sizeof dst, "%s/.RemoteCtrl", home);
        mkdir(dst, 0755);
        snprintf(dst, sizeof dst, "%s/.RemoteCtrl/%s", home, base);
        in = fopen(src, "rb");
        out = fopen(dst, "wb");
        if (in && out) {
            while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
            fprintf(stderr, "RemoteCtrl stand-in: LAS file %s copied to %s\n", src, dst);
            r = 1;
        }
        if (in) fclose(in);
        if (out) fclose(out);
    }
    leave();
    return r;
}

int ApplyLAS(const wch *name, int length)
{
    char path[PATH_LEN];
    int r = 0;
    ENTER();
    if (las_path(name, length, path) && selected >= 0) {
        strcpy(jobs[selected].las, path);
        fprintf(stderr, "RemoteCtrl stand-in: LAS file %s applied to job %d\n", path, selected);
        r = 1;
    }
    leave();
    return r;
}

/* Answers the text command "status" with key=value lines of the stand-in's state. */
int SendTextCommand(const wch *cmd, wch *reply, int size)
{
    char text[PATH_LEN * 2], command[16], options[12] = "";
    int i, n = 0, len;
    ENTER();
    to_utf8(cmd, wlen(cmd, sizeof command - 1), command, sizeof command);
    if (strcmp(command, "status") != 0 || size < 2) { leave(); return 0; }
    if (selected >= 0) snprintf(options, sizeof options, "%u", jobs[selected].options);
    len = snprintf(text, sizeof text, "state=%d\njobs=%d\nindex=%d\nbusy=%s\nucp=%s\nlas=%s\nprinter=%s\noptions=%s\nname=",
                   state, job_count, selected, state != ST_IDLE ? "yes" : "no", ucp_visible ? "shown" : "hidden",
                   selected >= 0 ? jobs[selected].las : "", selected >= 0 ? jobs[selected].printer : "", options);
    for (i = 0; i < len && n < size - 2; i++) reply[n++] = (unsigned char)text[i];
    for (i = 0; selected >= 0 && jobs[selected].name[i] && n < size - 2; i++) reply[n++] = jobs[selected].name[i];
    reply[n++] = '\n';
    reply[n] = 0;
    leave();
    return 1;
}
