using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ProFile.Controls;
using VideoConVerterApp.CustContrls;

namespace VideoConVerterApp.Convercer
{
    /// <summary>
    /// Converts the list's rows with the media engine. The static state is shared with the main
    /// window; one instance serves one run, on its own thread.
    /// </summary>
    public class ConverterManager
    {
        public static ProfileManager ConvertProFile { get; set; }
        public static bool IsConverting { get; set; }
        public static bool IsMergeFiles { get; set; }
        public static bool IsApplyToAll { get; set; }
        public static bool IsSuccess { get; private set; }
        public static PlayListItem LastOptionItem { get; set; }
        /// <summary>Set to 1 to stop the running conversion.</summary>
        public static int FunctionIdens { get; set; }

        public static event EventHandler ConvertStateChanged;

        private readonly MainForm _owner;
        private string _outputDir;

        public ConverterManager(MainForm owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Makes sure the output folder exists.
        /// </summary>
        public void CanConvert()
        {
            _outputDir = ProjectInfoManager.SysSetInfo.SysUserSetInfo.Options.OutPutPath;
            Directory.CreateDirectory(_outputDir);
        }

        /// <summary>
        /// Converts every visible row to its profile (or, when merging, all rows into one file),
        /// moving each row's state and progress, until done or stopped.
        /// </summary>
        public void StartConvert()
        {
            FunctionIdens = 0;
            IsSuccess = false;
            bool allDone = true;
            // The list's placeholder row for a merge unchecks the merge box, so the choice is
            // taken now and the box checked again at the end, so the main window puts the rows back.
            bool merge = IsMergeFiles;
            try
            {
                List<PlayListItem> rows = new List<PlayListItem>();
                OnUi(() =>
                {
                    foreach (PlayListItem item in _owner.playListView.ItemsList)
                    {
                        if (item.Visible)
                        {
                            rows.Add(item);
                        }
                    }
                });
                RaiseStateChanged();
                if (merge && rows.Count > 0)
                {
                    PlayListItem mergeRow = null;
                    OnUi(() => mergeRow = _owner.playListView.ItemsList[0]);
                    List<StructDLL.MediaItem> items = new List<StructDLL.MediaItem>();
                    foreach (PlayListItem row in rows)
                    {
                        items.AddRange(VideoPlay.GetMediaItemInfoByListItem(row));
                    }
                    allDone = Convert(mergeRow, items.ToArray(), rows[0], mergeRow.VideoOutName);
                }
                else
                {
                    foreach (PlayListItem row in rows)
                    {
                        if (FunctionIdens == 1)
                        {
                            allDone = false;
                            break;
                        }
                        allDone &= Convert(row, VideoPlay.GetMediaItemInfoByListItem(row), row, row.VideoOutName);
                    }
                }
            }
            catch (Exception ex)
            {
                allDone = false;
                DRM.MessagePro.LogManager.WriteLineError("Conversion failed: " + ex);
            }
            IsSuccess = allDone && FunctionIdens != 1;
            OnUi(() => ((CheckBox)_owner.Controls.Find("mergeFilesCheck", true)[0]).Checked = merge);
            IsConverting = false;
            RaiseStateChanged();
        }

        /// <summary>
        /// Converts the items into one output named after name, with the options and metadata of
        /// source; row shows the state and progress.
        /// </summary>
        private bool Convert(PlayListItem row, StructDLL.MediaItem[] items, PlayListItem source, string name)
        {
            OnUi(() => { row.Progress = 0; row.ConvertState = ConvertStates.CONVERTING; });
            StructDLL.ConvertOption option = source.ItemConfigInfo.ConvertOptionInfo;
            StructDLL.MetaData meta = source.ItemConfigInfo.IsLoadMetaInfo ? source.ItemConfigInfo.MetaDatInfo : new StructDLL.MetaData();
            // A split output is written as name_001.ext, name_002.ext, ...: its first piece must be free too.
            string piece = option.m_SplitTime > 0 ? "_001" : "", free = name;
            for (int n = 1; File.Exists(Path.Combine(_outputDir, free + piece + option.outfile)); n++)
            {
                free = name + "(" + n + ")";
            }
            string outPath = Path.Combine(_outputDir, free + option.outfile);
            FuncDLL.ProgressCallback progress = percent =>
            {
                if (FunctionIdens == 1)
                {
                    FuncDLL.StopConvert();
                }
                _owner.BeginInvoke(new Action(() => row.Progress = percent));
            };
            IntPtr native = FuncDLL.ItemsToNative(items);
            int ret;
            try
            {
                ret = FuncDLL.ConvertMedia(native, items.Length, ref option, ref meta, outPath, progress);
            }
            finally
            {
                FuncDLL.FreeItems(native, items.Length);
            }
            if (ret != 0)
            {
                DRM.MessagePro.LogManager.WriteLineError("Failed to convert " + outPath + ": " +
                    StructDLL.GetErrorString((StructDLL.ResultCode)ret));
            }
            OnUi(() => row.ConvertState = ret == 0 ? ConvertStates.SUCCESS : ConvertStates.FAILED);
            return ret == 0;
        }

        private void RaiseStateChanged()
        {
            if (ConvertStateChanged != null)
            {
                OnUi(() => ConvertStateChanged(this, EventArgs.Empty));
            }
        }

        private void OnUi(Action action)
        {
            if (_owner.InvokeRequired)
            {
                _owner.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
