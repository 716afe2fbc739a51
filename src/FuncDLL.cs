using System;
using System.Runtime.InteropServices;

namespace VideoConVerterApp
{
    /// <summary>
    /// The native media engine's entry points and the window-manager call the forms use.
    /// </summary>
    public static class FuncDLL
    {
        private const string Engine = "VideoEngine.dll";

        public delegate void ProgressCallback(int percent);

        [DllImport(Engine)]
        public static extern int GetMediaInfo(IntPtr fileName, IntPtr thumbnailPath, out IntPtr mediaInfo, int flag);

        [DllImport(Engine)]
        public static extern int GetMediaInfoImg(IntPtr fileName, IntPtr imagePath, out IntPtr ptr, long position);

        [DllImport(Engine)]
        public static extern int PlayerStart(IntPtr items, int count);

        [DllImport(Engine)]
        public static extern void PlayerPause();

        [DllImport(Engine)]
        public static extern void PlayerResume();

        [DllImport(Engine)]
        public static extern void PlayerStop();

        [DllImport(Engine)]
        public static extern void PlayerSeek(long position);

        [DllImport(Engine)]
        public static extern long PlayerGetPosition();

        [DllImport(Engine)]
        public static extern long PlayerGetLength();

        [DllImport(Engine)]
        public static extern int PlayerIsFinished();

        [DllImport(Engine, CharSet = CharSet.Unicode)]
        public static extern int PlayerSnapshot(string imagePath);

        [DllImport(Engine, CharSet = CharSet.Unicode)]
        public static extern int ConvertMedia(IntPtr items, int count, ref StructDLL.ConvertOption option,
            ref StructDLL.MetaData meta, string outPath, ProgressCallback progress);

        [DllImport(Engine)]
        public static extern void StopConvert();

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(HandleRef hWnd, HandleRef hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        /// <summary>
        /// Copies the items into one native block for the engine; free it with FreeItems.
        /// </summary>
        public static IntPtr ItemsToNative(StructDLL.MediaItem[] items)
        {
            int size = Marshal.SizeOf(typeof(StructDLL.MediaItem));
            IntPtr block = Marshal.AllocHGlobal(size * Math.Max(1, items.Length));
            for (int i = 0; i < items.Length; i++)
            {
                Marshal.StructureToPtr(items[i], block + i * size, false);
            }
            return block;
        }

        public static void FreeItems(IntPtr block, int count)
        {
            int size = Marshal.SizeOf(typeof(StructDLL.MediaItem));
            for (int i = 0; i < count; i++)
            {
                Marshal.DestroyStructure(block + i * size, typeof(StructDLL.MediaItem));
            }
            Marshal.FreeHGlobal(block);
        }
    }
}
