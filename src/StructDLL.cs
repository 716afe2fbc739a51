/*
 * Declares the data shared with the native media engine: result codes and their messages, option
 * enums, and sequential Unicode structs. Field order and field types define the native layout, so
 * reordering, adding or retyping a field changes what the engine reads. Strings are either fixed
 * inline buffers (ByValTStr) or pointers to null-terminated UTF-16 text (LPWStr). Enum fields
 * travel as 32-bit ints.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The structures, enums and constants shared with the native media engine. The layouts are
/// mirrored by stubs/engine/engine.h and must change together with it.
/// </summary>
public static class StructDLL
{
    /// <summary>The 3D depth argument that means no depth is set.</summary>
    public const int NoneValue = 0;
    /// <summary>The default 3D depth in slider units (depth + 20).</summary>
    public const int DefaultDepthValue = 25;

    /// <summary>
    /// The numeric values are the engine's codes, and GetErrorString turns each one into text.
    /// </summary>
    public enum ResultCode
    {
        Success = 0,
        FileNotFound = 1,
        UnsupportedFormat = 2,
        NoStream = 3,
        ProcessFailed = 4,
        Stopped = 5,
        InvalidArgument = 6,
    }

    public enum ViewTypes { Original = 0, Full = 1, _16__9 = 2, _4__3 = 3 }

    public enum Effects { No_Effect = 0, Gray = 1, Emboss = 2, Old_film = 3 }

    public enum Effects_3D { Turn_off_3D_Effect = 0, Red_Cyan = 1, Green_Magenta = 2, Amber_Blue = 3 }

    /// <summary>
    /// The values are the numbers in the names rather than 0 to 3, so an index cannot be cast
    /// straight to this type: (RotateAngles)1 is not ROTATE_ANGLE_90.
    /// </summary>
    public enum RotateAngles { ROTATE_ANGLE_0 = 0, ROTATE_ANGLE_90 = 90, ROTATE_ANGLE_180 = 180, ROTATE_ANGLE_270 = 270 }

    /// <summary>
    /// CHANGE_ALL is 3, which is the two change bits 1 and 2 together.
    /// </summary>
    public enum WATERMARK_FLAG { WATERMARK_FLAG_NONE = 0, WATERMARK_FLAG_CHANGE_AREA = 1, WATERMARK_FLAG_CHANGE_IMAGE = 2, WATERMARK_FLAG_CHANGE_ALL = 3 }

    public enum Water_Type { WATERMARK_TYPE_NONE = 0, WATERMARK_TYPE_IMAGE = 1, WATERMARK_TYPE_TEXT = 2 }

    /// <summary>
    /// Each value is a single bit, so styles combine: Bold | Italic is 3. The numbers equal those
    /// of System.Drawing.FontStyle, so a cast between the two keeps the same style.
    /// </summary>
    public enum FontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

    /// <summary>
    /// The message for an engine result code; null for success.
    /// </summary>
    public static string GetErrorString(ResultCode code)
    {
        // A code outside the enum reaches the default case: (ResultCode)9 gives "Unknown error
        // (9).". Callers must handle the null returned for Success.
        switch (code)
        {
            case ResultCode.Success: return null;
            case ResultCode.FileNotFound: return "The file does not exist.";
            case ResultCode.UnsupportedFormat: return "The file format is not supported.";
            case ResultCode.NoStream: return "The file has no playable stream.";
            case ResultCode.ProcessFailed: return "The media engine failed to process the file.";
            case ResultCode.Stopped: return "The operation was stopped.";
            case ResultCode.InvalidArgument: return "Invalid parameter.";
            default: return "Unknown error (" + (int)code + ").";
        }
    }

    /// <summary>
    /// Every field is a 4-byte int except the codec name, which is a fixed 32-character UTF-16
    /// buffer held inside the struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct AudioStremInfo
    {
        public int m_bAudioStream;
        public int m_Channels;
        public int m_SampleRate;
        public int m_BitRate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string m_CodecName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MediaInfo
    {
        /// <summary>Microseconds.</summary>
        public long m_Duration;
        public long m_FileSize;
        /// <summary>
        /// The flag is an int rather than a bool, so it keeps a 4-byte slot in the layout.
        /// </summary>
        public int m_bVideoStream;
        public int m_Width;
        public int m_Height;
        public int m_BitRate;
        public int m_VideoBitRate;
        public double m_FrameRate;
        /// <summary>
        /// These buffers take 32 and 64 UTF-16 characters inside the struct, so the native side
        /// must declare the same sizes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string m_VideoCodec;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string m_Format;
        public int m_AudioStreamCount;
        public int m_defaultAudioStream;
        /// <summary>
        /// Exactly 8 AudioStremInfo entries are laid out inline; m_AudioStreamCount is a separate
        /// field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public AudioStremInfo[] m_AudioStreamInfo;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct EffectsArgs
    {
        public int arg1;
        public int arg2;
        public int arg3;
        public int arg4;
        public int arg5;
        public int arg6;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TextInfo
    {
        /// <summary>
        /// An LPWStr field holds a pointer to null-terminated UTF-16 text, not the text itself, so
        /// the struct's size does not depend on the length of the string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string fontName;
        public int fontSize;
        public FontStyle fontStyle;
        /// <summary>0xAARRGGBB.</summary>
        public uint fontColor;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WatermarkInfo
    {
        public WATERMARK_FLAG m_changed_flag;
        /// <summary>0 (clear) to 255 (opaque).</summary>
        public int transparency;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string waterText;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string imagePath;
        public Water_Type watermartType;
        public int water_X;
        public int water_Y;
        public int water_W;
        public int water_H;
        /// <summary>
        /// TextInfo is nested by value, so its four fields sit inline at the end of this struct.
        /// </summary>
        public TextInfo fontInfo;
    }

    /// <summary>
    /// One source span with its edits. Times are microseconds; fades are whole seconds. The edited
    /// members are properties because AdjustmentForm sets them by name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MediaItem
    {
        /// <summary>
        /// The private fields set the native layout in declaration order. The properties below only
        /// wrap them and add nothing to the layout.
        /// </summary>
        private int cbsize;
        [MarshalAs(UnmanagedType.LPWStr)]
        private string fileName;
        private MediaInfo info;
        private long mediaStartPos;
        private long mediaEndPos;
        /// <summary>
        /// Fields that share one declaration still take consecutive slots, in the order they are
        /// written.
        /// </summary>
        private int cropX, cropY, cropW, cropH;
        private int videoDisable, audioDisable;
        private float volume;
        private int fadeIn_length, fadeOut_length;
        private long video_FadeIn_len, video_FadeOut_len;
        /// <summary>
        /// Stored as an int for the engine. The EnableHwaccel property converts it, storing 1 for
        /// true and reading any non-zero value as true.
        /// </summary>
        private int enableHwaccel;
        private Effects effectID;
        private Effects_3D effectID_3d;
        private EffectsArgs pEffectArgs_3D;
        private ViewTypes viewType;
        private int brightness, contrast, satruation;
        private WatermarkInfo waterMarkInfo;
        private int rotateFlip_X, rotateFlip_Y;
        private RotateAngles rotateAngle;

        public int Cbsize { get { return cbsize; } set { cbsize = value; } }
        public string FileName { get { return fileName; } set { fileName = value; } }
        public MediaInfo Info { get { return info; } set { info = value; } }
        public long MediaStartPos { get { return mediaStartPos; } set { mediaStartPos = value; } }
        public long MediaEndPos { get { return mediaEndPos; } set { mediaEndPos = value; } }
        public int CropX { get { return cropX; } set { cropX = value; } }
        public int CropY { get { return cropY; } set { cropY = value; } }
        public int CropW { get { return cropW; } set { cropW = value; } }
        public int CropH { get { return cropH; } set { cropH = value; } }
        public int VideoDisable { get { return videoDisable; } set { videoDisable = value; } }
        public int AudioDisable { get { return audioDisable; } set { audioDisable = value; } }
        public float Volume { get { return volume; } set { volume = value; } }
        public int FadeIn_length { get { return fadeIn_length; } set { fadeIn_length = value; } }
        public int FadeOut_length { get { return fadeOut_length; } set { fadeOut_length = value; } }
        public long Video_FadeIn_len { get { return video_FadeIn_len; } set { video_FadeIn_len = value; } }
        public long Video_FadeOut_len { get { return video_FadeOut_len; } set { video_FadeOut_len = value; } }
        public bool EnableHwaccel { get { return enableHwaccel != 0; } set { enableHwaccel = value ? 1 : 0; } }
        public Effects EffectID { get { return effectID; } set { effectID = value; } }
        public Effects_3D EffectID_3d { get { return effectID_3d; } set { effectID_3d = value; } }
        public EffectsArgs PEffectArgs_3D { get { return pEffectArgs_3D; } set { pEffectArgs_3D = value; } }
        public ViewTypes ViewType { get { return viewType; } set { viewType = value; } }
        public int Brightness { get { return brightness; } set { brightness = value; } }
        public int Contrast { get { return contrast; } set { contrast = value; } }
        public int Satruation { get { return satruation; } set { satruation = value; } }
        public WatermarkInfo WaterMarkInfo { get { return waterMarkInfo; } set { waterMarkInfo = value; } }
        public int RotateFlip_X { get { return rotateFlip_X; } set { rotateFlip_X = value; } }
        public int RotateFlip_Y { get { return rotateFlip_Y; } set { rotateFlip_Y = value; } }
        public RotateAngles RotateAngle { get { return rotateAngle; } set { rotateAngle = value; } }
    }

    /// <summary>
    /// The output settings of one row. outfile is the output extension (".mp4"); sizes of 0 and
    /// rates of 0 keep the source's; m_SplitTime is the piece length in seconds, 0 for none.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ConvertOption
    {
        /// <summary>
        /// outfile, vcodec and acodec are pointers, and a null string is marshaled as a null
        /// pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string outfile;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string vcodec;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string acodec;
        public int width;
        public int height;
        /// <summary>kbit/s.</summary>
        public int videoBitrate;
        /// <summary>kbit/s.</summary>
        public int audioBitrate;
        public int frameRate;
        public int sampleRate;
        public int channels;
        public int m_SplitTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MetaData
    {
        /// <summary>
        /// All seven members are string pointers, Year included, so each one marshals as a null
        /// pointer when unset.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string Title;
        [MarshalAs(UnmanagedType.LPWStr)] public string Artist;
        [MarshalAs(UnmanagedType.LPWStr)] public string Album;
        [MarshalAs(UnmanagedType.LPWStr)] public string Year;
        [MarshalAs(UnmanagedType.LPWStr)] public string Genre;
        [MarshalAs(UnmanagedType.LPWStr)] public string Comment;
        [MarshalAs(UnmanagedType.LPWStr)] public string ImagePath;
    }
}
