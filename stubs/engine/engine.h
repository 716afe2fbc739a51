/*
 * Stand-in for the native media engine (libVideoEngine.so, imported by FuncDLL as "VideoEngine.dll").
 * The real engine is not available here; this one hands the work to Debian's ffprobe and ffmpeg.
 * The layouts mirror src/StructDLL.cs (LayoutKind.Sequential, natural alignment on x86_64);
 * strings cross as UTF-16 (wchar16), as the C# side passes them.
 */
#ifndef VIDEO_ENGINE_H
#define VIDEO_ENGINE_H
#include <stdint.h>

typedef uint16_t wchar16;

enum ResultCode { RC_SUCCESS = 0, RC_FILE_NOT_FOUND = 1, RC_UNSUPPORTED = 2, RC_NO_STREAM = 3,
                  RC_PROCESS_FAILED = 4, RC_STOPPED = 5, RC_INVALID_ARGUMENT = 6 };
enum ViewTypes { VIEW_ORIGINAL = 0, VIEW_FULL = 1, VIEW_16_9 = 2, VIEW_4_3 = 3 };
enum Effects { EFFECT_NONE = 0, EFFECT_GRAY = 1, EFFECT_EMBOSS = 2, EFFECT_OLD_FILM = 3 };
enum Effects3D { EFFECT3D_OFF = 0, EFFECT3D_RED_CYAN = 1, EFFECT3D_GREEN_MAGENTA = 2, EFFECT3D_AMBER_BLUE = 3 };
enum WaterType { WATERMARK_TYPE_NONE = 0, WATERMARK_TYPE_IMAGE = 1, WATERMARK_TYPE_TEXT = 2 };
/* FontStyle: System.Drawing's values: Bold 1, Italic 2, Underline 4, Strikeout 8. */

typedef struct {
    int32_t m_bAudioStream;
    int32_t m_Channels;
    int32_t m_SampleRate;
    int32_t m_BitRate;            /* bit/s */
    wchar16 m_CodecName[32];
} AudioStremInfo;

#define MAX_AUDIO_STREAMS 8
typedef struct {
    int64_t m_Duration;           /* microseconds */
    int64_t m_FileSize;           /* bytes */
    int32_t m_bVideoStream;
    int32_t m_Width;
    int32_t m_Height;
    int32_t m_BitRate;            /* bit/s, whole file */
    int32_t m_VideoBitRate;       /* bit/s */
    double  m_FrameRate;
    wchar16 m_VideoCodec[32];
    wchar16 m_Format[64];
    int32_t m_AudioStreamCount;
    int32_t m_defaultAudioStream; /* index into m_AudioStreamInfo, -1 for none */
    AudioStremInfo m_AudioStreamInfo[MAX_AUDIO_STREAMS];
} MediaInfo;

typedef struct { int32_t arg1, arg2, arg3, arg4, arg5, arg6; } EffectsArgs; /* arg1: 3D depth (-20..20, 0 none), arg6: 3D effect id */

typedef struct {
    wchar16 *fontName;
    int32_t fontSize;
    int32_t fontStyle;
    uint32_t fontColor;           /* 0xAARRGGBB */
} TextInfo;

typedef struct {
    int32_t m_changed_flag;
    int32_t transparency;         /* 0 clear .. 255 opaque */
    wchar16 *waterText;
    wchar16 *imagePath;
    int32_t watermartType;        /* enum WaterType */
    int32_t water_X, water_Y, water_W, water_H; /* in source pixels */
    TextInfo fontInfo;
} WatermarkInfo;

typedef struct {
    int32_t Cbsize;
    wchar16 *FileName;
    MediaInfo Info;
    int64_t MediaStartPos, MediaEndPos;   /* microseconds */
    int32_t CropX, CropY, CropW, CropH;   /* source pixels; W/H 0 = no crop */
    int32_t VideoDisable, AudioDisable;
    float Volume;                         /* 1.0 = unchanged */
    int32_t FadeIn_length, FadeOut_length;/* audio fades, whole seconds */
    int64_t Video_FadeIn_len, Video_FadeOut_len; /* video fades, whole seconds */
    int32_t EnableHwaccel;
    int32_t EffectID;                     /* enum Effects */
    int32_t EffectID_3d;                  /* enum Effects3D */
    EffectsArgs PEffectArgs_3D;
    int32_t ViewType;                     /* enum ViewTypes */
    int32_t Brightness, Contrast, Satruation; /* -200..200, 0 = unchanged */
    WatermarkInfo WaterMarkInfo;
    int32_t RotateFlip_X, RotateFlip_Y;   /* 1 = flip horizontally / vertically */
    int32_t RotateAngle;                  /* degrees counterclockwise: 0, 90, 180, 270 */
} MediaItem;

typedef struct {
    wchar16 *outfile;             /* output extension, ".mp4" */
    wchar16 *vcodec;              /* ffmpeg encoder name, NULL or "" for none/audio only */
    wchar16 *acodec;              /* ffmpeg encoder name */
    int32_t width, height;        /* 0 = keep */
    int32_t videoBitrate;         /* kbit/s, 0 = encoder default */
    int32_t audioBitrate;         /* kbit/s, 0 = encoder default */
    int32_t frameRate;            /* 0 = keep */
    int32_t sampleRate;           /* 0 = keep */
    int32_t channels;             /* 0 = keep */
    int32_t m_SplitTime;          /* seconds per piece, 0 = one file */
} ConvertOption;

typedef struct {
    wchar16 *Title, *Artist, *Album, *Year, *Genre, *Comment, *ImagePath; /* NULL or "" = not set */
} MetaData;

typedef void (*ProgressCallback)(int32_t percent);

/* Probing. flag 1 = audio-only file (no thumbnail). Returns a ResultCode; *info points to engine-owned memory. */
int32_t GetMediaInfo(const wchar16 *fileName, const wchar16 *thumbnailPath, MediaInfo **info, int32_t flag);
/* Writes the frame at position (microseconds) to imagePath (BMP). *ptr is set to NULL. */
int32_t GetMediaInfoImg(const wchar16 *fileName, const wchar16 *imagePath, void **ptr, int64_t position);

/* Preview clock over the items' spans (the renderer is not rebuilt). */
int32_t PlayerStart(const MediaItem *items, int32_t count);
void PlayerPause(void);
void PlayerResume(void);
void PlayerStop(void);
void PlayerSeek(int64_t position);        /* microseconds from the start of the first span */
int64_t PlayerGetPosition(void);
int64_t PlayerGetLength(void);
int32_t PlayerIsFinished(void);
int32_t PlayerSnapshot(const wchar16 *imagePath); /* frame at the current position */

/* Conversion of items into one output (several items are concatenated). outPath is the full path
   with extension; with m_SplitTime > 0 the pieces are written as name_001.ext, name_002.ext, ...
   meta may be NULL. progress may be NULL. */
int32_t ConvertMedia(const MediaItem *items, int32_t count, const ConvertOption *option,
                     const MetaData *meta, const wchar16 *outPath, ProgressCallback progress);
void StopConvert(void);

#endif
