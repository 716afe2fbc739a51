/*
 * engine.c - a stand-in for the program's native media engine (libVideoEngine.so, which the C#
 * side imports as "VideoEngine.dll"; the contract is engine.h).
 *
 * The real work is handed to Debian's ffprobe and ffmpeg, run as child processes with
 * fork/execvp (argument vectors, no shell). Probing parses ffprobe's key=value output,
 * thumbnails and snapshots are single ffmpeg frame grabs, and ConvertMedia builds one ffmpeg
 * command with a -filter_complex graph for the edits. The preview renderer is not rebuilt: the
 * Player* functions keep only the playback clock. Command lines and the children's stderr are
 * appended to /tmp/VideoEngine.log.
 *
 * Build: gcc -shared -fPIC -O2 -o libVideoEngine.so engine.c -lpthread
 */
#define _POSIX_C_SOURCE 200809L
#include "engine.h"
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <signal.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

#define LOG_PATH "/tmp/VideoEngine.log"
#define DEFAULT_FONT "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"

/* ---------- small helpers: string builder, argument vector, text conversion ---------- */

typedef struct { char *s; size_t n, cap; } Str;

static void vsadd(Str *b, const char *fmt, va_list ap)
{
    for (;;) {
        va_list cp;
        va_copy(cp, ap);
        size_t room = b->cap - b->n;
        int k = vsnprintf(b->s ? b->s + b->n : NULL, room, fmt, cp);
        va_end(cp);
        if (k < 0) return;
        if ((size_t)k < room) { b->n += (size_t)k; return; }
        size_t cap = b->cap ? b->cap : 256;
        while (cap < b->n + (size_t)k + 1) cap *= 2;
        char *p = realloc(b->s, cap);
        if (!p) return;
        b->s = p; b->cap = cap;
    }
}

static void sadd(Str *b, const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt); vsadd(b, fmt, ap); va_end(ap);
}

static void sput(Str *b, const char *p, size_t len) { sadd(b, "%.*s", (int)len, p); }

typedef struct { char **v; int n, cap; } Args;

static void argf(Args *a, const char *fmt, ...)
{
    if (a->n + 2 > a->cap) {
        int cap = a->cap ? a->cap * 2 : 32;
        char **v = realloc(a->v, (size_t)cap * sizeof *v);
        if (!v) return;
        a->v = v; a->cap = cap;
    }
    Str s = {0};
    va_list ap;
    va_start(ap, fmt); vsadd(&s, fmt, ap); va_end(ap);
    a->v[a->n++] = s.s ? s.s : strdup("");
    a->v[a->n] = NULL;
}

static void arg(Args *a, const char *s) { argf(a, "%s", s); }

static void args(Args *a, ...)  /* several literal arguments, NULL-terminated */
{
    va_list ap;
    va_start(ap, a);
    for (const char *s; (s = va_arg(ap, const char *)); ) arg(a, s);
    va_end(ap);
}

static void args_free(Args *a)
{
    for (int i = 0; i < a->n; i++) free(a->v[i]);
    free(a->v);
    memset(a, 0, sizeof *a);
}

static int isset(const char *s) { return s && *s; }

/* UTF-16 (NUL-terminated) to a malloc'd UTF-8 string; NULL gives "". */
static char *u8(const wchar16 *w)
{
    Str b = {0};
    sadd(&b, "");
    for (; w && *w; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00);
            w++;
        } else if (c >= 0xD800 && c < 0xE000) {
            c = 0xFFFD;
        }
        static const unsigned char lead[] = { 0, 0, 0xC0, 0xE0, 0xF0 };
        int n = c < 0x80 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
        char o[4];
        for (int k = n - 1; k > 0; k--, c >>= 6) o[k] = (char)(0x80 | (c & 63));
        o[0] = (char)(lead[n] | c);
        sput(&b, o, (size_t)n);
    }
    return b.s;
}

/* ffprobe's codec and format names (ASCII) into a fixed UTF-16 buffer of n units. */
static void to16(wchar16 *dst, int n, const char *s)
{
    int i = 0;
    for (; s[i] && i < n - 1; i++) dst[i] = (wchar16)(unsigned char)s[i];
    dst[i] = 0;
}

/* Fixed-point text without printf's %f, which follows the host locale (a decimal comma breaks
   ffmpeg's arguments): v is scaled by 10^digits. */
static const char *fixed(char *buf, long long v, int digits)
{
    long long scale = 1;
    for (int i = 0; i < digits; i++) scale *= 10;
    unsigned long long a = v < 0 ? (unsigned long long)(-v) : (unsigned long long)v;
    snprintf(buf, 40, "%s%llu.%0*llu", v < 0 ? "-" : "", a / (unsigned long long)scale, digits,
             a % (unsigned long long)scale);
    return buf;
}
#define SEC(buf, us) fixed(buf, (long long)(us), 6)

/* "12.345678" -> microseconds; "N/A" or junk -> -1. */
static int64_t parse_us(const char *s)
{
    if (!s || *s < '0' || *s > '9') return -1;
    int64_t v = 0, frac = 0, scale = 1000000;
    while (*s >= '0' && *s <= '9') v = v * 10 + (*s++ - '0');
    if (*s == '.')
        for (s++; *s >= '0' && *s <= '9'; s++)
            if (scale > 1) { scale /= 10; frac += (*s - '0') * scale; }
    return v * 1000000 + frac;
}

static long long file_size(const char *path)  /* -1: not a regular file */
{
    struct stat st;
    return isset(path) && stat(path, &st) == 0 && S_ISREG(st.st_mode) ? (long long)st.st_size : -1;
}
#define file_exists(path) (file_size(path) >= 0)

static const char *ext_of(const char *path)
{
    const char *slash = strrchr(path, '/'), *dot = strrchr(path, '.');
    return dot && (!slash || dot > slash) ? dot : "";
}

static int ext_is(const char *path, const char *list)  /* list: "mp3|m4a|mp4" */
{
    const char *e = ext_of(path);
    if (!*e++) return 0;
    size_t n = strlen(e);
    for (const char *p = list; *p; ) {
        size_t k = strcspn(p, "|");
        if (k == n && strncasecmp(p, e, n) == 0) return 1;
        p += k + (p[k] == '|');
    }
    return 0;
}

static int64_t now_us(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000000 + ts.tv_nsec / 1000;
}

/* ---------- child processes ---------- */

static pthread_mutex_t g_conv_lock = PTHREAD_MUTEX_INITIALIZER;
static pid_t g_conv_pid;          /* the running conversion's ffmpeg, 0 for none */
static int g_stop;                /* StopConvert was called */
static int64_t g_stop_at;         /* when, for escalating SIGTERM to SIGKILL */

static void log_line(const char *fmt, ...)
{
    FILE *f = fopen(LOG_PATH, "a");
    if (!f) return;
    time_t t = time(NULL);
    char ts[32];
    strftime(ts, sizeof ts, "%Y-%m-%d %H:%M:%S", localtime(&t));
    fprintf(f, "[%s] ", ts);
    va_list ap;
    va_start(ap, fmt); vfprintf(f, fmt, ap); va_end(ap);
    fputc('\n', f);
    fclose(f);
}

static void log_cmd(const Args *a)  /* shell-quoted, so a failing command can be re-run by hand */
{
    Str s = {0};
    for (int i = 0; i < a->n; i++) {
        sadd(&s, " '");
        for (const char *v = a->v[i]; *v; v++) sadd(&s, *v == '\'' ? "'\\''" : "%c", *v);
        sadd(&s, "'");
    }
    log_line("run:%s", s.s ? s.s : "");
    free(s.s);
}

typedef void (*LineFn)(const char *line, void *ctx);

/* Runs argv; stdin is /dev/null, stderr goes to the log. stdout is appended to out, or fed line
   by line to fn, or discarded. tracked: this is the conversion that StopConvert may kill.
   Returns the exit status (128+signal when killed), or -1 when the child could not start. */
static int run(const Args *a, Str *out, LineFn fn, void *ctx, int tracked)
{
    log_cmd(a);
    int p[2] = { -1, -1 };
    if ((out || fn) && pipe(p) != 0) return -1;
    for (int i = 0; i < 2; i++) if (p[i] >= 0) fcntl(p[i], F_SETFD, FD_CLOEXEC);
    int nul = open("/dev/null", O_RDWR | O_CLOEXEC);
    int logfd = open(LOG_PATH, O_WRONLY | O_CREAT | O_APPEND | O_CLOEXEC, 0644);
    pid_t pid = fork();
    if (pid == 0) {
        dup2(nul, 0);
        dup2(p[1] >= 0 ? p[1] : nul, 1);
        dup2(logfd >= 0 ? logfd : nul, 2);
        execvp(a->v[0], a->v);
        _exit(127);
    }
    int fds[] = { nul, logfd, p[1], pid < 0 ? p[0] : -1 };
    for (int i = 0; i < 4; i++) if (fds[i] >= 0) close(fds[i]);
    if (pid < 0) return -1;
    if (tracked) {  /* StopConvert may already have been called */
        pthread_mutex_lock(&g_conv_lock);
        if ((g_conv_pid = pid) && g_stop) kill(pid, SIGTERM);
        pthread_mutex_unlock(&g_conv_lock);
    }
    int killed = 0;
    if (p[0] >= 0) {
        Str line = {0};
        char buf[4096];
        for (;;) {
            struct pollfd pf = { p[0], POLLIN, 0 };
            int r = poll(&pf, 1, 250);
            if (r > 0) {
                ssize_t k = read(p[0], buf, sizeof buf);
                if (k < 0 && errno == EINTR) continue;
                if (k <= 0) break;
                if (!fn) { sput(out, buf, (size_t)k); continue; }
                for (ssize_t i = 0; i < k; i++) {
                    if (buf[i] != '\n') { sput(&line, buf + i, 1); continue; }
                    fn(line.s ? line.s : "", ctx);
                    line.n = 0;
                    if (line.s) line.s[0] = 0;
                }
            } else if (r < 0 && errno != EINTR) {
                break;
            }
            if (tracked) {  /* ffmpeg normally exits on SIGTERM; make sure it does */
                pthread_mutex_lock(&g_conv_lock);
                if (g_stop && !killed && now_us() - g_stop_at > 3000000) { kill(pid, SIGKILL); killed = 1; }
                pthread_mutex_unlock(&g_conv_lock);
            }
        }
        free(line.s);
        close(p[0]);
    }
    int st = 0;
    while (waitpid(pid, &st, 0) < 0)
        if (errno != EINTR) { st = 0; break; }  /* reaped elsewhere: the callers check the output */
    if (tracked) { pthread_mutex_lock(&g_conv_lock); g_conv_pid = 0; pthread_mutex_unlock(&g_conv_lock); }
    int rc = WIFEXITED(st) ? WEXITSTATUS(st) : WIFSIGNALED(st) ? 128 + WTERMSIG(st) : -1;
    if (rc != 0) log_line("%s exited with %d", a->v[0], rc);
    return rc;
}

/* ---------- probing ---------- */

typedef struct {
    MediaInfo mi;
    int vstream;       /* absolute index of the (non-cover) video stream, -1 for none */
    char fps[32];      /* its frame rate as ffprobe's fraction */
} Probe;

static int32_t clamp32(long long v) { return v > 0x7fffffff ? 0x7fffffff : v < 0 ? 0 : (int32_t)v; }

static double fraction(const char *s)
{
    char *end;
    long num = strtol(s, &end, 10), den = *end == '/' ? strtol(end + 1, NULL, 10) : 1;
    return num > 0 && den > 0 ? (double)num / (double)den : 0;
}

/* The value of key= among the lines from l to the end of its [SECTION] ("" when absent). */
static const char *val(const char *l, const char *end, const char *key)
{
    size_t n = strlen(key);
    for (; l < end && *l != '['; l += strlen(l) + 1)
        if (!strncmp(l, key, n) && l[n] == '=') return l + n + 1;
    return "";
}

static int probe(const char *file, Probe *p)
{
    MediaInfo *mi = &p->mi;
    memset(p, 0, sizeof *p);
    mi->m_defaultAudioStream = -1;
    p->vstream = -1;
    if (!file_exists(file)) return RC_FILE_NOT_FOUND;

    Args a = {0};
    args(&a, "ffprobe", "-v", "error", "-show_entries",
         "format=duration,size,bit_rate,format_name:stream=index,codec_type,codec_name,width,height,"
         "avg_frame_rate,r_frame_rate,bit_rate,channels,sample_rate:stream_disposition=attached_pic",
         "-of", "default=noprint_wrappers=0", "-i", file, NULL);
    Str out = {0};
    int rc = run(&a, &out, NULL, NULL, 0);
    args_free(&a);
    if (rc != 0 || !out.s) { free(out.s); return RC_UNSUPPORTED; }

    int64_t duration = -1;
    char *end = out.s + out.n;
    for (char *c = out.s; c < end; c++) if (*c == '\n' || *c == '\r') *c = 0;  /* one string per line */
    for (char *l = out.s; l < end; l += strlen(l) + 1) {
        const char *s = l + strlen(l) + 1;  /* the section's first key=value line */
        if (!strcmp(l, "[FORMAT]")) {
            duration = parse_us(val(s, end, "duration"));
            mi->m_FileSize = atoll(val(s, end, "size"));
            mi->m_BitRate = clamp32(atoll(val(s, end, "bit_rate")));
            to16(mi->m_Format, 64, val(s, end, "format_name"));
        } else if (!strcmp(l, "[STREAM]")) {
            const char *type = val(s, end, "codec_type");
            if (!strcmp(type, "video") && !atoi(val(s, end, "DISPOSITION:attached_pic")) && !mi->m_bVideoStream) {
                const char *fr = val(s, end, fraction(val(s, end, "avg_frame_rate")) > 0 ? "avg_frame_rate" : "r_frame_rate");
                mi->m_bVideoStream = 1;
                mi->m_Width = atoi(val(s, end, "width"));
                mi->m_Height = atoi(val(s, end, "height"));
                mi->m_VideoBitRate = clamp32(atoll(val(s, end, "bit_rate")));
                mi->m_FrameRate = fraction(fr);
                to16(mi->m_VideoCodec, 32, val(s, end, "codec_name"));
                p->vstream = atoi(val(s, end, "index"));
                snprintf(p->fps, sizeof p->fps, "%s", mi->m_FrameRate > 0 ? fr : "");
            } else if (!strcmp(type, "audio") && mi->m_AudioStreamCount < MAX_AUDIO_STREAMS) {
                AudioStremInfo *ai = &mi->m_AudioStreamInfo[mi->m_AudioStreamCount++];
                ai->m_bAudioStream = 1;
                ai->m_Channels = atoi(val(s, end, "channels"));
                ai->m_SampleRate = atoi(val(s, end, "sample_rate"));
                ai->m_BitRate = clamp32(atoll(val(s, end, "bit_rate")));
                to16(ai->m_CodecName, 32, val(s, end, "codec_name"));
                mi->m_defaultAudioStream = 0;
            }
        }
    }
    free(out.s);
    if (mi->m_FileSize <= 0) mi->m_FileSize = file_size(file);
    if (duration <= 0) return RC_UNSUPPORTED;
    mi->m_Duration = duration;
    if (!mi->m_bVideoStream && !mi->m_AudioStreamCount) return RC_NO_STREAM;
    return RC_SUCCESS;
}

/* Writes one frame at `us` to out (image2 muxer, one file). codec NULL: from the extension
   (png, jpg, else bmp). scale160: thumbnail size. */
static int grab_frame(const char *file, int64_t us, const char *out, const char *codec, int scale160)
{
    if (!file_exists(file)) return RC_FILE_NOT_FOUND;
    if (!isset(out)) return RC_INVALID_ARGUMENT;
    if (!codec) codec = ext_is(out, "png") ? "png" : ext_is(out, "jpg|jpeg") ? "mjpeg" : "bmp";
    char b[40];
    Args a = {0};
    args(&a, "ffmpeg", "-nostdin", "-y", "-loglevel", "error", "-ss", SEC(b, us < 0 ? 0 : us), "-i", file,
         "-frames:v", "1", "-f", "image2", "-update", "1", "-c:v", codec, NULL);
    if (scale160) args(&a, "-vf", "scale=160:-2", NULL);
    if (!strcmp(codec, "mjpeg")) args(&a, "-q:v", "2", NULL);
    arg(&a, out);
    unlink(out);
    run(&a, NULL, NULL, NULL, 0);
    args_free(&a);
    return file_size(out) > 0 ? RC_SUCCESS : RC_PROCESS_FAILED;
}

static __thread MediaInfo t_info;

int32_t GetMediaInfo(const wchar16 *fileName, const wchar16 *thumbnailPath, MediaInfo **info, int32_t flag)
{
    if (info) *info = NULL;
    if (!fileName || !info) return RC_INVALID_ARGUMENT;
    char *file = u8(fileName);
    Probe p;
    int rc = probe(file, &p);
    if (rc == RC_SUCCESS) {
        t_info = p.mi;
        *info = &t_info;
        char *thumb = u8(thumbnailPath);
        if (flag == 0 && p.mi.m_bVideoStream && isset(thumb)) {
            int64_t at = p.mi.m_Duration / 2 < 1000000 ? p.mi.m_Duration / 2 : 1000000;
            if (grab_frame(file, at, thumb, "bmp", 1) != RC_SUCCESS) log_line("thumbnail failed for %s", file);
        }
        free(thumb);
    }
    free(file);
    return rc;
}

int32_t GetMediaInfoImg(const wchar16 *fileName, const wchar16 *imagePath, void **ptr, int64_t position)
{
    if (ptr) *ptr = NULL;
    if (!fileName || !imagePath) return RC_INVALID_ARGUMENT;
    char *file = u8(fileName), *img = u8(imagePath);
    int rc = grab_frame(file, position, img, "bmp", 0);
    free(file); free(img);
    return rc;
}

/* ---------- the preview clock ---------- */

typedef struct { char *file; int64_t start, span; } Span;

static struct {
    pthread_mutex_t lock;
    Span *items;
    int n;
    int64_t length, base, t0;  /* position = base (+ now - t0 while playing) */
    int state;                 /* 0 stopped, 1 playing, 2 paused */
    int finished;
} P = { PTHREAD_MUTEX_INITIALIZER, NULL, 0, 0, 0, 0, 0, 0 };

static void free_spans(Span *sp, int n)
{
    for (int i = 0; sp && i < n; i++) free(sp[i].file);
    free(sp);
}

static int64_t player_pos(void)  /* with P.lock held */
{
    int64_t pos = P.base + (P.state == 1 ? now_us() - P.t0 : 0);
    if (pos < 0) pos = 0;
    if (pos >= P.length) {
        pos = P.length;
        if (P.state == 1) P.finished = 1;
    }
    return pos;
}

/* The item's span: MediaStartPos..MediaEndPos, or the whole file when the end is unset. */
static int item_span(const MediaItem *it, Span *sp)
{
    sp->start = it->MediaStartPos > 0 ? it->MediaStartPos : 0;
    if (it->MediaEndPos > sp->start) { sp->span = it->MediaEndPos - sp->start; return RC_SUCCESS; }
    Probe p;
    int rc = it->Info.m_Duration > 0 ? RC_SUCCESS : probe(sp->file, &p);
    sp->start = 0;
    sp->span = it->Info.m_Duration > 0 ? it->Info.m_Duration : rc ? 0 : p.mi.m_Duration;
    return rc;
}

/* A failed start leaves the current session as it was. */
int32_t PlayerStart(const MediaItem *items, int32_t count)
{
    if (!items || count < 1) return RC_INVALID_ARGUMENT;
    Span *sp = calloc((size_t)count, sizeof *sp);
    int64_t length = 0;
    int rc = sp ? RC_SUCCESS : RC_INVALID_ARGUMENT;
    for (int i = 0; i < count && rc == RC_SUCCESS; i++) {
        sp[i].file = u8(items[i].FileName);
        rc = file_exists(sp[i].file) ? item_span(&items[i], &sp[i]) : RC_FILE_NOT_FOUND;
        length += sp[i].span;
    }
    if (rc != RC_SUCCESS) { free_spans(sp, count); return rc; }
    pthread_mutex_lock(&P.lock);
    free_spans(P.items, P.n);
    P.items = sp; P.n = count; P.length = length;
    P.base = 0; P.t0 = now_us(); P.state = 1; P.finished = 0;
    pthread_mutex_unlock(&P.lock);
    return RC_SUCCESS;
}

#define LOCKED(body) do { pthread_mutex_lock(&P.lock); body; pthread_mutex_unlock(&P.lock); } while (0)

void PlayerPause(void) { LOCKED(if (P.state == 1) { P.base = player_pos(); P.state = 2; }); }
void PlayerResume(void) { LOCKED(if (P.state == 2) { P.t0 = now_us(); P.state = 1; }); }
void PlayerStop(void) { LOCKED(P.state = 0; P.base = 0; P.finished = 0); }

void PlayerSeek(int64_t position)
{
    LOCKED(P.base = position < 0 ? 0 : position > P.length ? P.length : position; P.t0 = now_us(); P.finished = 0);
}

int64_t PlayerGetPosition(void) { int64_t v; LOCKED(v = player_pos()); return v; }
int64_t PlayerGetLength(void) { int64_t v; LOCKED(v = P.length); return v; }
int32_t PlayerIsFinished(void) { int32_t v; LOCKED(player_pos(); v = P.finished); return v; }

int32_t PlayerSnapshot(const wchar16 *imagePath)
{
    if (!imagePath) return RC_INVALID_ARGUMENT;
    pthread_mutex_lock(&P.lock);
    if (P.n < 1) { pthread_mutex_unlock(&P.lock); return RC_INVALID_ARGUMENT; }
    int64_t pos = player_pos(), at = 0;
    char *file = NULL;
    for (int i = 0; i < P.n; i++) {
        const Span *sp = &P.items[i];
        if (pos < sp->span || i == P.n - 1) {
            int64_t last = sp->span - 100000;  /* the very end has no frame to show */
            at = sp->start + (pos < last ? pos : last > 0 ? last : 0);
            file = strdup(sp->file);
            break;
        }
        pos -= sp->span;
    }
    pthread_mutex_unlock(&P.lock);
    char *img = u8(imagePath);
    int rc = file ? grab_frame(file, at, img, NULL, 0) : RC_INVALID_ARGUMENT;
    free(file); free(img);
    return rc;
}

/* ---------- conversion ---------- */

/* Escapes a value for a filter option inside -filter_complex (option level, then graph level). */
static void fesc(Str *g, const char *s)
{
    Str lvl1 = {0};
    sadd(&lvl1, "");
    for (; *s; s++) sadd(&lvl1, strchr("\\':", *s) ? "\\%c" : "%c", *s);
    for (const char *t = lvl1.s; *t; t++) sadd(g, strchr("\\'[],;", *t) ? "\\%c" : "%c", *t);
    free(lvl1.s);
}

/* One filter chain being written into the graph g: filters are joined with ','. */
typedef struct { Str *g; int open; const char *nul; } Chain;  /* nul: "null" or "anull" */

static void f(Chain *c, const char *fmt, ...)
{
    if (c->open) sadd(c->g, ",");
    va_list ap;
    va_start(ap, fmt); vsadd(c->g, fmt, ap); va_end(ap);
    c->open = 1;
}

/* Ends the chain at a label and starts the next one with the given input labels. */
static void brk(Chain *c, const char *fmt, ...)
{
    if (!c->open) f(c, "%s", c->nul);
    va_list ap;
    va_start(ap, fmt); vsadd(c->g, fmt, ap); va_end(ap);
    c->open = 0;
}

static char *font_file(const TextInfo *ti)
{
    char *name = u8(ti->fontName);
    Args a = {0};
    args(&a, "fc-match", "-f", "%{file}", NULL);
    argf(&a, "%s%s%s", isset(name) ? name : "sans-serif", ti->fontStyle & 1 ? ":weight=bold" : "",
         ti->fontStyle & 2 ? ":slant=italic" : "");
    Str out = {0};
    int rc = access("/usr/bin/fc-match", X_OK) == 0 ? run(&a, &out, NULL, NULL, 0) : -1;
    args_free(&a);
    free(name);
    if (rc == 0 && file_exists(out.s)) return out.s;
    free(out.s);
    return strdup(DEFAULT_FONT);
}

typedef struct {
    char *file;
    Probe p;
    int64_t ss, span;
    int whole, hv, ha;   /* whole file; has video / audio in the output */
    int cw, ch;          /* picture size after crop and rotation */
    int w, h;            /* ... and after the 16:9 / 4:3 padding */
    int wm_input;        /* input index of the image watermark, -1 for none */
} Job;

typedef struct { ProgressCallback cb; int64_t total; int last; } Progress;

static void on_progress(const char *line, void *ctx)
{
    Progress *pr = ctx;
    if (!pr->cb || pr->total <= 0 || strncmp(line, "out_time_us=", 12)) return;
    if (line[12] < '0' || line[12] > '9') return;  /* "N/A" or negative at the start */
    long long pct = atoll(line + 12) * 100 / pr->total;
    if (pct > 99) pct = 99;
    if (pct != pr->last) { pr->last = (int)pct; pr->cb((int32_t)pct); }
}

static void video_chain(Str *g, const MediaItem *it, Job *j, int i, int TW, int TH, const char *fps)
{
    Chain c = { g, 0, "null" };
    char b1[40], b2[40], b3[40];
    int w = j->p.mi.m_Width, h = j->p.mi.m_Height;
    const WatermarkInfo *wm = &it->WaterMarkInfo;
    if (j->wm_input >= 0) {
        sadd(g, "[%d:v]", j->wm_input);
        if (wm->water_W > 0 && wm->water_H > 0) f(&c, "scale=%d:%d", wm->water_W, wm->water_H);
        f(&c, "format=rgba,colorchannelmixer=aa=%s", fixed(b1, wm->transparency * 1000LL / 255, 3));
        brk(&c, "[wm%d];", i);
    }
    sadd(g, "[%d:%d]", i, j->p.vstream);
    int x = 0, y = 0;  /* the crop's origin: the watermark box is in source pixels */
    if (it->CropW > 0 && it->CropH > 0 && (it->CropW != w || it->CropH != h)) {
        x = it->CropX < 0 ? 0 : it->CropX; y = it->CropY < 0 ? 0 : it->CropY;
        f(&c, "crop=%d:%d:%d:%d", it->CropW, it->CropH, x, y);
    }
    x = wm->water_X > x ? wm->water_X - x : 0; y = wm->water_Y > y ? wm->water_Y - y : 0;
    switch (it->RotateAngle) {
    case 90: f(&c, "transpose=2"); break;
    case 180: f(&c, "hflip,vflip"); break;
    case 270: f(&c, "transpose=1"); break;
    }
    if (it->RotateFlip_X) f(&c, "hflip");
    if (it->RotateFlip_Y) f(&c, "vflip");
    if (it->Brightness || it->Contrast || it->Satruation)
        f(&c, "eq=brightness=%s:contrast=%s:saturation=%s", fixed(b1, it->Brightness * 5LL, 3),
          fixed(b2, 1000 + it->Contrast * 5LL, 3), fixed(b3, 1000 + it->Satruation * 5LL, 3));
    switch (it->EffectID) {
    case EFFECT_GRAY: f(&c, "hue=s=0"); break;
    case EFFECT_EMBOSS: f(&c, "format=gray,convolution=0m=-1 -1 0 -1 0 1 0 1 1:0bias=128,format=yuv420p"); break;
    case EFFECT_OLD_FILM:  /* sepia and moving grain */
        f(&c, "colorchannelmixer=.393:.769:.189:0:.349:.686:.168:0:.272:.534:.131,noise=alls=20:allf=t"); break;
    }
    if (it->EffectID_3d >= EFFECT3D_RED_CYAN && it->EffectID_3d <= EFFECT3D_AMBER_BLUE) {
        static const char *mode[] = { "", "arcd", "agmc", "aybd" };
        int depth = it->PEffectArgs_3D.arg1 < -20 ? -20 : it->PEffectArgs_3D.arg1 > 20 ? 20 : it->PEffectArgs_3D.arg1;
        int d = 2 * abs(depth);
        f(&c, "split");
        brk(&c, "[l%d][r%d];[r%d]", i, i, i);
        if (d > 0 && depth > 0) f(&c, "crop=iw-%d:ih:0:0,pad=iw+%d:ih:%d:0", d, d, d);
        if (d > 0 && depth < 0) f(&c, "crop=iw-%d:ih:%d:0,pad=iw+%d:ih:0:0", d, d, d);
        brk(&c, "[rs%d];[l%d][rs%d]", i, i, i);
        f(&c, "hstack,stereo3d=sbsl:%s", mode[it->EffectID_3d]);
    }
    if (j->wm_input >= 0) {
        brk(&c, "[pre%d];[pre%d][wm%d]", i, i, i);
        f(&c, "overlay=%d:%d", x, y);
    } else if (wm->watermartType == WATERMARK_TYPE_TEXT) {
        char *text = u8(wm->waterText), *font = font_file(&wm->fontInfo);
        size_t k = 0;
        for (char *s = text; *s; s++) if (*s != '\r') text[k++] = *s;  /* CRLF from the text box */
        text[k] = 0;
        if (*text) {
            uint32_t rgb = wm->fontInfo.fontColor & 0xFFFFFF;
            f(&c, "drawtext=fontfile=");
            fesc(g, font);
            sadd(g, ":expansion=none:text=");
            fesc(g, text);
            sadd(g, ":fontsize=%d:fontcolor=0x%06X@%s:x=%d:y=%d", wm->fontInfo.fontSize > 0 ? wm->fontInfo.fontSize : 24,
                 (unsigned)rgb, fixed(b1, wm->transparency * 1000LL / 255, 3), x, y);
        }
        free(text); free(font);
    }
    if (j->w != j->cw || j->h != j->ch)  /* 16:9 or 4:3 view */
        f(&c, "pad=%d:%d:(ow-iw)/2:(oh-ih)/2", j->w, j->h);
    if (it->Video_FadeIn_len > 0) f(&c, "fade=t=in:st=0:d=%lld", (long long)it->Video_FadeIn_len);
    if (it->Video_FadeOut_len > 0) {
        int64_t st = j->span - it->Video_FadeOut_len * 1000000;
        f(&c, "fade=t=out:st=%s:d=%lld", SEC(b1, st < 0 ? 0 : st), (long long)it->Video_FadeOut_len);
    }
    if (j->w != TW || j->h != TH) {
        if (it->ViewType == VIEW_FULL) f(&c, "scale=%d:%d", TW, TH);
        else f(&c, "scale=%d:%d:force_original_aspect_ratio=decrease:force_divisible_by=2,"
                   "pad=%d:%d:(ow-iw)/2:(oh-ih)/2", TW, TH, TW, TH);
    }
    if (*fps) f(&c, "fps=%s", fps);
    f(&c, "format=yuv420p,setsar=1");
    brk(&c, "[v%d];", i);
}

/* Picture size after crop, rotation and the 16:9 / 4:3 padding. */
static void edited_size(const MediaItem *it, Job *j)
{
    int w = j->p.mi.m_Width, h = j->p.mi.m_Height;
    if (it->CropW > 0 && it->CropH > 0) { w = it->CropW; h = it->CropH; }
    if (it->RotateAngle == 90 || it->RotateAngle == 270) { int t = w; w = h; h = t; }
    j->cw = w; j->ch = h;
    if (it->ViewType == VIEW_16_9 || it->ViewType == VIEW_4_3) {
        int aw = it->ViewType == VIEW_16_9 ? 16 : 4, ah = it->ViewType == VIEW_16_9 ? 9 : 3;
        if ((long long)w * ah > (long long)h * aw) h = (int)(((long long)w * ah / aw + 1) & ~1LL);
        else if ((long long)w * ah < (long long)h * aw) w = (int)(((long long)h * aw / ah + 1) & ~1LL);
    }
    j->w = w > 1 ? w : 2;  /* never 0: it is divided by */
    j->h = h > 1 ? h : 2;
}

int32_t ConvertMedia(const MediaItem *items, int32_t count, const ConvertOption *option,
                     const MetaData *meta, const wchar16 *outPath, ProgressCallback progress)
{
    if (!items || count < 1 || !option || !outPath) return RC_INVALID_ARGUMENT;
    pthread_mutex_lock(&g_conv_lock);
    g_stop = 0;
    pthread_mutex_unlock(&g_conv_lock);

    char *out = u8(outPath), *vc = u8(option->vcodec), *ac = u8(option->acodec), *cover = NULL;
    if (ext_is(out, "mp3|m4a|wav|wma|aac|flac|ac3|opus|oga|mka|aiff|amr")) *vc = 0;  /* audio-only containers */
    char b1[40], b2[40];
    Job *J = calloc((size_t)count, sizeof *J);
    Args a = {0};
    Str g = {0}, base = {0};
    int rc = J && *out ? RC_SUCCESS : RC_INVALID_ARGUMENT, out_v = 0, out_a = 0, first_v = -1, first_a = -1;
    int64_t total = 0;
    struct stat ost;
    int have_out = stat(out, &ost) == 0;

    for (int i = 0; i < count && rc == RC_SUCCESS; i++) {
        const MediaItem *it = &items[i];
        Job *j = &J[i];
        j->file = u8(it->FileName);
        j->wm_input = -1;
        if ((rc = probe(j->file, &j->p)) != RC_SUCCESS) break;
        struct stat ist;
        if (have_out && stat(j->file, &ist) == 0 && ist.st_dev == ost.st_dev && ist.st_ino == ost.st_ino) {
            rc = RC_INVALID_ARGUMENT;  /* would overwrite its own input */
            break;
        }
        int64_t dur = j->p.mi.m_Duration;
        j->whole = it->MediaEndPos <= it->MediaStartPos;
        j->ss = j->whole || it->MediaStartPos < 0 ? 0 : it->MediaStartPos;
        j->span = j->whole ? dur : it->MediaEndPos - j->ss;
        if (j->ss + j->span > dur && dur > j->ss) j->span = dur - j->ss;
        j->hv = *vc && j->p.mi.m_bVideoStream && !it->VideoDisable;
        j->ha = *ac && j->p.mi.m_AudioStreamCount > 0 && !it->AudioDisable;
        if (j->hv) { out_v = 1; edited_size(it, j); if (first_v < 0) first_v = i; }
        if (j->ha) { out_a = 1; if (first_a < 0) first_a = i; }
        total += j->span;
    }
    if (rc == RC_SUCCESS && !out_v && !out_a) rc = RC_NO_STREAM;
    if (rc != RC_SUCCESS) goto done;

    /* Output picture size: the option's, or the first video item's after its edits (even). */
    int TW = 0, TH = 0;
    char fps[32] = "";
    if (out_v) {
        Job *fv = &J[first_v];
        TW = option->width > 0 ? option->width : option->height > 0 ? (int)((long long)fv->w * option->height / fv->h) : fv->w;
        TH = option->height > 0 ? option->height : option->width > 0 ? (int)((long long)fv->h * option->width / fv->w) : fv->h;
        TW = TW < 2 ? 2 : TW & ~1;
        TH = TH < 2 ? 2 : TH & ~1;
        if (option->frameRate > 0) snprintf(fps, sizeof fps, "%d", option->frameRate);
        else if (count > 1) snprintf(fps, sizeof fps, "%s", *fv->p.fps ? fv->p.fps : "25");
    }
    /* Audio format shared by concatenated items. */
    const AudioStremInfo *fa = out_a ? &J[first_a].p.mi.m_AudioStreamInfo[0] : NULL;
    int SR = option->sampleRate > 0 ? option->sampleRate : fa && fa->m_SampleRate > 0 ? fa->m_SampleRate : 44100;
    const char *layout = option->channels == 1 || (option->channels != 2 && fa && fa->m_Channels == 1) ? "mono" : "stereo";

    /* Output name parts, for split pieces. */
    const char *ext = ext_of(out);
    sput(&base, out, strlen(out) - strlen(ext));
    int split = option->m_SplitTime > 0;

    args(&a, "ffmpeg", "-nostdin", "-y", "-progress", "pipe:1", "-nostats", "-loglevel", "error", NULL);
    for (int i = 0; i < count; i++) {
        if (!J[i].whole) args(&a, "-ss", SEC(b1, J[i].ss), "-t", SEC(b2, J[i].span), NULL);
        args(&a, "-i", J[i].file, NULL);
    }
    int next = count, cover_in = -1;
    for (int i = 0; i < count; i++) {
        const WatermarkInfo *wm = &items[i].WaterMarkInfo;
        char *img = wm->watermartType == WATERMARK_TYPE_IMAGE && J[i].hv ? u8(wm->imagePath) : NULL;
        if (img && file_exists(img)) { args(&a, "-i", img, NULL); J[i].wm_input = next++; }
        free(img);
    }
    if (meta && !split && ext_is(out, "mp3|m4a|mp4|m4v|mov")) {
        cover = u8(meta->ImagePath);
        if (file_exists(cover)) { args(&a, "-i", cover, NULL); cover_in = next++; }
    }

    /* The filter graph: one chain per item and stream, then concat. */
    for (int i = 0; i < count; i++) {
        const MediaItem *it = &items[i];
        Job *j = &J[i];
        if (out_v && j->hv) {
            video_chain(&g, it, j, i, TW, TH, fps);
        } else if (out_v) {
            sadd(&g, "color=c=black:s=%dx%d:r=%s:d=%s,format=yuv420p,setsar=1[v%d];", TW, TH,
                 *fps ? fps : "25", SEC(b1, j->span), i);
        }
        if (out_a && j->ha) {
            Chain c = { &g, 0, "anull" };
            sadd(&g, "[%d:a:0]", i);
            if (it->Volume > 0 && it->Volume != 1.0f) f(&c, "volume=%s", fixed(b1, (long long)(it->Volume * 1000 + 0.5f), 3));
            if (it->FadeIn_length > 0) f(&c, "afade=t=in:st=0:d=%d", it->FadeIn_length);
            if (it->FadeOut_length > 0) {
                int64_t st = j->span - it->FadeOut_length * 1000000LL;
                f(&c, "afade=t=out:st=%s:d=%d", SEC(b1, st < 0 ? 0 : st), it->FadeOut_length);
            }
            if (count > 1) {
                f(&c, "aresample=%d,aformat=sample_fmts=fltp:sample_rates=%d:channel_layouts=%s", SR, SR, layout);
            } else {
                if (option->sampleRate > 0) f(&c, "aresample=%d", option->sampleRate);
                if (option->channels == 1 || option->channels == 2) f(&c, "aformat=channel_layouts=%s", layout);
            }
            brk(&c, "[a%d];", i);
        } else if (out_a) {
            sadd(&g, "anullsrc=r=%d:cl=%s,atrim=duration=%s,aformat=sample_fmts=fltp[a%d];", SR, layout, SEC(b1, j->span), i);
        }
    }
    const char *vlabel = "[v0]", *alabel = "[a0]";
    if (count > 1) {
        for (int i = 0; i < count; i++) {
            if (out_v) sadd(&g, "[v%d]", i);
            if (out_a) sadd(&g, "[a%d]", i);
        }
        sadd(&g, "concat=n=%d:v=%d:a=%d%s%s", count, out_v, out_a, out_v ? "[vout]" : "", out_a ? "[aout]" : "");
        vlabel = "[vout]"; alabel = "[aout]";
    } else if (g.n && g.s[g.n - 1] == ';') {
        g.s[--g.n] = 0;
    }
    args(&a, "-filter_complex", g.s, NULL);

    if (out_v) {
        args(&a, "-map", vlabel, "-c:v:0", vc, NULL);
        if (option->videoBitrate > 0) { arg(&a, "-b:v:0"); argf(&a, "%dk", option->videoBitrate); }
        if (split) { arg(&a, "-force_key_frames"); argf(&a, "expr:gte(t,n_forced*%d)", option->m_SplitTime); }
    }
    if (out_a) {
        args(&a, "-map", alabel, "-c:a", ac, NULL);
        if (option->audioBitrate > 0) { arg(&a, "-b:a"); argf(&a, "%dk", option->audioBitrate); }
        if (option->sampleRate > 0) { arg(&a, "-ar"); argf(&a, "%d", option->sampleRate); }
        if (option->channels > 0) { arg(&a, "-ac"); argf(&a, "%d", option->channels); }
    } else {
        arg(&a, "-an");
    }
    if (cover_in >= 0) {  /* the cover follows the main video stream, if any */
        arg(&a, "-map"); argf(&a, "%d:v:0", cover_in);
        argf(&a, "-c:v:%d", out_v); arg(&a, ext_is(cover, "png") ? "png" : "mjpeg");
        argf(&a, "-disposition:v:%d", out_v); arg(&a, "attached_pic");
        if (ext_is(out, "mp3")) args(&a, "-id3v2_version", "3", NULL);
    } else if (!out_v) {
        arg(&a, "-vn");
    }
    if (meta) {
        const char *keys[] = { "title", "artist", "album", "date", "genre", "comment" };
        const wchar16 *vals[] = { meta->Title, meta->Artist, meta->Album, meta->Year, meta->Genre, meta->Comment };
        for (int k = 0; k < 6; k++) {
            char *v = u8(vals[k]);
            if (*v) { arg(&a, "-metadata"); argf(&a, "%s=%s", keys[k], v); }
            free(v);
        }
    }
    if (split) {
        args(&a, "-f", "segment", "-segment_start_number", "1", "-reset_timestamps", "1", "-segment_time", NULL);
        argf(&a, "%d", option->m_SplitTime);
        Str pat = {0};
        for (const char *s = base.s ? base.s : ""; *s; s++) sadd(&pat, *s == '%' ? "%%%%" : "%c", *s);
        sadd(&pat, "_%%03d%s", ext);
        arg(&a, pat.s);
        free(pat.s);
    } else {
        arg(&a, out);
    }

    Progress pr = { progress, total, -1 };
    int code = run(&a, NULL, on_progress, &pr, 1);
    pthread_mutex_lock(&g_conv_lock);
    int stopped = g_stop;
    pthread_mutex_unlock(&g_conv_lock);
    Str piece = {0};  /* name_001.ext, name_002.ext, ... */
    sadd(&piece, "%s_001%s", base.s ? base.s : "", ext);
    if (stopped) rc = RC_STOPPED;
    else if (code != 0 || file_size(split ? piece.s : out) <= 0) rc = RC_PROCESS_FAILED;
    if (rc == RC_SUCCESS && progress) progress(100);
    if (rc != RC_SUCCESS && !split) unlink(out);
    for (int k = 2; rc != RC_SUCCESS && split && unlink(piece.s) == 0; k++) {  /* partial pieces */
        piece.n = 0;
        sadd(&piece, "%s_%03d%s", base.s ? base.s : "", k, ext);
    }
    free(piece.s);

done:
    log_line("ConvertMedia -> %d", rc);
    for (int i = 0; J && i < count; i++) free(J[i].file);
    free(J); free(out); free(vc); free(ac); free(cover); free(g.s); free(base.s);
    args_free(&a);
    return rc;
}

void StopConvert(void)
{
    pthread_mutex_lock(&g_conv_lock);
    g_stop = 1;
    g_stop_at = now_us();
    if (g_conv_pid > 0) kill(g_conv_pid, SIGTERM);
    pthread_mutex_unlock(&g_conv_lock);
}
