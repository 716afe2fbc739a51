using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VideoConVerterApp;
using VideoConVerterApp.CustContrls;

/// <summary>
/// Media helpers and the preview player shared by the main window, the trim and the edit dialogs.
/// </summary>
public static class VideoPlay
{
    private static readonly string[] AudioExtensions =
    {
        ".mp3", ".wav", ".wma", ".m4a", ".aac", ".ac3", ".flac", ".ogg", ".oga", ".opus", ".ape", ".amr", ".aif", ".aiff", ".mka", ".mp2", ".au",
    };

    private static readonly Player _player = new Player();

    public enum PlayerState
    {
        Default,
        IsPlaying,
        IsPausing,
        Finished,
    }

    public static Player VideoPlayer
    {
        get { return _player; }
    }

    /// <summary>
    /// The string without surrounding blanks, cut to at most byteCount bytes of UTF-16.
    /// </summary>
    public static string TrimString(string s, int byteCount)
    {
        s = s.Trim();
        int chars = byteCount / 2;
        return s.Length > chars ? s.Substring(0, chars) : s;
    }

    /// <summary>
    /// False for the audio-only formats, by extension.
    /// </summary>
    public static bool IsVideo(string fileName)
    {
        return Array.IndexOf(AudioExtensions, Path.GetExtension(fileName ?? "").ToLower()) < 0;
    }

    /// <summary>
    /// Microseconds as HH:MM:SS.
    /// </summary>
    public static string FormatTime(long time)
    {
        long seconds = Math.Max(0, time) / 1000000;
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// The row's media item, or one item per kept segment when the row merges its segments; then
    /// only the first keeps the fade-in and only the last the fade-out.
    /// </summary>
    public static StructDLL.MediaItem[] GetMediaItemInfoByListItem(PlayListItem item)
    {
        StructDLL.MediaItem info = item.ItemConfigInfo.MediaItemInfo;
        List<StructDLL.MediaItem> items = new List<StructDLL.MediaItem>();
        if (item.IsMerge && item.MediaTimespans.Count > 1)
        {
            foreach (VideoTimespan span in item.MediaTimespans)
            {
                if (!span.IsSave)
                {
                    continue;
                }
                StructDLL.MediaItem part = info;
                part.MediaStartPos = span.StartTime;
                part.MediaEndPos = span.EndTime;
                if (items.Count > 0)
                {
                    part.FadeIn_length = 0;
                    part.Video_FadeIn_len = 0;
                }
                part.FadeOut_length = 0;
                part.Video_FadeOut_len = 0;
                items.Add(part);
            }
        }
        if (items.Count == 0)
        {
            return new[] { info };
        }
        StructDLL.MediaItem last = items[items.Count - 1];
        last.FadeOut_length = info.FadeOut_length;
        last.Video_FadeOut_len = info.Video_FadeOut_len;
        items[items.Count - 1] = last;
        return items.ToArray();
    }

    /// <summary>
    /// Stops the preview and detaches the last owner's bar and handlers, so that the next owner
    /// starts clean.
    /// </summary>
    public static void Display()
    {
        _player.StopPlay();
        _player.Detach();
    }

    /// <summary>
    /// The preview player: the engine keeps the clock over the items' span, a UI timer moves the
    /// progress bar and reports the end.
    /// </summary>
    public class Player
    {
        private readonly Timer _timer = new Timer { Interval = 200 };
        private PlayerState _state = PlayerState.Default;
        private PlayProgressBar _progress;
        private StructDLL.MediaItem[] _items = new StructDLL.MediaItem[0];

        public event EventHandler PlayStateChanged;

        public Player()
        {
            _timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// Setting it raises PlayStateChanged when it changes.
        /// </summary>
        public PlayerState PlayState
        {
            get { return _state; }
            set
            {
                if (_state == value)
                {
                    return;
                }
                _state = value;
                if (value != PlayerState.IsPlaying)
                {
                    _timer.Stop();
                }
                if (PlayStateChanged != null)
                {
                    PlayStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The bar the player moves; dragging it seeks.
        /// </summary>
        public PlayProgressBar PlayProgress
        {
            get { return _progress; }
            set
            {
                if (_progress != null)
                {
                    _progress.DragValueChanged -= Progress_DragValueChanged;
                }
                _progress = value;
                if (_progress != null)
                {
                    _progress.DragValueChanged += Progress_DragValueChanged;
                }
            }
        }

        internal void Detach()
        {
            PlayStateChanged = null;
            PlayProgress = null;
        }

        /// <summary>
        /// Starts the preview of the items; 0, or the engine's result code.
        /// </summary>
        public int StartPlay(StructDLL.MediaItem[] items, Panel playPanel, Panel renderPanel)
        {
            IntPtr native = FuncDLL.ItemsToNative(items);
            int ret;
            try
            {
                ret = FuncDLL.PlayerStart(native, items.Length);
            }
            finally
            {
                FuncDLL.FreeItems(native, items.Length);
            }
            if (ret != 0)
            {
                return ret;
            }
            _items = (StructDLL.MediaItem[])items.Clone();
            if (_progress != null)
            {
                _progress.MaxValue = FuncDLL.PlayerGetLength();
                _progress.Value = 0;
            }
            PlayState = PlayerState.IsPlaying;
            _timer.Start();
            return 0;
        }

        public void StopPlay()
        {
            _timer.Stop();
            FuncDLL.PlayerStop();
            if (_progress != null)
            {
                _progress.Value = 0;
            }
            PlayState = PlayerState.Default;
        }

        public void PausePlay()
        {
            FuncDLL.PlayerPause();
            PlayState = PlayerState.IsPausing;
        }

        public void ResumePlay()
        {
            FuncDLL.PlayerResume();
            PlayState = PlayerState.IsPlaying;
            _timer.Start();
        }

        public long GetCurrentTime()
        {
            return FuncDLL.PlayerGetPosition();
        }

        /// <summary>
        /// Seeks; a finished preview plays on from there.
        /// </summary>
        public void SetPlayTime(long time)
        {
            FuncDLL.PlayerSeek(time);
            if (_state == PlayerState.Finished)
            {
                PlayState = PlayerState.IsPlaying;
                _timer.Start();
            }
            if (_progress != null)
            {
                _progress.Value = FuncDLL.PlayerGetPosition();
            }
        }

        /// <summary>
        /// Writes the frame at the current position into the snapshot folder.
        /// </summary>
        public void ClipPicture()
        {
            string dir = ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.SnapShotDir;
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Snapshot" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
            int ret = FuncDLL.PlayerSnapshot(path);
            if (ret != 0)
            {
                DRM.MessagePro.LogManager.WriteLineError("Snapshot failed: " + StructDLL.GetErrorString((StructDLL.ResultCode)ret));
            }
        }

        public void SetCrop(int x, int y, int w, int h)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                _items[i].CropX = x;
                _items[i].CropY = y;
                _items[i].CropW = w;
                _items[i].CropH = h;
            }
        }

        public StructDLL.MediaItem getItem(int index)
        {
            return _items[Math.Max(0, Math.Min(index, _items.Length - 1))];
        }

        /// <summary>
        /// Takes the item's edits for the item at index, or for all items when index is -1; each
        /// keeps its own span.
        /// </summary>
        public void SetPlayStyle(StructDLL.MediaItem item, bool isWater, int index)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                if (index == -1 || index == i)
                {
                    StructDLL.MediaItem styled = item;
                    styled.MediaStartPos = _items[i].MediaStartPos;
                    styled.MediaEndPos = _items[i].MediaEndPos;
                    _items[i] = styled;
                }
            }
        }

        public void SetVideoTransitionStyle(StructDLL.MediaItem item, bool isWater, int index)
        {
            SetPlayStyle(item, isWater, index);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_progress != null)
            {
                _progress.Value = FuncDLL.PlayerGetPosition();
            }
            if (FuncDLL.PlayerIsFinished() != 0)
            {
                PlayState = PlayerState.Finished;
            }
        }

        private void Progress_DragValueChanged(object sender, PlayProgressBar.ProgressDragValueChangedEventArgs e)
        {
            FuncDLL.PlayerSeek(_progress.Value);
        }
    }
}
