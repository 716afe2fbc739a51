/*
 * Runs a borderless modal dialog for editing the playback settings of a list of media items while
 * previewing them in a shared player: crop and view type, color effects, 3D effect, rotation and
 * flip, audio volume and fades, video fade transitions, and watermark. The ShowDialog overload
 * copies each visible item's settings into a working list, then the Load handler fills the
 * controls from the first item and the thumbnails. The editing handlers write each change into the
 * working entry of the selected thumbnail through SaveConfigTemp or SaveTransitionTemp, which also
 * push it to the player while it is playing or paused. Custom window messages carry crop and
 * watermark rectangle changes back from the player. OkBtn copies the working list onto the source
 * items.
 */
using DRM.Controls;
using DRM.FaceManager;
using ProFile.Controls;
using ProjectInfoManger;
using ShowMessage;
using static StructDLL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;
using static VideoPlay;
using Timer = System.Windows.Forms.Timer;

namespace VideoConVerterApp
{
    /// <summary>
    /// Holds the edit state for one dialog session. The item lists are rebuilt on each ShowDialog
    /// call, and the handlers index them with ImgPreList.SelectedIndex, so the thumbnail order must
    /// match the list order.
    /// </summary>
    public class AdjustmentForm : Form
    {
        /// <summary>
        /// Window message that DefWndProc turns into PlayerState.Finished on the shared player.
        /// </summary>
        private const int MSG_RENDER_END = 0x7EA;
        /// <summary>
        /// Window message whose LParam is an index into the player's items; DefWndProc hands it to
        /// SetCropInfoByDll.
        /// </summary>
        private const int MSG_CROP_CHANGE = 0x7EB;
        /// <summary>
        /// Window size message id; DefWndProc matches the same value as a literal to restart the
        /// fade-in after a restore.
        /// </summary>
        private const int WM_SIZE = 5;
        /// <summary>
        /// Window message whose WParam and LParam each pack two 16-bit halves of a watermark
        /// rectangle, unpacked by SetWatermarkInfoByDll.
        /// </summary>
        private const int MSG_WATERMARK_CHANGE = 0x7EC;
        /// <summary>
        /// Smallest crop size in preview-panel pixels that the crop spinners must leave;
        /// cropMinWidth and cropMinHeight scale it to video pixels.
        /// </summary>
        private const int _minWidthHeight = 20;
        private IContainer components;
        private PictureBox MainImage;
        private DRMLabel TitleLab;
        private XuImageButton ExitBtn;
        private XuImageButton OkBtn;
        private XuImageButton MinBtn;
        private XuImageButton PlayBtn;
        private XuImageButton StopBtn;
        private XuImageButton ClockwiseVideoBtn;
        private XuImageButton HorizontalVideoBtn;
        private XuImageButton VerticalVideoBtn;
        private XuImageButton TabCropBtn;
        private XuImageButton TabEffectBtn;
        private Panel TabCropPanel;
        private Panel TabEffectPanel;
        private XuImageButton CropResetBtn;
        private XuImageButton EffectResetBtn;
        private DRMLabel ZoomLab;
        private DRMLabel BottomLab;
        private DRMLabel TopLab;
        private DRMLabel RightLab;
        private DRMLabel LeftLab;
        private NumericUpDown BottomNum;
        private NumericUpDown TopNum;
        private NumericUpDown RightNum;
        private NumericUpDown LeftNum;
        private ComboBox ViewTypesBox;
        private ComboBox EffectBox;
        private DRMLabel EffectLab;
        private DRMLabel SaturationLab;
        private DRMLabel ContrastLab;
        private DRMLabel BrightLab;
        private PlayProgressBar VideoTrack_TBar;
        private PlayProgressBar EffectSaturation_Track;
        private PlayProgressBar EffectContrast_Track;
        private PlayProgressBar EffectBright_Track;
        /// <summary>
        /// 图片显示控件
        /// </summary>
        private ImagePreviewList ImgPreList;
        /// <summary>
        /// 画布, 显示图片缩放处理结果
        /// </summary>
        private Panel OutputPanel;
        /// <summary>
        /// 视频的缩略图
        /// </summary>
        private DoubleBufferedPanel OriginalPanel;
        private XuImageButton AntiClockwiseVideoBtn;
        private DRMLabel PlayerTimeLab;
        private Timer StartTimer;
        private DRMLabel DepthLab;
        private PlayProgressBar EffectDepth_Track;
        private Panel Tab3DEffectPanel;
        private XuImageButton btn_effectReset3D;
        private NewCombobox EffectBox_3d;
        private XuImageButton Tab3DEffectBtn;
        private DRMImageList IMG_Glasses;
        private DRMLabel EffectLab_3d;
        private Panel TabAudioEffectPanel;
        private PlayProgressBar Volume_Track;
        private DRMLabel VolumeLab;
        private XuImageButton btn_audioReset;
        private XuImageButton TabAudioEffectBtn;
        private DRMLabel VolumeFadeInLab;
        private DRMLabel VolumeFadeOutLab;
        private PlayProgressBar VolumeFadeOut_Track;
        private PlayProgressBar VolumeFadeIn_Track;
        private XuImageButton btn_addVol;
        private XuImageButton btn_subVol;
        private DRMLabel ShowFadeOutLab;
        private DRMLabel ShowFadeInLab;
        private XuImageButton SetFadeOutDownBtn;
        private XuImageButton SetFadeOutUpBtn;
        private XuImageButton SetFadeInDownBtn;
        private XuImageButton SetFadeInUpBtn;
        private PictureBox ShowFadeOutPic;
        private PictureBox ShowFadeInPic;
        private DRMLabel VolumeValueLab;
        private PictureBox pic_playaudio;
        private Panel TabWatermarkPanel;
        private DRMLabel TransparencyNumLab;
        private XuImageButton WaterFontBtn;
        private XuImageButton ImageWaterBtn;
        private NewRadioButton rbTextType;
        private NewRadioButton rbImageType;
        private NewRadioButton rbNone;
        private PlayProgressBar Transparency_Track;
        private DRMLabel TransparencyLab;
        private XuImageButton TabWatermarkBtn;
        private XuImageButton ApplytoallBtn;
        private TextBox WaterText;
        private Panel TabTransitionPanel;
        private Label TranShowFadeOutLab;
        private Label TranShowFadeInLab;
        private PictureBox TranShowFadeOutPic;
        private PictureBox TranShowFadeInPic;
        private Label TranFadeInLab;
        private Label TranFadeOutLab;
        private XuImageButton TranSetFadeOutDownBtn;
        private XuImageButton TranSetFadeOutUpBtn;
        private XuImageButton TranSetFadeInDownBtn;
        private XuImageButton TranSetFadeInUpBtn;
        private PlayProgressBar TranFadeOut_Track;
        private PlayProgressBar TranFadeIn_Track;
        private XuImageButton btn_TranReset;
        private XuImageButton TabTranBtn;

        /// <summary>
        /// Only the items that were visible when ShowDialog was called, in thumbnail order; OkBtn
        /// writes the edited settings back onto these.
        /// </summary>
        private List<PlayListItem> _items;//源数据        
        /// <summary>
        /// Working copy of each item's MediaItemInfo, at the same index as _items. Every edit lands
        /// here before OK.
        /// </summary>
        private List<MediaItem> _itemOptions;//编辑后的参数
        /// <summary>
        /// Watermark mode of each item, at the same index as _items: 0 none, 1 image, 2 text, as
        /// set by rbNone_Click.
        /// </summary>
        private List<int> _itemWaterSelect;
        /// <summary>
        /// Set while code writes the crop spinners, so their ValueChanged handlers return at once
        /// and the save helpers skip the player update.
        /// </summary>
        private bool _notNumValueChanged = false;
        /// <summary>
        /// Hides VolumeValueLab again after a volume change. It ticks every 100 ms once started
        /// through TimerRun.
        /// </summary>
        private Timer _timerVolumeValue = new Timer();
        /// <summary>
        /// Milliseconds left before the volume value label is hidden; kept at zero or above by
        /// ShowVolumeValueTime.
        /// </summary>
        private int _showVolumeValueTime;
        private bool _timerRun;
        /// <summary>
        /// True only around save calls that change watermark data. Its value is passed to the
        /// player as the second argument of SetPlayStyle and SetVideoTransitionStyle.
        /// </summary>
        private bool isWater;
        private IntPtr _pMediaItemsArray = IntPtr.Zero;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Several controls share one handler: the three effect tracks share
        /// EffectValue_Track_ValueChanged and are told apart by Tag, and the three watermark radio
        /// buttons share rbNone_Click and are told apart by Name. EffectBox raises its handler on
        /// both selection change and click. The form starts at Opacity 0 with StartTimer enabled,
        /// so it fades in on show.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TitleLab = new DRM.Controls.DRMLabel();
            this.TabCropPanel = new System.Windows.Forms.Panel();
            this.ViewTypesBox = new System.Windows.Forms.ComboBox();
            this.BottomNum = new System.Windows.Forms.NumericUpDown();
            this.TopNum = new System.Windows.Forms.NumericUpDown();
            this.RightNum = new System.Windows.Forms.NumericUpDown();
            this.LeftNum = new System.Windows.Forms.NumericUpDown();
            this.ZoomLab = new DRM.Controls.DRMLabel();
            this.BottomLab = new DRM.Controls.DRMLabel();
            this.TopLab = new DRM.Controls.DRMLabel();
            this.RightLab = new DRM.Controls.DRMLabel();
            this.LeftLab = new DRM.Controls.DRMLabel();
            this.CropResetBtn = new XuImageButton();
            this.TabEffectPanel = new System.Windows.Forms.Panel();
            this.EffectSaturation_Track = new PlayProgressBar();
            this.EffectContrast_Track = new PlayProgressBar();
            this.EffectBright_Track = new PlayProgressBar();
            this.EffectBox = new System.Windows.Forms.ComboBox();
            this.EffectLab = new DRM.Controls.DRMLabel();
            this.SaturationLab = new DRM.Controls.DRMLabel();
            this.ContrastLab = new DRM.Controls.DRMLabel();
            this.BrightLab = new DRM.Controls.DRMLabel();
            this.EffectResetBtn = new XuImageButton();
            this.DepthLab = new DRM.Controls.DRMLabel();
            this.OutputPanel = new System.Windows.Forms.Panel();
            this.MainImage = new System.Windows.Forms.PictureBox();
            this.PlayerTimeLab = new DRM.Controls.DRMLabel();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.Tab3DEffectPanel = new System.Windows.Forms.Panel();
            this.EffectLab_3d = new DRM.Controls.DRMLabel();
            this.EffectDepth_Track = new PlayProgressBar();
            this.EffectBox_3d = new VideoConVerterApp.CustContrls.NewCombobox();
            this.btn_effectReset3D = new XuImageButton();
            this.TabAudioEffectPanel = new System.Windows.Forms.Panel();
            this.VolumeValueLab = new DRM.Controls.DRMLabel();
            this.ShowFadeOutLab = new DRM.Controls.DRMLabel();
            this.ShowFadeInLab = new DRM.Controls.DRMLabel();
            this.SetFadeOutDownBtn = new XuImageButton();
            this.SetFadeOutUpBtn = new XuImageButton();
            this.SetFadeInDownBtn = new XuImageButton();
            this.SetFadeInUpBtn = new XuImageButton();
            this.ShowFadeOutPic = new System.Windows.Forms.PictureBox();
            this.ShowFadeInPic = new System.Windows.Forms.PictureBox();
            this.btn_addVol = new XuImageButton();
            this.btn_subVol = new XuImageButton();
            this.VolumeFadeOut_Track = new PlayProgressBar();
            this.VolumeFadeIn_Track = new PlayProgressBar();
            this.VolumeFadeInLab = new DRM.Controls.DRMLabel();
            this.VolumeFadeOutLab = new DRM.Controls.DRMLabel();
            this.Volume_Track = new PlayProgressBar();
            this.VolumeLab = new DRM.Controls.DRMLabel();
            this.btn_audioReset = new XuImageButton();
            this.pic_playaudio = new System.Windows.Forms.PictureBox();
            this.TabWatermarkPanel = new System.Windows.Forms.Panel();
            this.WaterText = new System.Windows.Forms.TextBox();
            this.ApplytoallBtn = new XuImageButton();
            this.TransparencyNumLab = new DRM.Controls.DRMLabel();
            this.WaterFontBtn = new XuImageButton();
            this.ImageWaterBtn = new XuImageButton();
            this.rbTextType = new NewRadioButton();
            this.rbImageType = new NewRadioButton();
            this.rbNone = new NewRadioButton();
            this.Transparency_Track = new PlayProgressBar();
            this.TransparencyLab = new DRM.Controls.DRMLabel();
            this.TabTransitionPanel = new System.Windows.Forms.Panel();
            this.btn_TranReset = new XuImageButton();
            this.TranSetFadeOutDownBtn = new XuImageButton();
            this.TranSetFadeOutUpBtn = new XuImageButton();
            this.TranSetFadeInDownBtn = new XuImageButton();
            this.TranSetFadeInUpBtn = new XuImageButton();
            this.TranFadeOut_Track = new PlayProgressBar();
            this.TranFadeIn_Track = new PlayProgressBar();
            this.TranShowFadeOutLab = new System.Windows.Forms.Label();
            this.TranShowFadeInLab = new System.Windows.Forms.Label();
            this.TranShowFadeOutPic = new System.Windows.Forms.PictureBox();
            this.TranShowFadeInPic = new System.Windows.Forms.PictureBox();
            this.TranFadeInLab = new System.Windows.Forms.Label();
            this.TranFadeOutLab = new System.Windows.Forms.Label();
            this.TabTranBtn = new XuImageButton();
            this.TabWatermarkBtn = new XuImageButton();
            this.TabAudioEffectBtn = new XuImageButton();
            this.Tab3DEffectBtn = new XuImageButton();
            this.OriginalPanel = new VideoConVerterApp.CustContrls.DoubleBufferedPanel();
            this.ImgPreList = new VideoConVerterApp.CustContrls.ImagePreviewList();
            this.VideoTrack_TBar = new PlayProgressBar();
            this.TabEffectBtn = new XuImageButton();
            this.TabCropBtn = new XuImageButton();
            this.VerticalVideoBtn = new XuImageButton();
            this.HorizontalVideoBtn = new XuImageButton();
            this.AntiClockwiseVideoBtn = new XuImageButton();
            this.ClockwiseVideoBtn = new XuImageButton();
            this.StopBtn = new XuImageButton();
            this.PlayBtn = new XuImageButton();
            this.MinBtn = new XuImageButton();
            this.OkBtn = new XuImageButton();
            this.ExitBtn = new XuImageButton();
            this.IMG_Glasses = new VideoConVerterApp.CustContrls.DRMImageList();
            this.TabCropPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BottomNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftNum)).BeginInit();
            this.TabEffectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).BeginInit();
            this.Tab3DEffectPanel.SuspendLayout();
            this.TabAudioEffectPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShowFadeOutPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowFadeInPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_playaudio)).BeginInit();
            this.TabWatermarkPanel.SuspendLayout();
            this.TabTransitionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TranShowFadeOutPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TranShowFadeInPic)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(10, 10);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(45, 13);
            this.TitleLab.TabIndex = 140;
            this.TitleLab.Text = "TitleLab";
            this.TitleLab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // TabCropPanel
            // 
            this.TabCropPanel.BackColor = System.Drawing.Color.Transparent;
            this.TabCropPanel.Controls.Add(this.ViewTypesBox);
            this.TabCropPanel.Controls.Add(this.BottomNum);
            this.TabCropPanel.Controls.Add(this.TopNum);
            this.TabCropPanel.Controls.Add(this.RightNum);
            this.TabCropPanel.Controls.Add(this.LeftNum);
            this.TabCropPanel.Controls.Add(this.ZoomLab);
            this.TabCropPanel.Controls.Add(this.BottomLab);
            this.TabCropPanel.Controls.Add(this.TopLab);
            this.TabCropPanel.Controls.Add(this.RightLab);
            this.TabCropPanel.Controls.Add(this.LeftLab);
            this.TabCropPanel.Controls.Add(this.CropResetBtn);
            this.TabCropPanel.Location = new System.Drawing.Point(55, 207);
            this.TabCropPanel.Name = "TabCropPanel";
            this.TabCropPanel.Size = new System.Drawing.Size(643, 69);
            this.TabCropPanel.TabIndex = 163;
            // 
            // ViewTypesBox
            // 
            this.ViewTypesBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ViewTypesBox.FormattingEnabled = true;
            this.ViewTypesBox.Items.AddRange(new object[] {
            "Original",
            "Full",
            "16:9",
            "4:3"});
            this.ViewTypesBox.Location = new System.Drawing.Point(49, 40);
            this.ViewTypesBox.Name = "ViewTypesBox";
            this.ViewTypesBox.Size = new System.Drawing.Size(121, 21);
            this.ViewTypesBox.TabIndex = 172;
            this.ViewTypesBox.SelectedIndexChanged += new System.EventHandler(this.ComboBoxConfig_SelectedIndexChanged);
            // 
            // BottomNum
            // 
            this.BottomNum.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.BottomNum.Location = new System.Drawing.Point(534, 8);
            this.BottomNum.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.BottomNum.Name = "BottomNum";
            this.BottomNum.Size = new System.Drawing.Size(84, 20);
            this.BottomNum.TabIndex = 171;
            this.BottomNum.ValueChanged += new System.EventHandler(this.BottomNum_ValueChanged);
            this.BottomNum.Leave += new System.EventHandler(this.NumericUpDownEmpty);
            // 
            // TopNum
            // 
            this.TopNum.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.TopNum.Location = new System.Drawing.Point(352, 8);
            this.TopNum.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.TopNum.Name = "TopNum";
            this.TopNum.Size = new System.Drawing.Size(69, 20);
            this.TopNum.TabIndex = 170;
            this.TopNum.ValueChanged += new System.EventHandler(this.TopNum_ValueChanged);
            this.TopNum.Leave += new System.EventHandler(this.NumericUpDownEmpty);
            // 
            // RightNum
            // 
            this.RightNum.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.RightNum.Location = new System.Drawing.Point(203, 8);
            this.RightNum.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.RightNum.Name = "RightNum";
            this.RightNum.Size = new System.Drawing.Size(70, 20);
            this.RightNum.TabIndex = 169;
            this.RightNum.ValueChanged += new System.EventHandler(this.RightNum_ValueChanged);
            this.RightNum.Leave += new System.EventHandler(this.NumericUpDownEmpty);
            // 
            // LeftNum
            // 
            this.LeftNum.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.LeftNum.Location = new System.Drawing.Point(49, 8);
            this.LeftNum.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.LeftNum.Name = "LeftNum";
            this.LeftNum.Size = new System.Drawing.Size(76, 20);
            this.LeftNum.TabIndex = 168;
            this.LeftNum.ValueChanged += new System.EventHandler(this.LeftNum_ValueChanged);
            this.LeftNum.Leave += new System.EventHandler(this.NumericUpDownEmpty);
            // 
            // ZoomLab
            // 
            this.ZoomLab.BackColor = System.Drawing.Color.Transparent;
            this.ZoomLab.Location = new System.Drawing.Point(13, 40);
            this.ZoomLab.Name = "ZoomLab";
            this.ZoomLab.Size = new System.Drawing.Size(58, 13);
            this.ZoomLab.TabIndex = 167;
            this.ZoomLab.Text = "Zoom";
            // 
            // BottomLab
            // 
            this.BottomLab.BackColor = System.Drawing.Color.Transparent;
            this.BottomLab.Location = new System.Drawing.Point(480, 10);
            this.BottomLab.Name = "BottomLab";
            this.BottomLab.Size = new System.Drawing.Size(58, 13);
            this.BottomLab.TabIndex = 166;
            this.BottomLab.Text = "Bottom";
            // 
            // TopLab
            // 
            this.TopLab.BackColor = System.Drawing.Color.Transparent;
            this.TopLab.Location = new System.Drawing.Point(310, 10);
            this.TopLab.Name = "TopLab";
            this.TopLab.Size = new System.Drawing.Size(58, 13);
            this.TopLab.TabIndex = 165;
            this.TopLab.Text = "Top";
            // 
            // RightLab
            // 
            this.RightLab.BackColor = System.Drawing.Color.Transparent;
            this.RightLab.Location = new System.Drawing.Point(153, 10);
            this.RightLab.Name = "RightLab";
            this.RightLab.Size = new System.Drawing.Size(58, 13);
            this.RightLab.TabIndex = 164;
            this.RightLab.Text = "Right";
            // 
            // LeftLab
            // 
            this.LeftLab.BackColor = System.Drawing.Color.Transparent;
            this.LeftLab.Location = new System.Drawing.Point(13, 10);
            this.LeftLab.Name = "LeftLab";
            this.LeftLab.Size = new System.Drawing.Size(36, 13);
            this.LeftLab.TabIndex = 163;
            this.LeftLab.Text = "Left";
            // 
            // CropResetBtn
            // 
            this.CropResetBtn.BackColor = System.Drawing.Color.Transparent;
            this.CropResetBtn.ButtonBackground = null;
            this.CropResetBtn.ButtonBackgroundB = null;
            this.CropResetBtn.ButtonIcon = null;
            this.CropResetBtn.Caption = "Reset";
            this.CropResetBtn.LabHint = true;
            this.CropResetBtn.Location = new System.Drawing.Point(509, 40);
            this.CropResetBtn.MouDisabled = null;
            this.CropResetBtn.MouDisabledB = null;
            this.CropResetBtn.MouMouseDown = null;
            this.CropResetBtn.MouMouseDownB = null;
            this.CropResetBtn.MouMouseOn = null;
            this.CropResetBtn.MouMouseOnB = null;
            this.CropResetBtn.MouNormal = null;
            this.CropResetBtn.MouNormalB = null;
            this.CropResetBtn.Name = "CropResetBtn";
            this.CropResetBtn.Selected = false;
            this.CropResetBtn.SelectedImage = null;
            this.CropResetBtn.SetTip = "";
            this.CropResetBtn.ShowCaption = true;
            this.CropResetBtn.ShowIcon = false;
            this.CropResetBtn.Size = new System.Drawing.Size(100, 25);
            this.CropResetBtn.TabIndex = 162;
            this.CropResetBtn.TextMove = true;
            this.CropResetBtn.Click += new System.EventHandler(this.CropResetBtn_Click);
            // 
            // TabEffectPanel
            // 
            this.TabEffectPanel.BackColor = System.Drawing.Color.Transparent;
            this.TabEffectPanel.Controls.Add(this.EffectSaturation_Track);
            this.TabEffectPanel.Controls.Add(this.EffectContrast_Track);
            this.TabEffectPanel.Controls.Add(this.EffectBright_Track);
            this.TabEffectPanel.Controls.Add(this.EffectBox);
            this.TabEffectPanel.Controls.Add(this.EffectLab);
            this.TabEffectPanel.Controls.Add(this.SaturationLab);
            this.TabEffectPanel.Controls.Add(this.ContrastLab);
            this.TabEffectPanel.Controls.Add(this.BrightLab);
            this.TabEffectPanel.Controls.Add(this.EffectResetBtn);
            this.TabEffectPanel.Location = new System.Drawing.Point(55, 283);
            this.TabEffectPanel.Name = "TabEffectPanel";
            this.TabEffectPanel.Size = new System.Drawing.Size(643, 80);
            this.TabEffectPanel.TabIndex = 164;
            this.TabEffectPanel.Visible = false;
            // 
            // EffectSaturation_Track
            // 
            this.EffectSaturation_Track.AlwayChangeValue = true;
            this.EffectSaturation_Track.AlwayShowProgressBtn = true;
            this.EffectSaturation_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.EffectSaturation_Track.CanChangeProgressByMouse = true;
            this.EffectSaturation_Track.ElementOffset_X = 6;
            this.EffectSaturation_Track.ForeColor = System.Drawing.Color.Transparent;
            this.EffectSaturation_Track.ForeImage = null;
            this.EffectSaturation_Track.Location = new System.Drawing.Point(406, 8);
            this.EffectSaturation_Track.MaxValue = ((long)(100));
            this.EffectSaturation_Track.Name = "EffectSaturation_Track";
            this.EffectSaturation_Track.ProgressBackImage = null;
            this.EffectSaturation_Track.ProgressHeight = 3;
            this.EffectSaturation_Track.ProgressWidth = 88;
            this.EffectSaturation_Track.Size = new System.Drawing.Size(100, 14);
            this.EffectSaturation_Track.TabIndex = 180;
            this.EffectSaturation_Track.Tag = "Satruation";
            this.EffectSaturation_Track.Value = ((long)(0));
            this.EffectSaturation_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.EffectSaturation_Track.ValueBtnImage = null;
            this.EffectSaturation_Track.ValueBtnRectangle = new System.Drawing.Rectangle(-1, 0, 14, 14);
            this.EffectSaturation_Track.ValueImageBtnDefault = null;
            this.EffectSaturation_Track.ValueImageBtnDisabled = null;
            this.EffectSaturation_Track.ValueImageBtnDown = null;
            this.EffectSaturation_Track.ValueImageBtnOn = null;
            this.EffectSaturation_Track.ValueChanged += new System.EventHandler(this.EffectValue_Track_ValueChanged);
            // 
            // EffectContrast_Track
            // 
            this.EffectContrast_Track.AlwayChangeValue = true;
            this.EffectContrast_Track.AlwayShowProgressBtn = true;
            this.EffectContrast_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.EffectContrast_Track.CanChangeProgressByMouse = true;
            this.EffectContrast_Track.ElementOffset_X = 6;
            this.EffectContrast_Track.ForeColor = System.Drawing.Color.Transparent;
            this.EffectContrast_Track.ForeImage = null;
            this.EffectContrast_Track.Location = new System.Drawing.Point(230, 8);
            this.EffectContrast_Track.MaxValue = ((long)(100));
            this.EffectContrast_Track.Name = "EffectContrast_Track";
            this.EffectContrast_Track.ProgressBackImage = null;
            this.EffectContrast_Track.ProgressHeight = 3;
            this.EffectContrast_Track.ProgressWidth = 88;
            this.EffectContrast_Track.Size = new System.Drawing.Size(100, 14);
            this.EffectContrast_Track.TabIndex = 179;
            this.EffectContrast_Track.Tag = "Contrast";
            this.EffectContrast_Track.Value = ((long)(0));
            this.EffectContrast_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.EffectContrast_Track.ValueBtnImage = null;
            this.EffectContrast_Track.ValueBtnRectangle = new System.Drawing.Rectangle(-1, 0, 14, 14);
            this.EffectContrast_Track.ValueImageBtnDefault = null;
            this.EffectContrast_Track.ValueImageBtnDisabled = null;
            this.EffectContrast_Track.ValueImageBtnDown = null;
            this.EffectContrast_Track.ValueImageBtnOn = null;
            this.EffectContrast_Track.ValueChanged += new System.EventHandler(this.EffectValue_Track_ValueChanged);
            // 
            // EffectBright_Track
            // 
            this.EffectBright_Track.AlwayChangeValue = true;
            this.EffectBright_Track.AlwayShowProgressBtn = true;
            this.EffectBright_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.EffectBright_Track.CanChangeProgressByMouse = true;
            this.EffectBright_Track.ElementOffset_X = 6;
            this.EffectBright_Track.ForeColor = System.Drawing.Color.Transparent;
            this.EffectBright_Track.ForeImage = null;
            this.EffectBright_Track.Location = new System.Drawing.Point(80, 8);
            this.EffectBright_Track.MaxValue = ((long)(100));
            this.EffectBright_Track.Name = "EffectBright_Track";
            this.EffectBright_Track.ProgressBackImage = null;
            this.EffectBright_Track.ProgressHeight = 3;
            this.EffectBright_Track.ProgressWidth = 78;
            this.EffectBright_Track.Size = new System.Drawing.Size(90, 14);
            this.EffectBright_Track.TabIndex = 178;
            this.EffectBright_Track.Tag = "Brightness";
            this.EffectBright_Track.Value = ((long)(0));
            this.EffectBright_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.EffectBright_Track.ValueBtnImage = null;
            this.EffectBright_Track.ValueBtnRectangle = new System.Drawing.Rectangle(-1, 0, 14, 14);
            this.EffectBright_Track.ValueImageBtnDefault = null;
            this.EffectBright_Track.ValueImageBtnDisabled = null;
            this.EffectBright_Track.ValueImageBtnDown = null;
            this.EffectBright_Track.ValueImageBtnOn = null;
            this.EffectBright_Track.ValueChanged += new System.EventHandler(this.EffectValue_Track_ValueChanged);
            // 
            // EffectBox
            // 
            this.EffectBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EffectBox.FormattingEnabled = true;
            this.EffectBox.Items.AddRange(new object[] {
            "No Effect",
            "Gray",
            "Emboss",
            "Old film"});
            this.EffectBox.Location = new System.Drawing.Point(91, 47);
            this.EffectBox.Name = "EffectBox";
            this.EffectBox.Size = new System.Drawing.Size(121, 21);
            this.EffectBox.TabIndex = 177;
            this.EffectBox.SelectedIndexChanged += new System.EventHandler(this.EffectBox_SelectedIndexChanged);
            this.EffectBox.Click += new System.EventHandler(this.EffectBox_SelectedIndexChanged);
            // 
            // EffectLab
            // 
            this.EffectLab.BackColor = System.Drawing.Color.Transparent;
            this.EffectLab.Location = new System.Drawing.Point(19, 47);
            this.EffectLab.Name = "EffectLab";
            this.EffectLab.Size = new System.Drawing.Size(65, 13);
            this.EffectLab.TabIndex = 176;
            this.EffectLab.Text = "Effect:";
            // 
            // SaturationLab
            // 
            this.SaturationLab.BackColor = System.Drawing.Color.Transparent;
            this.SaturationLab.Location = new System.Drawing.Point(336, 8);
            this.SaturationLab.Name = "SaturationLab";
            this.SaturationLab.Size = new System.Drawing.Size(58, 13);
            this.SaturationLab.TabIndex = 175;
            this.SaturationLab.Text = "Saturation";
            // 
            // ContrastLab
            // 
            this.ContrastLab.BackColor = System.Drawing.Color.Transparent;
            this.ContrastLab.Location = new System.Drawing.Point(177, 8);
            this.ContrastLab.Name = "ContrastLab";
            this.ContrastLab.Size = new System.Drawing.Size(58, 13);
            this.ContrastLab.TabIndex = 174;
            this.ContrastLab.Text = "Contrast";
            // 
            // BrightLab
            // 
            this.BrightLab.BackColor = System.Drawing.Color.Transparent;
            this.BrightLab.Location = new System.Drawing.Point(27, 8);
            this.BrightLab.Name = "BrightLab";
            this.BrightLab.Size = new System.Drawing.Size(58, 13);
            this.BrightLab.TabIndex = 173;
            this.BrightLab.Text = "Bright";
            // 
            // EffectResetBtn
            // 
            this.EffectResetBtn.BackColor = System.Drawing.Color.Transparent;
            this.EffectResetBtn.ButtonBackground = null;
            this.EffectResetBtn.ButtonBackgroundB = null;
            this.EffectResetBtn.ButtonIcon = null;
            this.EffectResetBtn.Caption = "Reset";
            this.EffectResetBtn.LabHint = true;
            this.EffectResetBtn.Location = new System.Drawing.Point(505, 50);
            this.EffectResetBtn.MouDisabled = null;
            this.EffectResetBtn.MouDisabledB = null;
            this.EffectResetBtn.MouMouseDown = null;
            this.EffectResetBtn.MouMouseDownB = null;
            this.EffectResetBtn.MouMouseOn = null;
            this.EffectResetBtn.MouMouseOnB = null;
            this.EffectResetBtn.MouNormal = null;
            this.EffectResetBtn.MouNormalB = null;
            this.EffectResetBtn.Name = "EffectResetBtn";
            this.EffectResetBtn.Selected = false;
            this.EffectResetBtn.SelectedImage = null;
            this.EffectResetBtn.SetTip = "";
            this.EffectResetBtn.ShowCaption = true;
            this.EffectResetBtn.ShowIcon = false;
            this.EffectResetBtn.Size = new System.Drawing.Size(100, 25);
            this.EffectResetBtn.TabIndex = 163;
            this.EffectResetBtn.TextMove = true;
            this.EffectResetBtn.Click += new System.EventHandler(this.EffectResetBtn_Click);
            // 
            // DepthLab
            // 
            this.DepthLab.Location = new System.Drawing.Point(248, 15);
            this.DepthLab.Name = "DepthLab";
            this.DepthLab.Size = new System.Drawing.Size(34, 15);
            this.DepthLab.TabIndex = 181;
            this.DepthLab.Text = "Depth";
            // 
            // OutputPanel
            // 
            this.OutputPanel.BackColor = System.Drawing.Color.Transparent;
            this.OutputPanel.Location = new System.Drawing.Point(375, 87);
            this.OutputPanel.Name = "OutputPanel";
            this.OutputPanel.Size = new System.Drawing.Size(323, 70);
            this.OutputPanel.TabIndex = 171;
            // 
            // MainImage
            // 
            this.MainImage.Location = new System.Drawing.Point(124, 12);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new System.Drawing.Size(139, 14);
            this.MainImage.TabIndex = 141;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // PlayerTimeLab
            // 
            this.PlayerTimeLab.Location = new System.Drawing.Point(615, 189);
            this.PlayerTimeLab.Name = "PlayerTimeLab";
            this.PlayerTimeLab.Size = new System.Drawing.Size(80, 15);
            this.PlayerTimeLab.TabIndex = 172;
            this.PlayerTimeLab.Text = "PlayerTimeLab";
            // 
            // StartTimer
            // 
            this.StartTimer.Enabled = true;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // Tab3DEffectPanel
            // 
            this.Tab3DEffectPanel.BackColor = System.Drawing.Color.Transparent;
            this.Tab3DEffectPanel.Controls.Add(this.EffectLab_3d);
            this.Tab3DEffectPanel.Controls.Add(this.EffectDepth_Track);
            this.Tab3DEffectPanel.Controls.Add(this.DepthLab);
            this.Tab3DEffectPanel.Controls.Add(this.EffectBox_3d);
            this.Tab3DEffectPanel.Controls.Add(this.btn_effectReset3D);
            this.Tab3DEffectPanel.Location = new System.Drawing.Point(55, 369);
            this.Tab3DEffectPanel.Name = "Tab3DEffectPanel";
            this.Tab3DEffectPanel.Size = new System.Drawing.Size(643, 67);
            this.Tab3DEffectPanel.TabIndex = 183;
            this.Tab3DEffectPanel.Visible = false;
            // 
            // EffectLab_3d
            // 
            this.EffectLab_3d.Location = new System.Drawing.Point(21, 16);
            this.EffectLab_3d.Name = "EffectLab_3d";
            this.EffectLab_3d.Size = new System.Drawing.Size(54, 15);
            this.EffectLab_3d.TabIndex = 185;
            this.EffectLab_3d.Text = "3D Effect:";
            // 
            // EffectDepth_Track
            // 
            this.EffectDepth_Track.AlwayChangeValue = true;
            this.EffectDepth_Track.AlwayShowProgressBtn = true;
            this.EffectDepth_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.EffectDepth_Track.CanChangeProgressByMouse = true;
            this.EffectDepth_Track.ElementOffset_X = 7;
            this.EffectDepth_Track.ForeColor = System.Drawing.Color.Transparent;
            this.EffectDepth_Track.ForeImage = null;
            this.EffectDepth_Track.Location = new System.Drawing.Point(295, 13);
            this.EffectDepth_Track.MaxValue = ((long)(10));
            this.EffectDepth_Track.Name = "EffectDepth_Track";
            this.EffectDepth_Track.ProgressBackImage = null;
            this.EffectDepth_Track.ProgressHeight = 4;
            this.EffectDepth_Track.ProgressWidth = 86;
            this.EffectDepth_Track.Size = new System.Drawing.Size(100, 15);
            this.EffectDepth_Track.TabIndex = 182;
            this.EffectDepth_Track.Tag = "";
            this.EffectDepth_Track.Value = ((long)(0));
            this.EffectDepth_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.EffectDepth_Track.ValueBtnImage = null;
            this.EffectDepth_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.EffectDepth_Track.ValueImageBtnDefault = null;
            this.EffectDepth_Track.ValueImageBtnDisabled = null;
            this.EffectDepth_Track.ValueImageBtnDown = null;
            this.EffectDepth_Track.ValueImageBtnOn = null;
            this.EffectDepth_Track.ValueChanged += new System.EventHandler(this.EffectDepth_Track_ValueChanged);
            // 
            // EffectBox_3d
            // 
            this.EffectBox_3d.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.EffectBox_3d.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EffectBox_3d.FormattingEnabled = true;
            this.EffectBox_3d.HeaderBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            this.EffectBox_3d.Items.AddRange(new object[] {
            "No Effect",
            "Gray",
            "Emboss",
            "Old film"});
            this.EffectBox_3d.Location = new System.Drawing.Point(92, 13);
            this.EffectBox_3d.Name = "EffectBox_3d";
            this.EffectBox_3d.SelectedItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.EffectBox_3d.ShowImage = false;
            this.EffectBox_3d.Size = new System.Drawing.Size(121, 21);
            this.EffectBox_3d.TabIndex = 183;
            this.EffectBox_3d.SelectedValueChanged += new System.EventHandler(this.EffectBox_3d_SelectedValueChanged);
            // 
            // btn_effectReset3D
            // 
            this.btn_effectReset3D.BackColor = System.Drawing.Color.Transparent;
            this.btn_effectReset3D.ButtonBackground = null;
            this.btn_effectReset3D.ButtonBackgroundB = null;
            this.btn_effectReset3D.ButtonIcon = null;
            this.btn_effectReset3D.Caption = "Reset";
            this.btn_effectReset3D.LabHint = true;
            this.btn_effectReset3D.Location = new System.Drawing.Point(509, 41);
            this.btn_effectReset3D.MouDisabled = null;
            this.btn_effectReset3D.MouDisabledB = null;
            this.btn_effectReset3D.MouMouseDown = null;
            this.btn_effectReset3D.MouMouseDownB = null;
            this.btn_effectReset3D.MouMouseOn = null;
            this.btn_effectReset3D.MouMouseOnB = null;
            this.btn_effectReset3D.MouNormal = null;
            this.btn_effectReset3D.MouNormalB = null;
            this.btn_effectReset3D.Name = "btn_effectReset3D";
            this.btn_effectReset3D.Selected = false;
            this.btn_effectReset3D.SelectedImage = null;
            this.btn_effectReset3D.SetTip = "";
            this.btn_effectReset3D.ShowCaption = true;
            this.btn_effectReset3D.ShowIcon = false;
            this.btn_effectReset3D.Size = new System.Drawing.Size(100, 25);
            this.btn_effectReset3D.TabIndex = 183;
            this.btn_effectReset3D.TextMove = true;
            this.btn_effectReset3D.Click += new System.EventHandler(this.btn_effectReset3D_Click);
            // 
            // TabAudioEffectPanel
            // 
            this.TabAudioEffectPanel.BackColor = System.Drawing.Color.Transparent;
            this.TabAudioEffectPanel.Controls.Add(this.VolumeValueLab);
            this.TabAudioEffectPanel.Controls.Add(this.ShowFadeOutLab);
            this.TabAudioEffectPanel.Controls.Add(this.ShowFadeInLab);
            this.TabAudioEffectPanel.Controls.Add(this.SetFadeOutDownBtn);
            this.TabAudioEffectPanel.Controls.Add(this.SetFadeOutUpBtn);
            this.TabAudioEffectPanel.Controls.Add(this.SetFadeInDownBtn);
            this.TabAudioEffectPanel.Controls.Add(this.SetFadeInUpBtn);
            this.TabAudioEffectPanel.Controls.Add(this.ShowFadeOutPic);
            this.TabAudioEffectPanel.Controls.Add(this.ShowFadeInPic);
            this.TabAudioEffectPanel.Controls.Add(this.btn_addVol);
            this.TabAudioEffectPanel.Controls.Add(this.btn_subVol);
            this.TabAudioEffectPanel.Controls.Add(this.VolumeFadeOut_Track);
            this.TabAudioEffectPanel.Controls.Add(this.VolumeFadeIn_Track);
            this.TabAudioEffectPanel.Controls.Add(this.VolumeFadeInLab);
            this.TabAudioEffectPanel.Controls.Add(this.VolumeFadeOutLab);
            this.TabAudioEffectPanel.Controls.Add(this.Volume_Track);
            this.TabAudioEffectPanel.Controls.Add(this.VolumeLab);
            this.TabAudioEffectPanel.Controls.Add(this.btn_audioReset);
            this.TabAudioEffectPanel.Location = new System.Drawing.Point(55, 443);
            this.TabAudioEffectPanel.Name = "TabAudioEffectPanel";
            this.TabAudioEffectPanel.Size = new System.Drawing.Size(643, 81);
            this.TabAudioEffectPanel.TabIndex = 186;
            this.TabAudioEffectPanel.Visible = false;
            // 
            // VolumeValueLab
            // 
            this.VolumeValueLab.BackColor = System.Drawing.Color.Transparent;
            this.VolumeValueLab.Location = new System.Drawing.Point(67, 49);
            this.VolumeValueLab.Name = "VolumeValueLab";
            this.VolumeValueLab.Size = new System.Drawing.Size(72, 15);
            this.VolumeValueLab.TabIndex = 200;
            this.VolumeValueLab.Text = "VolumeValue";
            // 
            // ShowFadeOutLab
            // 
            this.ShowFadeOutLab.BackColor = System.Drawing.Color.Transparent;
            this.ShowFadeOutLab.Location = new System.Drawing.Point(457, 65);
            this.ShowFadeOutLab.Name = "ShowFadeOutLab";
            this.ShowFadeOutLab.Size = new System.Drawing.Size(95, 15);
            this.ShowFadeOutLab.TabIndex = 198;
            this.ShowFadeOutLab.Text = "ShowFadeOutLab";
            // 
            // ShowFadeInLab
            // 
            this.ShowFadeInLab.BackColor = System.Drawing.Color.Transparent;
            this.ShowFadeInLab.Location = new System.Drawing.Point(247, 62);
            this.ShowFadeInLab.Name = "ShowFadeInLab";
            this.ShowFadeInLab.Size = new System.Drawing.Size(87, 15);
            this.ShowFadeInLab.TabIndex = 199;
            this.ShowFadeInLab.Text = "ShowFadeInLab";
            // 
            // SetFadeOutDownBtn
            // 
            this.SetFadeOutDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetFadeOutDownBtn.ButtonBackground = null;
            this.SetFadeOutDownBtn.ButtonBackgroundB = null;
            this.SetFadeOutDownBtn.ButtonIcon = null;
            this.SetFadeOutDownBtn.Caption = "SetFadeOutDownBtn";
            this.SetFadeOutDownBtn.LabHint = true;
            this.SetFadeOutDownBtn.Location = new System.Drawing.Point(512, 53);
            this.SetFadeOutDownBtn.MouDisabled = null;
            this.SetFadeOutDownBtn.MouDisabledB = null;
            this.SetFadeOutDownBtn.MouMouseDown = null;
            this.SetFadeOutDownBtn.MouMouseDownB = null;
            this.SetFadeOutDownBtn.MouMouseOn = null;
            this.SetFadeOutDownBtn.MouMouseOnB = null;
            this.SetFadeOutDownBtn.MouNormal = null;
            this.SetFadeOutDownBtn.MouNormalB = null;
            this.SetFadeOutDownBtn.Name = "SetFadeOutDownBtn";
            this.SetFadeOutDownBtn.Selected = false;
            this.SetFadeOutDownBtn.SelectedImage = null;
            this.SetFadeOutDownBtn.SetTip = "";
            this.SetFadeOutDownBtn.ShowCaption = true;
            this.SetFadeOutDownBtn.ShowIcon = false;
            this.SetFadeOutDownBtn.Size = new System.Drawing.Size(29, 13);
            this.SetFadeOutDownBtn.TabIndex = 196;
            this.SetFadeOutDownBtn.TextMove = true;
            this.SetFadeOutDownBtn.Click += new System.EventHandler(this.SetFadeOutDownBtn_Click);
            // 
            // SetFadeOutUpBtn
            // 
            this.SetFadeOutUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetFadeOutUpBtn.ButtonBackground = null;
            this.SetFadeOutUpBtn.ButtonBackgroundB = null;
            this.SetFadeOutUpBtn.ButtonIcon = null;
            this.SetFadeOutUpBtn.Caption = "SetFadeOutUpBtn";
            this.SetFadeOutUpBtn.LabHint = true;
            this.SetFadeOutUpBtn.Location = new System.Drawing.Point(512, 38);
            this.SetFadeOutUpBtn.MouDisabled = null;
            this.SetFadeOutUpBtn.MouDisabledB = null;
            this.SetFadeOutUpBtn.MouMouseDown = null;
            this.SetFadeOutUpBtn.MouMouseDownB = null;
            this.SetFadeOutUpBtn.MouMouseOn = null;
            this.SetFadeOutUpBtn.MouMouseOnB = null;
            this.SetFadeOutUpBtn.MouNormal = null;
            this.SetFadeOutUpBtn.MouNormalB = null;
            this.SetFadeOutUpBtn.Name = "SetFadeOutUpBtn";
            this.SetFadeOutUpBtn.Selected = false;
            this.SetFadeOutUpBtn.SelectedImage = null;
            this.SetFadeOutUpBtn.SetTip = "";
            this.SetFadeOutUpBtn.ShowCaption = true;
            this.SetFadeOutUpBtn.ShowIcon = false;
            this.SetFadeOutUpBtn.Size = new System.Drawing.Size(29, 13);
            this.SetFadeOutUpBtn.TabIndex = 197;
            this.SetFadeOutUpBtn.TextMove = true;
            this.SetFadeOutUpBtn.Click += new System.EventHandler(this.SetFadeOutUpBtn_Click);
            // 
            // SetFadeInDownBtn
            // 
            this.SetFadeInDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetFadeInDownBtn.ButtonBackground = null;
            this.SetFadeInDownBtn.ButtonBackgroundB = null;
            this.SetFadeInDownBtn.ButtonIcon = null;
            this.SetFadeInDownBtn.Caption = "SetFadeInDownBtn";
            this.SetFadeInDownBtn.LabHint = true;
            this.SetFadeInDownBtn.Location = new System.Drawing.Point(312, 50);
            this.SetFadeInDownBtn.MouDisabled = null;
            this.SetFadeInDownBtn.MouDisabledB = null;
            this.SetFadeInDownBtn.MouMouseDown = null;
            this.SetFadeInDownBtn.MouMouseDownB = null;
            this.SetFadeInDownBtn.MouMouseOn = null;
            this.SetFadeInDownBtn.MouMouseOnB = null;
            this.SetFadeInDownBtn.MouNormal = null;
            this.SetFadeInDownBtn.MouNormalB = null;
            this.SetFadeInDownBtn.Name = "SetFadeInDownBtn";
            this.SetFadeInDownBtn.Selected = false;
            this.SetFadeInDownBtn.SelectedImage = null;
            this.SetFadeInDownBtn.SetTip = "";
            this.SetFadeInDownBtn.ShowCaption = true;
            this.SetFadeInDownBtn.ShowIcon = false;
            this.SetFadeInDownBtn.Size = new System.Drawing.Size(29, 13);
            this.SetFadeInDownBtn.TabIndex = 194;
            this.SetFadeInDownBtn.TextMove = true;
            this.SetFadeInDownBtn.Click += new System.EventHandler(this.SetFadeInDownBtn_Click);
            // 
            // SetFadeInUpBtn
            // 
            this.SetFadeInUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetFadeInUpBtn.ButtonBackground = null;
            this.SetFadeInUpBtn.ButtonBackgroundB = null;
            this.SetFadeInUpBtn.ButtonIcon = null;
            this.SetFadeInUpBtn.Caption = "SetFadeInUpBtn";
            this.SetFadeInUpBtn.LabHint = true;
            this.SetFadeInUpBtn.Location = new System.Drawing.Point(312, 35);
            this.SetFadeInUpBtn.MouDisabled = null;
            this.SetFadeInUpBtn.MouDisabledB = null;
            this.SetFadeInUpBtn.MouMouseDown = null;
            this.SetFadeInUpBtn.MouMouseDownB = null;
            this.SetFadeInUpBtn.MouMouseOn = null;
            this.SetFadeInUpBtn.MouMouseOnB = null;
            this.SetFadeInUpBtn.MouNormal = null;
            this.SetFadeInUpBtn.MouNormalB = null;
            this.SetFadeInUpBtn.Name = "SetFadeInUpBtn";
            this.SetFadeInUpBtn.Selected = false;
            this.SetFadeInUpBtn.SelectedImage = null;
            this.SetFadeInUpBtn.SetTip = "";
            this.SetFadeInUpBtn.ShowCaption = true;
            this.SetFadeInUpBtn.ShowIcon = false;
            this.SetFadeInUpBtn.Size = new System.Drawing.Size(29, 13);
            this.SetFadeInUpBtn.TabIndex = 195;
            this.SetFadeInUpBtn.TextMove = true;
            this.SetFadeInUpBtn.Click += new System.EventHandler(this.SetFadeInUpBtn_Click);
            // 
            // ShowFadeOutPic
            // 
            this.ShowFadeOutPic.BackColor = System.Drawing.Color.Transparent;
            this.ShowFadeOutPic.Location = new System.Drawing.Point(468, 41);
            this.ShowFadeOutPic.Name = "ShowFadeOutPic";
            this.ShowFadeOutPic.Size = new System.Drawing.Size(38, 21);
            this.ShowFadeOutPic.TabIndex = 192;
            this.ShowFadeOutPic.TabStop = false;
            // 
            // ShowFadeInPic
            // 
            this.ShowFadeInPic.BackColor = System.Drawing.Color.Transparent;
            this.ShowFadeInPic.Location = new System.Drawing.Point(241, 36);
            this.ShowFadeInPic.Name = "ShowFadeInPic";
            this.ShowFadeInPic.Size = new System.Drawing.Size(65, 21);
            this.ShowFadeInPic.TabIndex = 193;
            this.ShowFadeInPic.TabStop = false;
            // 
            // btn_addVol
            // 
            this.btn_addVol.BackColor = System.Drawing.Color.Transparent;
            this.btn_addVol.ButtonBackground = null;
            this.btn_addVol.ButtonBackgroundB = null;
            this.btn_addVol.ButtonIcon = null;
            this.btn_addVol.Caption = "addVol";
            this.btn_addVol.LabHint = true;
            this.btn_addVol.Location = new System.Drawing.Point(135, 35);
            this.btn_addVol.MouDisabled = null;
            this.btn_addVol.MouDisabledB = null;
            this.btn_addVol.MouMouseDown = null;
            this.btn_addVol.MouMouseDownB = null;
            this.btn_addVol.MouMouseOn = null;
            this.btn_addVol.MouMouseOnB = null;
            this.btn_addVol.MouNormal = null;
            this.btn_addVol.MouNormalB = null;
            this.btn_addVol.Name = "btn_addVol";
            this.btn_addVol.Selected = false;
            this.btn_addVol.SelectedImage = null;
            this.btn_addVol.SetTip = "";
            this.btn_addVol.ShowCaption = true;
            this.btn_addVol.ShowIcon = false;
            this.btn_addVol.Size = new System.Drawing.Size(56, 18);
            this.btn_addVol.TabIndex = 191;
            this.btn_addVol.TextMove = true;
            this.btn_addVol.Click += new System.EventHandler(this.btn_addVol_Click);
            // 
            // btn_subVol
            // 
            this.btn_subVol.BackColor = System.Drawing.Color.Transparent;
            this.btn_subVol.ButtonBackground = null;
            this.btn_subVol.ButtonBackgroundB = null;
            this.btn_subVol.ButtonIcon = null;
            this.btn_subVol.Caption = "subVol";
            this.btn_subVol.LabHint = true;
            this.btn_subVol.Location = new System.Drawing.Point(30, 35);
            this.btn_subVol.MouDisabled = null;
            this.btn_subVol.MouDisabledB = null;
            this.btn_subVol.MouMouseDown = null;
            this.btn_subVol.MouMouseDownB = null;
            this.btn_subVol.MouMouseOn = null;
            this.btn_subVol.MouMouseOnB = null;
            this.btn_subVol.MouNormal = null;
            this.btn_subVol.MouNormalB = null;
            this.btn_subVol.Name = "btn_subVol";
            this.btn_subVol.Selected = false;
            this.btn_subVol.SelectedImage = null;
            this.btn_subVol.SetTip = "";
            this.btn_subVol.ShowCaption = true;
            this.btn_subVol.ShowIcon = false;
            this.btn_subVol.Size = new System.Drawing.Size(56, 18);
            this.btn_subVol.TabIndex = 190;
            this.btn_subVol.TextMove = true;
            this.btn_subVol.Click += new System.EventHandler(this.btn_subVol_Click);
            // 
            // VolumeFadeOut_Track
            // 
            this.VolumeFadeOut_Track.AlwayChangeValue = true;
            this.VolumeFadeOut_Track.AlwayShowProgressBtn = true;
            this.VolumeFadeOut_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.VolumeFadeOut_Track.CanChangeProgressByMouse = true;
            this.VolumeFadeOut_Track.ElementOffset_X = 7;
            this.VolumeFadeOut_Track.ForeColor = System.Drawing.Color.Transparent;
            this.VolumeFadeOut_Track.ForeImage = null;
            this.VolumeFadeOut_Track.Location = new System.Drawing.Point(438, 18);
            this.VolumeFadeOut_Track.MaxValue = ((long)(10));
            this.VolumeFadeOut_Track.Name = "VolumeFadeOut_Track";
            this.VolumeFadeOut_Track.ProgressBackImage = null;
            this.VolumeFadeOut_Track.ProgressHeight = 4;
            this.VolumeFadeOut_Track.ProgressWidth = 86;
            this.VolumeFadeOut_Track.Size = new System.Drawing.Size(100, 15);
            this.VolumeFadeOut_Track.TabIndex = 189;
            this.VolumeFadeOut_Track.Tag = "";
            this.VolumeFadeOut_Track.Value = ((long)(0));
            this.VolumeFadeOut_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.VolumeFadeOut_Track.ValueBtnImage = null;
            this.VolumeFadeOut_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.VolumeFadeOut_Track.ValueImageBtnDefault = null;
            this.VolumeFadeOut_Track.ValueImageBtnDisabled = null;
            this.VolumeFadeOut_Track.ValueImageBtnDown = null;
            this.VolumeFadeOut_Track.ValueImageBtnOn = null;
            this.VolumeFadeOut_Track.ValueChanged += new System.EventHandler(this.VolumeFadeOut_Track_ValueChanged_1);
            // 
            // VolumeFadeIn_Track
            // 
            this.VolumeFadeIn_Track.AlwayChangeValue = true;
            this.VolumeFadeIn_Track.AlwayShowProgressBtn = true;
            this.VolumeFadeIn_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.VolumeFadeIn_Track.CanChangeProgressByMouse = true;
            this.VolumeFadeIn_Track.ElementOffset_X = 7;
            this.VolumeFadeIn_Track.ForeColor = System.Drawing.Color.Transparent;
            this.VolumeFadeIn_Track.ForeImage = null;
            this.VolumeFadeIn_Track.Location = new System.Drawing.Point(241, 14);
            this.VolumeFadeIn_Track.MaxValue = ((long)(10));
            this.VolumeFadeIn_Track.Name = "VolumeFadeIn_Track";
            this.VolumeFadeIn_Track.ProgressBackImage = null;
            this.VolumeFadeIn_Track.ProgressHeight = 4;
            this.VolumeFadeIn_Track.ProgressWidth = 86;
            this.VolumeFadeIn_Track.Size = new System.Drawing.Size(100, 15);
            this.VolumeFadeIn_Track.TabIndex = 188;
            this.VolumeFadeIn_Track.Tag = "";
            this.VolumeFadeIn_Track.Value = ((long)(0));
            this.VolumeFadeIn_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.VolumeFadeIn_Track.ValueBtnImage = null;
            this.VolumeFadeIn_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.VolumeFadeIn_Track.ValueImageBtnDefault = null;
            this.VolumeFadeIn_Track.ValueImageBtnDisabled = null;
            this.VolumeFadeIn_Track.ValueImageBtnDown = null;
            this.VolumeFadeIn_Track.ValueImageBtnOn = null;
            this.VolumeFadeIn_Track.ValueChanged += new System.EventHandler(this.VolumeFadeIn_Track_ValueChanged);
            // 
            // VolumeFadeInLab
            // 
            this.VolumeFadeInLab.Location = new System.Drawing.Point(194, 16);
            this.VolumeFadeInLab.Name = "VolumeFadeInLab";
            this.VolumeFadeInLab.Size = new System.Drawing.Size(39, 15);
            this.VolumeFadeInLab.TabIndex = 187;
            this.VolumeFadeInLab.Text = "Fadein";
            // 
            // VolumeFadeOutLab
            // 
            this.VolumeFadeOutLab.Location = new System.Drawing.Point(363, 18);
            this.VolumeFadeOutLab.Name = "VolumeFadeOutLab";
            this.VolumeFadeOutLab.Size = new System.Drawing.Size(48, 15);
            this.VolumeFadeOutLab.TabIndex = 186;
            this.VolumeFadeOutLab.Text = "FadeOut";
            // 
            // Volume_Track
            // 
            this.Volume_Track.AlwayChangeValue = true;
            this.Volume_Track.AlwayShowProgressBtn = true;
            this.Volume_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Volume_Track.CanChangeProgressByMouse = true;
            this.Volume_Track.ElementOffset_X = 7;
            this.Volume_Track.ForeColor = System.Drawing.Color.Transparent;
            this.Volume_Track.ForeImage = null;
            this.Volume_Track.Location = new System.Drawing.Point(63, 16);
            this.Volume_Track.MaxValue = ((long)(10));
            this.Volume_Track.Name = "Volume_Track";
            this.Volume_Track.ProgressBackImage = null;
            this.Volume_Track.ProgressHeight = 4;
            this.Volume_Track.ProgressWidth = 86;
            this.Volume_Track.Size = new System.Drawing.Size(100, 15);
            this.Volume_Track.TabIndex = 185;
            this.Volume_Track.Tag = "";
            this.Volume_Track.Value = ((long)(0));
            this.Volume_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.Volume_Track.ValueBtnImage = null;
            this.Volume_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.Volume_Track.ValueImageBtnDefault = null;
            this.Volume_Track.ValueImageBtnDisabled = null;
            this.Volume_Track.ValueImageBtnDown = null;
            this.Volume_Track.ValueImageBtnOn = null;
            this.Volume_Track.ValueChanged += new System.EventHandler(this.Volume_Track_ValueChanged);
            // 
            // VolumeLab
            // 
            this.VolumeLab.Location = new System.Drawing.Point(7, 18);
            this.VolumeLab.Name = "VolumeLab";
            this.VolumeLab.Size = new System.Drawing.Size(43, 15);
            this.VolumeLab.TabIndex = 184;
            this.VolumeLab.Text = "Volume";
            // 
            // btn_audioReset
            // 
            this.btn_audioReset.BackColor = System.Drawing.Color.Transparent;
            this.btn_audioReset.ButtonBackground = null;
            this.btn_audioReset.ButtonBackgroundB = null;
            this.btn_audioReset.ButtonIcon = null;
            this.btn_audioReset.Caption = "Reset";
            this.btn_audioReset.LabHint = true;
            this.btn_audioReset.Location = new System.Drawing.Point(562, 43);
            this.btn_audioReset.MouDisabled = null;
            this.btn_audioReset.MouDisabledB = null;
            this.btn_audioReset.MouMouseDown = null;
            this.btn_audioReset.MouMouseDownB = null;
            this.btn_audioReset.MouMouseOn = null;
            this.btn_audioReset.MouMouseOnB = null;
            this.btn_audioReset.MouNormal = null;
            this.btn_audioReset.MouNormalB = null;
            this.btn_audioReset.Name = "btn_audioReset";
            this.btn_audioReset.Selected = false;
            this.btn_audioReset.SelectedImage = null;
            this.btn_audioReset.SetTip = "";
            this.btn_audioReset.ShowCaption = true;
            this.btn_audioReset.ShowIcon = false;
            this.btn_audioReset.Size = new System.Drawing.Size(56, 18);
            this.btn_audioReset.TabIndex = 183;
            this.btn_audioReset.TextMove = true;
            this.btn_audioReset.Click += new System.EventHandler(this.btn_audioReset_Click);
            // 
            // pic_playaudio
            // 
            this.pic_playaudio.Location = new System.Drawing.Point(12, 113);
            this.pic_playaudio.Name = "pic_playaudio";
            this.pic_playaudio.Size = new System.Drawing.Size(50, 23);
            this.pic_playaudio.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_playaudio.TabIndex = 188;
            this.pic_playaudio.TabStop = false;
            this.pic_playaudio.Visible = false;
            // 
            // TabWatermarkPanel
            // 
            this.TabWatermarkPanel.BackColor = System.Drawing.Color.Transparent;
            this.TabWatermarkPanel.Controls.Add(this.WaterText);
            this.TabWatermarkPanel.Controls.Add(this.ApplytoallBtn);
            this.TabWatermarkPanel.Controls.Add(this.TransparencyNumLab);
            this.TabWatermarkPanel.Controls.Add(this.WaterFontBtn);
            this.TabWatermarkPanel.Controls.Add(this.ImageWaterBtn);
            this.TabWatermarkPanel.Controls.Add(this.rbTextType);
            this.TabWatermarkPanel.Controls.Add(this.rbImageType);
            this.TabWatermarkPanel.Controls.Add(this.rbNone);
            this.TabWatermarkPanel.Controls.Add(this.Transparency_Track);
            this.TabWatermarkPanel.Controls.Add(this.TransparencyLab);
            this.TabWatermarkPanel.Location = new System.Drawing.Point(55, 531);
            this.TabWatermarkPanel.Name = "TabWatermarkPanel";
            this.TabWatermarkPanel.Size = new System.Drawing.Size(643, 74);
            this.TabWatermarkPanel.TabIndex = 186;
            this.TabWatermarkPanel.Visible = false;
            // 
            // WaterText
            // 
            this.WaterText.Location = new System.Drawing.Point(125, 44);
            this.WaterText.Name = "WaterText";
            this.WaterText.Size = new System.Drawing.Size(85, 20);
            this.WaterText.TabIndex = 193;
            this.WaterText.TextChanged += new System.EventHandler(this.WaterText_TextChanged);
            // 
            // ApplytoallBtn
            // 
            this.ApplytoallBtn.ButtonBackground = null;
            this.ApplytoallBtn.ButtonBackgroundB = null;
            this.ApplytoallBtn.ButtonIcon = null;
            this.ApplytoallBtn.Caption = "Apply to all";
            this.ApplytoallBtn.LabHint = true;
            this.ApplytoallBtn.Location = new System.Drawing.Point(488, 47);
            this.ApplytoallBtn.MouDisabled = null;
            this.ApplytoallBtn.MouDisabledB = null;
            this.ApplytoallBtn.MouMouseDown = null;
            this.ApplytoallBtn.MouMouseDownB = null;
            this.ApplytoallBtn.MouMouseOn = null;
            this.ApplytoallBtn.MouMouseOnB = null;
            this.ApplytoallBtn.MouNormal = null;
            this.ApplytoallBtn.MouNormalB = null;
            this.ApplytoallBtn.Name = "ApplytoallBtn";
            this.ApplytoallBtn.Selected = false;
            this.ApplytoallBtn.SelectedImage = null;
            this.ApplytoallBtn.SetTip = "";
            this.ApplytoallBtn.ShowCaption = true;
            this.ApplytoallBtn.ShowIcon = false;
            this.ApplytoallBtn.Size = new System.Drawing.Size(92, 14);
            this.ApplytoallBtn.TabIndex = 192;
            this.ApplytoallBtn.TextMove = true;
            this.ApplytoallBtn.Click += new System.EventHandler(this.ApplytoallBtn_Click);
            // 
            // TransparencyNumLab
            // 
            this.TransparencyNumLab.Location = new System.Drawing.Point(573, 21);
            this.TransparencyNumLab.Name = "TransparencyNumLab";
            this.TransparencyNumLab.Size = new System.Drawing.Size(116, 15);
            this.TransparencyNumLab.TabIndex = 190;
            this.TransparencyNumLab.Text = "TransparencyNumLab";
            // 
            // WaterFontBtn
            // 
            this.WaterFontBtn.ButtonBackground = null;
            this.WaterFontBtn.ButtonBackgroundB = null;
            this.WaterFontBtn.ButtonIcon = null;
            this.WaterFontBtn.Caption = " FontBtn";
            this.WaterFontBtn.LabHint = true;
            this.WaterFontBtn.Location = new System.Drawing.Point(247, 50);
            this.WaterFontBtn.MouDisabled = null;
            this.WaterFontBtn.MouDisabledB = null;
            this.WaterFontBtn.MouMouseDown = null;
            this.WaterFontBtn.MouMouseDownB = null;
            this.WaterFontBtn.MouMouseOn = null;
            this.WaterFontBtn.MouMouseOnB = null;
            this.WaterFontBtn.MouNormal = null;
            this.WaterFontBtn.MouNormalB = null;
            this.WaterFontBtn.Name = "WaterFontBtn";
            this.WaterFontBtn.Selected = false;
            this.WaterFontBtn.SelectedImage = null;
            this.WaterFontBtn.SetTip = "";
            this.WaterFontBtn.ShowCaption = false;
            this.WaterFontBtn.ShowIcon = false;
            this.WaterFontBtn.Size = new System.Drawing.Size(58, 14);
            this.WaterFontBtn.TabIndex = 189;
            this.WaterFontBtn.TextMove = true;
            this.WaterFontBtn.Click += new System.EventHandler(this.WaterFontBtn_Click);
            // 
            // ImageWaterBtn
            // 
            this.ImageWaterBtn.ButtonBackground = null;
            this.ImageWaterBtn.ButtonBackgroundB = null;
            this.ImageWaterBtn.ButtonIcon = null;
            this.ImageWaterBtn.Caption = " ImageBtn";
            this.ImageWaterBtn.LabHint = true;
            this.ImageWaterBtn.Location = new System.Drawing.Point(120, 23);
            this.ImageWaterBtn.MouDisabled = null;
            this.ImageWaterBtn.MouDisabledB = null;
            this.ImageWaterBtn.MouMouseDown = null;
            this.ImageWaterBtn.MouMouseDownB = null;
            this.ImageWaterBtn.MouMouseOn = null;
            this.ImageWaterBtn.MouMouseOnB = null;
            this.ImageWaterBtn.MouNormal = null;
            this.ImageWaterBtn.MouNormalB = null;
            this.ImageWaterBtn.Name = "ImageWaterBtn";
            this.ImageWaterBtn.Selected = false;
            this.ImageWaterBtn.SelectedImage = null;
            this.ImageWaterBtn.SetTip = "";
            this.ImageWaterBtn.ShowCaption = false;
            this.ImageWaterBtn.ShowIcon = false;
            this.ImageWaterBtn.Size = new System.Drawing.Size(39, 16);
            this.ImageWaterBtn.TabIndex = 188;
            this.ImageWaterBtn.TextMove = true;
            this.ImageWaterBtn.Click += new System.EventHandler(this.ImageWaterBtn_Click);
            // 
            // rbTextType
            // 
            this.rbTextType.AutoSize = true;
            this.rbTextType.Location = new System.Drawing.Point(15, 47);
            this.rbTextType.Name = "rbTextType";
            this.rbTextType.NoBtnDisabled = null;
            this.rbTextType.NoBtnMouseDown = null;
            this.rbTextType.NoBtnMouseOn = null;
            this.rbTextType.NoBtnNormal = null;
            this.rbTextType.Size = new System.Drawing.Size(73, 17);
            this.rbTextType.TabIndex = 185;
            this.rbTextType.TabStop = true;
            this.rbTextType.Text = "Text Type";
            this.rbTextType.UseVisualStyleBackColor = true;
            this.rbTextType.YesBtnDisabled = null;
            this.rbTextType.YesBtnMouseDown = null;
            this.rbTextType.YesBtnMouseOn = null;
            this.rbTextType.YesBtnNormal = null;
            this.rbTextType.Click += new System.EventHandler(this.rbNone_Click);
            // 
            // rbImageType
            // 
            this.rbImageType.AutoSize = true;
            this.rbImageType.Location = new System.Drawing.Point(15, 25);
            this.rbImageType.Name = "rbImageType";
            this.rbImageType.NoBtnDisabled = null;
            this.rbImageType.NoBtnMouseDown = null;
            this.rbImageType.NoBtnMouseOn = null;
            this.rbImageType.NoBtnNormal = null;
            this.rbImageType.Size = new System.Drawing.Size(81, 17);
            this.rbImageType.TabIndex = 184;
            this.rbImageType.TabStop = true;
            this.rbImageType.Text = "Image Type";
            this.rbImageType.UseVisualStyleBackColor = true;
            this.rbImageType.YesBtnDisabled = null;
            this.rbImageType.YesBtnMouseDown = null;
            this.rbImageType.YesBtnMouseOn = null;
            this.rbImageType.YesBtnNormal = null;
            this.rbImageType.Click += new System.EventHandler(this.rbNone_Click);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(15, 3);
            this.rbNone.Name = "rbNone";
            this.rbNone.NoBtnDisabled = null;
            this.rbNone.NoBtnMouseDown = null;
            this.rbNone.NoBtnMouseOn = null;
            this.rbNone.NoBtnNormal = null;
            this.rbNone.Size = new System.Drawing.Size(51, 17);
            this.rbNone.TabIndex = 183;
            this.rbNone.TabStop = true;
            this.rbNone.Text = "None";
            this.rbNone.UseVisualStyleBackColor = true;
            this.rbNone.YesBtnDisabled = null;
            this.rbNone.YesBtnMouseDown = null;
            this.rbNone.YesBtnMouseOn = null;
            this.rbNone.YesBtnNormal = null;
            this.rbNone.Click += new System.EventHandler(this.rbNone_Click);
            // 
            // Transparency_Track
            // 
            this.Transparency_Track.AlwayChangeValue = true;
            this.Transparency_Track.AlwayShowProgressBtn = true;
            this.Transparency_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Transparency_Track.CanChangeProgressByMouse = true;
            this.Transparency_Track.ElementOffset_X = 7;
            this.Transparency_Track.ForeColor = System.Drawing.Color.Transparent;
            this.Transparency_Track.ForeImage = null;
            this.Transparency_Track.Location = new System.Drawing.Point(467, 18);
            this.Transparency_Track.MaxValue = ((long)(255));
            this.Transparency_Track.Name = "Transparency_Track";
            this.Transparency_Track.ProgressBackImage = null;
            this.Transparency_Track.ProgressHeight = 4;
            this.Transparency_Track.ProgressWidth = 86;
            this.Transparency_Track.Size = new System.Drawing.Size(100, 15);
            this.Transparency_Track.TabIndex = 182;
            this.Transparency_Track.Tag = "";
            this.Transparency_Track.Value = ((long)(125));
            this.Transparency_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.Transparency_Track.ValueBtnImage = null;
            this.Transparency_Track.ValueBtnRectangle = new System.Drawing.Rectangle(42, 0, 15, 15);
            this.Transparency_Track.ValueImageBtnDefault = null;
            this.Transparency_Track.ValueImageBtnDisabled = null;
            this.Transparency_Track.ValueImageBtnDown = null;
            this.Transparency_Track.ValueImageBtnOn = null;
            this.Transparency_Track.ValueChanged += new System.EventHandler(this.Transparency_Track_ValueChanged);
            // 
            // TransparencyLab
            // 
            this.TransparencyLab.Location = new System.Drawing.Point(384, 21);
            this.TransparencyLab.Name = "TransparencyLab";
            this.TransparencyLab.Size = new System.Drawing.Size(73, 15);
            this.TransparencyLab.TabIndex = 181;
            this.TransparencyLab.Text = "Transparency";
            // 
            // TabTransitionPanel
            // 
            this.TabTransitionPanel.BackColor = System.Drawing.Color.Transparent;
            this.TabTransitionPanel.Controls.Add(this.btn_TranReset);
            this.TabTransitionPanel.Controls.Add(this.TranSetFadeOutDownBtn);
            this.TabTransitionPanel.Controls.Add(this.TranSetFadeOutUpBtn);
            this.TabTransitionPanel.Controls.Add(this.TranSetFadeInDownBtn);
            this.TabTransitionPanel.Controls.Add(this.TranSetFadeInUpBtn);
            this.TabTransitionPanel.Controls.Add(this.TranFadeOut_Track);
            this.TabTransitionPanel.Controls.Add(this.TranFadeIn_Track);
            this.TabTransitionPanel.Controls.Add(this.TranShowFadeOutLab);
            this.TabTransitionPanel.Controls.Add(this.TranShowFadeInLab);
            this.TabTransitionPanel.Controls.Add(this.TranShowFadeOutPic);
            this.TabTransitionPanel.Controls.Add(this.TranShowFadeInPic);
            this.TabTransitionPanel.Controls.Add(this.TranFadeInLab);
            this.TabTransitionPanel.Controls.Add(this.TranFadeOutLab);
            this.TabTransitionPanel.Location = new System.Drawing.Point(42, 611);
            this.TabTransitionPanel.Name = "TabTransitionPanel";
            this.TabTransitionPanel.Size = new System.Drawing.Size(643, 81);
            this.TabTransitionPanel.TabIndex = 210;
            this.TabTransitionPanel.Visible = false;
            // 
            // btn_TranReset
            // 
            this.btn_TranReset.BackColor = System.Drawing.Color.Transparent;
            this.btn_TranReset.ButtonBackground = null;
            this.btn_TranReset.ButtonBackgroundB = null;
            this.btn_TranReset.ButtonIcon = null;
            this.btn_TranReset.Caption = "Reset";
            this.btn_TranReset.LabHint = true;
            this.btn_TranReset.Location = new System.Drawing.Point(547, 22);
            this.btn_TranReset.MouDisabled = null;
            this.btn_TranReset.MouDisabledB = null;
            this.btn_TranReset.MouMouseDown = null;
            this.btn_TranReset.MouMouseDownB = null;
            this.btn_TranReset.MouMouseOn = null;
            this.btn_TranReset.MouMouseOnB = null;
            this.btn_TranReset.MouNormal = null;
            this.btn_TranReset.MouNormalB = null;
            this.btn_TranReset.Name = "btn_TranReset";
            this.btn_TranReset.Selected = false;
            this.btn_TranReset.SelectedImage = null;
            this.btn_TranReset.SetTip = "";
            this.btn_TranReset.ShowCaption = true;
            this.btn_TranReset.ShowIcon = false;
            this.btn_TranReset.Size = new System.Drawing.Size(75, 25);
            this.btn_TranReset.TabIndex = 211;
            this.btn_TranReset.TextMove = true;
            this.btn_TranReset.Click += new System.EventHandler(this.btn_TranReset_Click);
            // 
            // TranSetFadeOutDownBtn
            // 
            this.TranSetFadeOutDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.TranSetFadeOutDownBtn.ButtonBackground = null;
            this.TranSetFadeOutDownBtn.ButtonBackgroundB = null;
            this.TranSetFadeOutDownBtn.ButtonIcon = null;
            this.TranSetFadeOutDownBtn.Caption = "SetFadeInDownBtn";
            this.TranSetFadeOutDownBtn.LabHint = true;
            this.TranSetFadeOutDownBtn.Location = new System.Drawing.Point(512, 49);
            this.TranSetFadeOutDownBtn.MouDisabled = null;
            this.TranSetFadeOutDownBtn.MouDisabledB = null;
            this.TranSetFadeOutDownBtn.MouMouseDown = null;
            this.TranSetFadeOutDownBtn.MouMouseDownB = null;
            this.TranSetFadeOutDownBtn.MouMouseOn = null;
            this.TranSetFadeOutDownBtn.MouMouseOnB = null;
            this.TranSetFadeOutDownBtn.MouNormal = null;
            this.TranSetFadeOutDownBtn.MouNormalB = null;
            this.TranSetFadeOutDownBtn.Name = "TranSetFadeOutDownBtn";
            this.TranSetFadeOutDownBtn.Selected = false;
            this.TranSetFadeOutDownBtn.SelectedImage = null;
            this.TranSetFadeOutDownBtn.SetTip = "";
            this.TranSetFadeOutDownBtn.ShowCaption = true;
            this.TranSetFadeOutDownBtn.ShowIcon = false;
            this.TranSetFadeOutDownBtn.Size = new System.Drawing.Size(29, 13);
            this.TranSetFadeOutDownBtn.TabIndex = 204;
            this.TranSetFadeOutDownBtn.TextMove = true;
            this.TranSetFadeOutDownBtn.Click += new System.EventHandler(this.TranSetFadeOutDownBtn_Click);
            // 
            // TranSetFadeOutUpBtn
            // 
            this.TranSetFadeOutUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.TranSetFadeOutUpBtn.ButtonBackground = null;
            this.TranSetFadeOutUpBtn.ButtonBackgroundB = null;
            this.TranSetFadeOutUpBtn.ButtonIcon = null;
            this.TranSetFadeOutUpBtn.Caption = "SetFadeInUpBtn";
            this.TranSetFadeOutUpBtn.LabHint = true;
            this.TranSetFadeOutUpBtn.Location = new System.Drawing.Point(512, 34);
            this.TranSetFadeOutUpBtn.MouDisabled = null;
            this.TranSetFadeOutUpBtn.MouDisabledB = null;
            this.TranSetFadeOutUpBtn.MouMouseDown = null;
            this.TranSetFadeOutUpBtn.MouMouseDownB = null;
            this.TranSetFadeOutUpBtn.MouMouseOn = null;
            this.TranSetFadeOutUpBtn.MouMouseOnB = null;
            this.TranSetFadeOutUpBtn.MouNormal = null;
            this.TranSetFadeOutUpBtn.MouNormalB = null;
            this.TranSetFadeOutUpBtn.Name = "TranSetFadeOutUpBtn";
            this.TranSetFadeOutUpBtn.Selected = false;
            this.TranSetFadeOutUpBtn.SelectedImage = null;
            this.TranSetFadeOutUpBtn.SetTip = "";
            this.TranSetFadeOutUpBtn.ShowCaption = true;
            this.TranSetFadeOutUpBtn.ShowIcon = false;
            this.TranSetFadeOutUpBtn.Size = new System.Drawing.Size(29, 13);
            this.TranSetFadeOutUpBtn.TabIndex = 205;
            this.TranSetFadeOutUpBtn.TextMove = true;
            this.TranSetFadeOutUpBtn.Click += new System.EventHandler(this.TranSetFadeOutUpBtn_Click);
            // 
            // TranSetFadeInDownBtn
            // 
            this.TranSetFadeInDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.TranSetFadeInDownBtn.ButtonBackground = null;
            this.TranSetFadeInDownBtn.ButtonBackgroundB = null;
            this.TranSetFadeInDownBtn.ButtonIcon = null;
            this.TranSetFadeInDownBtn.Caption = "SetFadeInDownBtn";
            this.TranSetFadeInDownBtn.LabHint = true;
            this.TranSetFadeInDownBtn.Location = new System.Drawing.Point(203, 49);
            this.TranSetFadeInDownBtn.MouDisabled = null;
            this.TranSetFadeInDownBtn.MouDisabledB = null;
            this.TranSetFadeInDownBtn.MouMouseDown = null;
            this.TranSetFadeInDownBtn.MouMouseDownB = null;
            this.TranSetFadeInDownBtn.MouMouseOn = null;
            this.TranSetFadeInDownBtn.MouMouseOnB = null;
            this.TranSetFadeInDownBtn.MouNormal = null;
            this.TranSetFadeInDownBtn.MouNormalB = null;
            this.TranSetFadeInDownBtn.Name = "TranSetFadeInDownBtn";
            this.TranSetFadeInDownBtn.Selected = false;
            this.TranSetFadeInDownBtn.SelectedImage = null;
            this.TranSetFadeInDownBtn.SetTip = "";
            this.TranSetFadeInDownBtn.ShowCaption = true;
            this.TranSetFadeInDownBtn.ShowIcon = false;
            this.TranSetFadeInDownBtn.Size = new System.Drawing.Size(29, 13);
            this.TranSetFadeInDownBtn.TabIndex = 202;
            this.TranSetFadeInDownBtn.TextMove = true;
            this.TranSetFadeInDownBtn.Click += new System.EventHandler(this.TranSetFadeInDownBtn_Click);
            // 
            // TranSetFadeInUpBtn
            // 
            this.TranSetFadeInUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.TranSetFadeInUpBtn.ButtonBackground = null;
            this.TranSetFadeInUpBtn.ButtonBackgroundB = null;
            this.TranSetFadeInUpBtn.ButtonIcon = null;
            this.TranSetFadeInUpBtn.Caption = "SetFadeInUpBtn";
            this.TranSetFadeInUpBtn.LabHint = true;
            this.TranSetFadeInUpBtn.Location = new System.Drawing.Point(203, 34);
            this.TranSetFadeInUpBtn.MouDisabled = null;
            this.TranSetFadeInUpBtn.MouDisabledB = null;
            this.TranSetFadeInUpBtn.MouMouseDown = null;
            this.TranSetFadeInUpBtn.MouMouseDownB = null;
            this.TranSetFadeInUpBtn.MouMouseOn = null;
            this.TranSetFadeInUpBtn.MouMouseOnB = null;
            this.TranSetFadeInUpBtn.MouNormal = null;
            this.TranSetFadeInUpBtn.MouNormalB = null;
            this.TranSetFadeInUpBtn.Name = "TranSetFadeInUpBtn";
            this.TranSetFadeInUpBtn.Selected = false;
            this.TranSetFadeInUpBtn.SelectedImage = null;
            this.TranSetFadeInUpBtn.SetTip = "";
            this.TranSetFadeInUpBtn.ShowCaption = true;
            this.TranSetFadeInUpBtn.ShowIcon = false;
            this.TranSetFadeInUpBtn.Size = new System.Drawing.Size(29, 13);
            this.TranSetFadeInUpBtn.TabIndex = 203;
            this.TranSetFadeInUpBtn.TextMove = true;
            this.TranSetFadeInUpBtn.Click += new System.EventHandler(this.TranSetFadeInUpBtn_Click);
            // 
            // TranFadeOut_Track
            // 
            this.TranFadeOut_Track.AlwayChangeValue = true;
            this.TranFadeOut_Track.AlwayShowProgressBtn = true;
            this.TranFadeOut_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.TranFadeOut_Track.CanChangeProgressByMouse = true;
            this.TranFadeOut_Track.ElementOffset_X = 7;
            this.TranFadeOut_Track.ForeColor = System.Drawing.Color.Transparent;
            this.TranFadeOut_Track.ForeImage = null;
            this.TranFadeOut_Track.Location = new System.Drawing.Point(422, 16);
            this.TranFadeOut_Track.MaxValue = ((long)(10));
            this.TranFadeOut_Track.Name = "TranFadeOut_Track";
            this.TranFadeOut_Track.ProgressBackImage = null;
            this.TranFadeOut_Track.ProgressHeight = 4;
            this.TranFadeOut_Track.ProgressWidth = 86;
            this.TranFadeOut_Track.Size = new System.Drawing.Size(100, 15);
            this.TranFadeOut_Track.TabIndex = 201;
            this.TranFadeOut_Track.Tag = "";
            this.TranFadeOut_Track.Value = ((long)(0));
            this.TranFadeOut_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.TranFadeOut_Track.ValueBtnImage = null;
            this.TranFadeOut_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.TranFadeOut_Track.ValueImageBtnDefault = null;
            this.TranFadeOut_Track.ValueImageBtnDisabled = null;
            this.TranFadeOut_Track.ValueImageBtnDown = null;
            this.TranFadeOut_Track.ValueImageBtnOn = null;
            this.TranFadeOut_Track.ValueChanged += new System.EventHandler(this.TranFadeOut_Track_ValueChanged);
            // 
            // TranFadeIn_Track
            // 
            this.TranFadeIn_Track.AlwayChangeValue = true;
            this.TranFadeIn_Track.AlwayShowProgressBtn = true;
            this.TranFadeIn_Track.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.TranFadeIn_Track.CanChangeProgressByMouse = true;
            this.TranFadeIn_Track.ElementOffset_X = 7;
            this.TranFadeIn_Track.ForeColor = System.Drawing.Color.Transparent;
            this.TranFadeIn_Track.ForeImage = null;
            this.TranFadeIn_Track.Location = new System.Drawing.Point(132, 14);
            this.TranFadeIn_Track.MaxValue = ((long)(10));
            this.TranFadeIn_Track.Name = "TranFadeIn_Track";
            this.TranFadeIn_Track.ProgressBackImage = null;
            this.TranFadeIn_Track.ProgressHeight = 4;
            this.TranFadeIn_Track.ProgressWidth = 86;
            this.TranFadeIn_Track.Size = new System.Drawing.Size(100, 15);
            this.TranFadeIn_Track.TabIndex = 200;
            this.TranFadeIn_Track.Tag = "";
            this.TranFadeIn_Track.Value = ((long)(0));
            this.TranFadeIn_Track.ValueBtnColor = System.Drawing.Color.Red;
            this.TranFadeIn_Track.ValueBtnImage = null;
            this.TranFadeIn_Track.ValueBtnRectangle = new System.Drawing.Rectangle(0, 0, 15, 15);
            this.TranFadeIn_Track.ValueImageBtnDefault = null;
            this.TranFadeIn_Track.ValueImageBtnDisabled = null;
            this.TranFadeIn_Track.ValueImageBtnDown = null;
            this.TranFadeIn_Track.ValueImageBtnOn = null;
            this.TranFadeIn_Track.ValueChanged += new System.EventHandler(this.TranFadeIn_Track_ValueChanged);
            // 
            // TranShowFadeOutLab
            // 
            this.TranShowFadeOutLab.AutoSize = true;
            this.TranShowFadeOutLab.BackColor = System.Drawing.Color.Transparent;
            this.TranShowFadeOutLab.Location = new System.Drawing.Point(457, 65);
            this.TranShowFadeOutLab.Name = "TranShowFadeOutLab";
            this.TranShowFadeOutLab.Size = new System.Drawing.Size(35, 13);
            this.TranShowFadeOutLab.TabIndex = 198;
            this.TranShowFadeOutLab.Text = "label2";
            // 
            // TranShowFadeInLab
            // 
            this.TranShowFadeInLab.AutoSize = true;
            this.TranShowFadeInLab.BackColor = System.Drawing.Color.Transparent;
            this.TranShowFadeInLab.Location = new System.Drawing.Point(132, 62);
            this.TranShowFadeInLab.Name = "TranShowFadeInLab";
            this.TranShowFadeInLab.Size = new System.Drawing.Size(35, 13);
            this.TranShowFadeInLab.TabIndex = 199;
            this.TranShowFadeInLab.Text = "label3";
            // 
            // TranShowFadeOutPic
            // 
            this.TranShowFadeOutPic.BackColor = System.Drawing.Color.Transparent;
            this.TranShowFadeOutPic.Location = new System.Drawing.Point(468, 41);
            this.TranShowFadeOutPic.Name = "TranShowFadeOutPic";
            this.TranShowFadeOutPic.Size = new System.Drawing.Size(38, 21);
            this.TranShowFadeOutPic.TabIndex = 192;
            this.TranShowFadeOutPic.TabStop = false;
            // 
            // TranShowFadeInPic
            // 
            this.TranShowFadeInPic.BackColor = System.Drawing.Color.Transparent;
            this.TranShowFadeInPic.Location = new System.Drawing.Point(126, 36);
            this.TranShowFadeInPic.Name = "TranShowFadeInPic";
            this.TranShowFadeInPic.Size = new System.Drawing.Size(65, 21);
            this.TranShowFadeInPic.TabIndex = 193;
            this.TranShowFadeInPic.TabStop = false;
            // 
            // TranFadeInLab
            // 
            this.TranFadeInLab.AutoSize = true;
            this.TranFadeInLab.Location = new System.Drawing.Point(79, 16);
            this.TranFadeInLab.Name = "TranFadeInLab";
            this.TranFadeInLab.Size = new System.Drawing.Size(42, 13);
            this.TranFadeInLab.TabIndex = 187;
            this.TranFadeInLab.Text = "Fade in";
            // 
            // TranFadeOutLab
            // 
            this.TranFadeOutLab.AutoSize = true;
            this.TranFadeOutLab.Location = new System.Drawing.Point(363, 18);
            this.TranFadeOutLab.Name = "TranFadeOutLab";
            this.TranFadeOutLab.Size = new System.Drawing.Size(49, 13);
            this.TranFadeOutLab.TabIndex = 186;
            this.TranFadeOutLab.Text = "Fade out";
            // 
            // TabTranBtn
            // 
            this.TabTranBtn.BackColor = System.Drawing.Color.Transparent;
            this.TabTranBtn.ButtonBackground = null;
            this.TabTranBtn.ButtonBackgroundB = null;
            this.TabTranBtn.ButtonIcon = null;
            this.TabTranBtn.Caption = "Transition";
            this.TabTranBtn.LabHint = true;
            this.TabTranBtn.Location = new System.Drawing.Point(60, 189);
            this.TabTranBtn.MouDisabled = null;
            this.TabTranBtn.MouDisabledB = null;
            this.TabTranBtn.MouMouseDown = null;
            this.TabTranBtn.MouMouseDownB = null;
            this.TabTranBtn.MouMouseOn = null;
            this.TabTranBtn.MouMouseOnB = null;
            this.TabTranBtn.MouNormal = null;
            this.TabTranBtn.MouNormalB = null;
            this.TabTranBtn.Name = "TabTranBtn";
            this.TabTranBtn.Selected = false;
            this.TabTranBtn.SelectedImage = null;
            this.TabTranBtn.SetTip = "";
            this.TabTranBtn.ShowCaption = true;
            this.TabTranBtn.ShowIcon = false;
            this.TabTranBtn.Size = new System.Drawing.Size(81, 14);
            this.TabTranBtn.TabIndex = 211;
            this.TabTranBtn.TextMove = true;
            this.TabTranBtn.Click += new System.EventHandler(this.TabTranBtn_Click);
            // 
            // TabWatermarkBtn
            // 
            this.TabWatermarkBtn.BackColor = System.Drawing.Color.Transparent;
            this.TabWatermarkBtn.ButtonBackground = null;
            this.TabWatermarkBtn.ButtonBackgroundB = null;
            this.TabWatermarkBtn.ButtonIcon = null;
            this.TabWatermarkBtn.Caption = "Watermark";
            this.TabWatermarkBtn.LabHint = true;
            this.TabWatermarkBtn.Location = new System.Drawing.Point(382, 186);
            this.TabWatermarkBtn.MouDisabled = null;
            this.TabWatermarkBtn.MouDisabledB = null;
            this.TabWatermarkBtn.MouMouseDown = null;
            this.TabWatermarkBtn.MouMouseDownB = null;
            this.TabWatermarkBtn.MouMouseOn = null;
            this.TabWatermarkBtn.MouMouseOnB = null;
            this.TabWatermarkBtn.MouNormal = null;
            this.TabWatermarkBtn.MouNormalB = null;
            this.TabWatermarkBtn.Name = "TabWatermarkBtn";
            this.TabWatermarkBtn.Selected = false;
            this.TabWatermarkBtn.SelectedImage = null;
            this.TabWatermarkBtn.SetTip = "";
            this.TabWatermarkBtn.ShowCaption = true;
            this.TabWatermarkBtn.ShowIcon = false;
            this.TabWatermarkBtn.Size = new System.Drawing.Size(61, 14);
            this.TabWatermarkBtn.TabIndex = 189;
            this.TabWatermarkBtn.TextMove = true;
            this.TabWatermarkBtn.Click += new System.EventHandler(this.TabWatermarkBtn_Click);
            // 
            // TabAudioEffectBtn
            // 
            this.TabAudioEffectBtn.BackColor = System.Drawing.Color.Transparent;
            this.TabAudioEffectBtn.ButtonBackground = null;
            this.TabAudioEffectBtn.ButtonBackgroundB = null;
            this.TabAudioEffectBtn.ButtonIcon = null;
            this.TabAudioEffectBtn.Caption = "Audio";
            this.TabAudioEffectBtn.LabHint = true;
            this.TabAudioEffectBtn.Location = new System.Drawing.Point(432, 186);
            this.TabAudioEffectBtn.MouDisabled = null;
            this.TabAudioEffectBtn.MouDisabledB = null;
            this.TabAudioEffectBtn.MouMouseDown = null;
            this.TabAudioEffectBtn.MouMouseDownB = null;
            this.TabAudioEffectBtn.MouMouseOn = null;
            this.TabAudioEffectBtn.MouMouseOnB = null;
            this.TabAudioEffectBtn.MouNormal = null;
            this.TabAudioEffectBtn.MouNormalB = null;
            this.TabAudioEffectBtn.Name = "TabAudioEffectBtn";
            this.TabAudioEffectBtn.Selected = false;
            this.TabAudioEffectBtn.SelectedImage = null;
            this.TabAudioEffectBtn.SetTip = "";
            this.TabAudioEffectBtn.ShowCaption = true;
            this.TabAudioEffectBtn.ShowIcon = false;
            this.TabAudioEffectBtn.Size = new System.Drawing.Size(61, 14);
            this.TabAudioEffectBtn.TabIndex = 187;
            this.TabAudioEffectBtn.TextMove = true;
            this.TabAudioEffectBtn.Click += new System.EventHandler(this.TabAudioEffectBtn_Click);
            // 
            // Tab3DEffectBtn
            // 
            this.Tab3DEffectBtn.BackColor = System.Drawing.Color.Transparent;
            this.Tab3DEffectBtn.ButtonBackground = null;
            this.Tab3DEffectBtn.ButtonBackgroundB = null;
            this.Tab3DEffectBtn.ButtonIcon = null;
            this.Tab3DEffectBtn.Caption = "3dEffect";
            this.Tab3DEffectBtn.LabHint = true;
            this.Tab3DEffectBtn.Location = new System.Drawing.Point(315, 187);
            this.Tab3DEffectBtn.MouDisabled = null;
            this.Tab3DEffectBtn.MouDisabledB = null;
            this.Tab3DEffectBtn.MouMouseDown = null;
            this.Tab3DEffectBtn.MouMouseDownB = null;
            this.Tab3DEffectBtn.MouMouseOn = null;
            this.Tab3DEffectBtn.MouMouseOnB = null;
            this.Tab3DEffectBtn.MouNormal = null;
            this.Tab3DEffectBtn.MouNormalB = null;
            this.Tab3DEffectBtn.Name = "Tab3DEffectBtn";
            this.Tab3DEffectBtn.Selected = false;
            this.Tab3DEffectBtn.SelectedImage = null;
            this.Tab3DEffectBtn.SetTip = "";
            this.Tab3DEffectBtn.ShowCaption = true;
            this.Tab3DEffectBtn.ShowIcon = false;
            this.Tab3DEffectBtn.Size = new System.Drawing.Size(81, 14);
            this.Tab3DEffectBtn.TabIndex = 184;
            this.Tab3DEffectBtn.TextMove = true;
            this.Tab3DEffectBtn.VisibleChanged += new System.EventHandler(this.Tab3DEffectBtn_VisibleChanged);
            this.Tab3DEffectBtn.Click += new System.EventHandler(this.Tab3DEffectBtn_Click);
            // 
            // OriginalPanel
            // 
            this.OriginalPanel.BackColor = System.Drawing.Color.Transparent;
            this.OriginalPanel.Location = new System.Drawing.Point(106, 87);
            this.OriginalPanel.Name = "OriginalPanel";
            this.OriginalPanel.Size = new System.Drawing.Size(270, 70);
            this.OriginalPanel.TabIndex = 170;
            // 
            // ImgPreList
            // 
            this.ImgPreList.BackColor = System.Drawing.Color.DarkRed;
            this.ImgPreList.CanDelete = false;
            this.ImgPreList.ElementImgSize = new System.Drawing.Size(0, 0);
            this.ImgPreList.ElementSpacing = 4;
            this.ImgPreList.Location = new System.Drawing.Point(67, 33);
            this.ImgPreList.Name = "ImgPreList";
            this.ImgPreList.PictureBoxBorderColorStr = null;
            this.ImgPreList.Size = new System.Drawing.Size(639, 48);
            this.ImgPreList.TabIndex = 169;
            // 
            // VideoTrack_TBar
            // 
            this.VideoTrack_TBar.AlwayChangeValue = false;
            this.VideoTrack_TBar.AlwayShowProgressBtn = false;
            this.VideoTrack_TBar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.VideoTrack_TBar.CanChangeProgressByMouse = true;
            this.VideoTrack_TBar.ElementOffset_X = 6;
            this.VideoTrack_TBar.ForeColor = System.Drawing.Color.Yellow;
            this.VideoTrack_TBar.ForeImage = null;
            this.VideoTrack_TBar.Location = new System.Drawing.Point(517, 186);
            this.VideoTrack_TBar.MaxValue = ((long)(100));
            this.VideoTrack_TBar.Name = "VideoTrack_TBar";
            this.VideoTrack_TBar.ProgressBackImage = null;
            this.VideoTrack_TBar.ProgressHeight = 3;
            this.VideoTrack_TBar.ProgressWidth = 69;
            this.VideoTrack_TBar.Size = new System.Drawing.Size(81, 14);
            this.VideoTrack_TBar.TabIndex = 166;
            this.VideoTrack_TBar.Value = ((long)(0));
            this.VideoTrack_TBar.ValueBtnColor = System.Drawing.Color.Red;
            this.VideoTrack_TBar.ValueBtnImage = null;
            this.VideoTrack_TBar.ValueBtnRectangle = new System.Drawing.Rectangle(-1, 0, 14, 14);
            this.VideoTrack_TBar.ValueImageBtnDefault = null;
            this.VideoTrack_TBar.ValueImageBtnDisabled = null;
            this.VideoTrack_TBar.ValueImageBtnDown = null;
            this.VideoTrack_TBar.ValueImageBtnOn = null;
            this.VideoTrack_TBar.DragValueChanged += new PlayProgressBar.DragValueChangedHandler(this.VideoTrack_TBar_DragValueChanged);
            // 
            // TabEffectBtn
            // 
            this.TabEffectBtn.BackColor = System.Drawing.Color.Transparent;
            this.TabEffectBtn.ButtonBackground = null;
            this.TabEffectBtn.ButtonBackgroundB = null;
            this.TabEffectBtn.ButtonIcon = null;
            this.TabEffectBtn.Caption = "TabEffectBtn";
            this.TabEffectBtn.LabHint = true;
            this.TabEffectBtn.Location = new System.Drawing.Point(234, 187);
            this.TabEffectBtn.MouDisabled = null;
            this.TabEffectBtn.MouDisabledB = null;
            this.TabEffectBtn.MouMouseDown = null;
            this.TabEffectBtn.MouMouseDownB = null;
            this.TabEffectBtn.MouMouseOn = null;
            this.TabEffectBtn.MouMouseOnB = null;
            this.TabEffectBtn.MouNormal = null;
            this.TabEffectBtn.MouNormalB = null;
            this.TabEffectBtn.Name = "TabEffectBtn";
            this.TabEffectBtn.Selected = false;
            this.TabEffectBtn.SelectedImage = null;
            this.TabEffectBtn.SetTip = "";
            this.TabEffectBtn.ShowCaption = true;
            this.TabEffectBtn.ShowIcon = false;
            this.TabEffectBtn.Size = new System.Drawing.Size(81, 14);
            this.TabEffectBtn.TabIndex = 162;
            this.TabEffectBtn.TextMove = true;
            this.TabEffectBtn.Click += new System.EventHandler(this.TabEffectBtn_Click);
            // 
            // TabCropBtn
            // 
            this.TabCropBtn.BackColor = System.Drawing.Color.Transparent;
            this.TabCropBtn.ButtonBackground = null;
            this.TabCropBtn.ButtonBackgroundB = null;
            this.TabCropBtn.ButtonIcon = null;
            this.TabCropBtn.Caption = "TabCropBtn";
            this.TabCropBtn.LabHint = true;
            this.TabCropBtn.Location = new System.Drawing.Point(153, 187);
            this.TabCropBtn.MouDisabled = null;
            this.TabCropBtn.MouDisabledB = null;
            this.TabCropBtn.MouMouseDown = null;
            this.TabCropBtn.MouMouseDownB = null;
            this.TabCropBtn.MouMouseOn = null;
            this.TabCropBtn.MouMouseOnB = null;
            this.TabCropBtn.MouNormal = null;
            this.TabCropBtn.MouNormalB = null;
            this.TabCropBtn.Name = "TabCropBtn";
            this.TabCropBtn.Selected = false;
            this.TabCropBtn.SelectedImage = null;
            this.TabCropBtn.SetTip = "";
            this.TabCropBtn.ShowCaption = true;
            this.TabCropBtn.ShowIcon = false;
            this.TabCropBtn.Size = new System.Drawing.Size(81, 14);
            this.TabCropBtn.TabIndex = 161;
            this.TabCropBtn.TextMove = true;
            this.TabCropBtn.Click += new System.EventHandler(this.TabCropBtn_Click);
            // 
            // VerticalVideoBtn
            // 
            this.VerticalVideoBtn.BackColor = System.Drawing.Color.Transparent;
            this.VerticalVideoBtn.ButtonBackground = null;
            this.VerticalVideoBtn.ButtonBackgroundB = null;
            this.VerticalVideoBtn.ButtonIcon = null;
            this.VerticalVideoBtn.Caption = "VerticalVideoBtn";
            this.VerticalVideoBtn.LabHint = true;
            this.VerticalVideoBtn.Location = new System.Drawing.Point(327, 164);
            this.VerticalVideoBtn.MouDisabled = null;
            this.VerticalVideoBtn.MouDisabledB = null;
            this.VerticalVideoBtn.MouMouseDown = null;
            this.VerticalVideoBtn.MouMouseDownB = null;
            this.VerticalVideoBtn.MouMouseOn = null;
            this.VerticalVideoBtn.MouMouseOnB = null;
            this.VerticalVideoBtn.MouNormal = null;
            this.VerticalVideoBtn.MouNormalB = null;
            this.VerticalVideoBtn.Name = "VerticalVideoBtn";
            this.VerticalVideoBtn.Selected = false;
            this.VerticalVideoBtn.SelectedImage = null;
            this.VerticalVideoBtn.SetTip = "";
            this.VerticalVideoBtn.ShowCaption = true;
            this.VerticalVideoBtn.ShowIcon = false;
            this.VerticalVideoBtn.Size = new System.Drawing.Size(110, 14);
            this.VerticalVideoBtn.TabIndex = 159;
            this.VerticalVideoBtn.Tag = "0";
            this.VerticalVideoBtn.TextMove = true;
            this.VerticalVideoBtn.Click += new System.EventHandler(this.VerticalVideoBtn_Click);
            // 
            // HorizontalVideoBtn
            // 
            this.HorizontalVideoBtn.BackColor = System.Drawing.Color.Transparent;
            this.HorizontalVideoBtn.ButtonBackground = null;
            this.HorizontalVideoBtn.ButtonBackgroundB = null;
            this.HorizontalVideoBtn.ButtonIcon = null;
            this.HorizontalVideoBtn.Caption = "HorizontalVideoBtn";
            this.HorizontalVideoBtn.LabHint = true;
            this.HorizontalVideoBtn.Location = new System.Drawing.Point(190, 164);
            this.HorizontalVideoBtn.MouDisabled = null;
            this.HorizontalVideoBtn.MouDisabledB = null;
            this.HorizontalVideoBtn.MouMouseDown = null;
            this.HorizontalVideoBtn.MouMouseDownB = null;
            this.HorizontalVideoBtn.MouMouseOn = null;
            this.HorizontalVideoBtn.MouMouseOnB = null;
            this.HorizontalVideoBtn.MouNormal = null;
            this.HorizontalVideoBtn.MouNormalB = null;
            this.HorizontalVideoBtn.Name = "HorizontalVideoBtn";
            this.HorizontalVideoBtn.Selected = false;
            this.HorizontalVideoBtn.SelectedImage = null;
            this.HorizontalVideoBtn.SetTip = "";
            this.HorizontalVideoBtn.ShowCaption = true;
            this.HorizontalVideoBtn.ShowIcon = false;
            this.HorizontalVideoBtn.Size = new System.Drawing.Size(131, 14);
            this.HorizontalVideoBtn.TabIndex = 158;
            this.HorizontalVideoBtn.Tag = "1";
            this.HorizontalVideoBtn.TextMove = true;
            this.HorizontalVideoBtn.Click += new System.EventHandler(this.HorizontalVideoBtn_Click);
            // 
            // AntiClockwiseVideoBtn
            // 
            this.AntiClockwiseVideoBtn.BackColor = System.Drawing.Color.Transparent;
            this.AntiClockwiseVideoBtn.ButtonBackground = null;
            this.AntiClockwiseVideoBtn.ButtonBackgroundB = null;
            this.AntiClockwiseVideoBtn.ButtonIcon = null;
            this.AntiClockwiseVideoBtn.Caption = "AntiClockwiseVideoBtn";
            this.AntiClockwiseVideoBtn.LabHint = true;
            this.AntiClockwiseVideoBtn.Location = new System.Drawing.Point(601, 164);
            this.AntiClockwiseVideoBtn.MouDisabled = null;
            this.AntiClockwiseVideoBtn.MouDisabledB = null;
            this.AntiClockwiseVideoBtn.MouMouseDown = null;
            this.AntiClockwiseVideoBtn.MouMouseDownB = null;
            this.AntiClockwiseVideoBtn.MouMouseOn = null;
            this.AntiClockwiseVideoBtn.MouMouseOnB = null;
            this.AntiClockwiseVideoBtn.MouNormal = null;
            this.AntiClockwiseVideoBtn.MouNormalB = null;
            this.AntiClockwiseVideoBtn.Name = "AntiClockwiseVideoBtn";
            this.AntiClockwiseVideoBtn.Selected = false;
            this.AntiClockwiseVideoBtn.SelectedImage = null;
            this.AntiClockwiseVideoBtn.SetTip = "";
            this.AntiClockwiseVideoBtn.ShowCaption = true;
            this.AntiClockwiseVideoBtn.ShowIcon = false;
            this.AntiClockwiseVideoBtn.Size = new System.Drawing.Size(137, 14);
            this.AntiClockwiseVideoBtn.TabIndex = 157;
            this.AntiClockwiseVideoBtn.TextMove = true;
            this.AntiClockwiseVideoBtn.Click += new System.EventHandler(this.AntiClockwiseVideoBtn_Click);
            // 
            // ClockwiseVideoBtn
            // 
            this.ClockwiseVideoBtn.BackColor = System.Drawing.Color.Transparent;
            this.ClockwiseVideoBtn.ButtonBackground = null;
            this.ClockwiseVideoBtn.ButtonBackgroundB = null;
            this.ClockwiseVideoBtn.ButtonIcon = null;
            this.ClockwiseVideoBtn.Caption = "ClockwiseVideoBtn";
            this.ClockwiseVideoBtn.LabHint = true;
            this.ClockwiseVideoBtn.Location = new System.Drawing.Point(464, 165);
            this.ClockwiseVideoBtn.MouDisabled = null;
            this.ClockwiseVideoBtn.MouDisabledB = null;
            this.ClockwiseVideoBtn.MouMouseDown = null;
            this.ClockwiseVideoBtn.MouMouseDownB = null;
            this.ClockwiseVideoBtn.MouMouseOn = null;
            this.ClockwiseVideoBtn.MouMouseOnB = null;
            this.ClockwiseVideoBtn.MouNormal = null;
            this.ClockwiseVideoBtn.MouNormalB = null;
            this.ClockwiseVideoBtn.Name = "ClockwiseVideoBtn";
            this.ClockwiseVideoBtn.Selected = false;
            this.ClockwiseVideoBtn.SelectedImage = null;
            this.ClockwiseVideoBtn.SetTip = "";
            this.ClockwiseVideoBtn.ShowCaption = true;
            this.ClockwiseVideoBtn.ShowIcon = false;
            this.ClockwiseVideoBtn.Size = new System.Drawing.Size(117, 14);
            this.ClockwiseVideoBtn.TabIndex = 157;
            this.ClockwiseVideoBtn.TextMove = true;
            this.ClockwiseVideoBtn.Click += new System.EventHandler(this.ClockwiseVideoBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.BackColor = System.Drawing.Color.Transparent;
            this.StopBtn.ButtonBackground = null;
            this.StopBtn.ButtonBackgroundB = null;
            this.StopBtn.ButtonIcon = null;
            this.StopBtn.Caption = "StopBtn";
            this.StopBtn.LabHint = true;
            this.StopBtn.Location = new System.Drawing.Point(109, 164);
            this.StopBtn.MouDisabled = null;
            this.StopBtn.MouDisabledB = null;
            this.StopBtn.MouMouseDown = null;
            this.StopBtn.MouMouseDownB = null;
            this.StopBtn.MouMouseOn = null;
            this.StopBtn.MouMouseOnB = null;
            this.StopBtn.MouNormal = null;
            this.StopBtn.MouNormalB = null;
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Selected = false;
            this.StopBtn.SelectedImage = null;
            this.StopBtn.SetTip = "";
            this.StopBtn.ShowCaption = true;
            this.StopBtn.ShowIcon = false;
            this.StopBtn.Size = new System.Drawing.Size(71, 14);
            this.StopBtn.TabIndex = 153;
            this.StopBtn.TextMove = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // PlayBtn
            // 
            this.PlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayBtn.BtnState = true;
            this.PlayBtn.BtnType = true;
            this.PlayBtn.ButtonBackground = null;
            this.PlayBtn.ButtonBackgroundB = null;
            this.PlayBtn.ButtonIcon = null;
            this.PlayBtn.Caption = "PlayBtn";
            this.PlayBtn.LabHint = true;
            this.PlayBtn.Location = new System.Drawing.Point(53, 164);
            this.PlayBtn.MouDisabled = null;
            this.PlayBtn.MouDisabledB = null;
            this.PlayBtn.MouMouseDown = null;
            this.PlayBtn.MouMouseDownB = null;
            this.PlayBtn.MouMouseOn = null;
            this.PlayBtn.MouMouseOnB = null;
            this.PlayBtn.MouNormal = null;
            this.PlayBtn.MouNormalB = null;
            this.PlayBtn.Name = "PlayBtn";
            this.PlayBtn.Selected = false;
            this.PlayBtn.SelectedImage = null;
            this.PlayBtn.SetTip = "";
            this.PlayBtn.ShowCaption = true;
            this.PlayBtn.ShowIcon = false;
            this.PlayBtn.Size = new System.Drawing.Size(81, 14);
            this.PlayBtn.TabIndex = 152;
            this.PlayBtn.TextMove = true;
            this.PlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // MinBtn
            // 
            this.MinBtn.BackColor = System.Drawing.Color.Transparent;
            this.MinBtn.ButtonBackground = null;
            this.MinBtn.ButtonBackgroundB = null;
            this.MinBtn.ButtonIcon = null;
            this.MinBtn.Caption = "MinBtn";
            this.MinBtn.LabHint = true;
            this.MinBtn.Location = new System.Drawing.Point(692, 1);
            this.MinBtn.MouDisabled = null;
            this.MinBtn.MouDisabledB = null;
            this.MinBtn.MouMouseDown = null;
            this.MinBtn.MouMouseDownB = null;
            this.MinBtn.MouMouseOn = null;
            this.MinBtn.MouMouseOnB = null;
            this.MinBtn.MouNormal = null;
            this.MinBtn.MouNormalB = null;
            this.MinBtn.Name = "MinBtn";
            this.MinBtn.Selected = false;
            this.MinBtn.SelectedImage = null;
            this.MinBtn.SetTip = "";
            this.MinBtn.ShowCaption = true;
            this.MinBtn.ShowIcon = false;
            this.MinBtn.Size = new System.Drawing.Size(50, 25);
            this.MinBtn.TabIndex = 151;
            this.MinBtn.TextMove = true;
            this.MinBtn.Click += new System.EventHandler(this.MinBtn_Click);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.Color.Transparent;
            this.OkBtn.ButtonBackground = null;
            this.OkBtn.ButtonBackgroundB = null;
            this.OkBtn.ButtonIcon = null;
            this.OkBtn.Caption = "OkBtn";
            this.OkBtn.LabHint = true;
            this.OkBtn.Location = new System.Drawing.Point(704, 290);
            this.OkBtn.MouDisabled = null;
            this.OkBtn.MouDisabledB = null;
            this.OkBtn.MouMouseDown = null;
            this.OkBtn.MouMouseDownB = null;
            this.OkBtn.MouMouseOn = null;
            this.OkBtn.MouMouseOnB = null;
            this.OkBtn.MouNormal = null;
            this.OkBtn.MouNormalB = null;
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Selected = false;
            this.OkBtn.SelectedImage = null;
            this.OkBtn.SetTip = "";
            this.OkBtn.ShowCaption = true;
            this.OkBtn.ShowIcon = false;
            this.OkBtn.Size = new System.Drawing.Size(50, 25);
            this.OkBtn.TabIndex = 149;
            this.OkBtn.TextMove = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.ButtonBackground = null;
            this.ExitBtn.ButtonBackgroundB = null;
            this.ExitBtn.ButtonIcon = null;
            this.ExitBtn.Caption = "ExitBtn";
            this.ExitBtn.LabHint = true;
            this.ExitBtn.Location = new System.Drawing.Point(768, 1);
            this.ExitBtn.MouDisabled = null;
            this.ExitBtn.MouDisabledB = null;
            this.ExitBtn.MouMouseDown = null;
            this.ExitBtn.MouMouseDownB = null;
            this.ExitBtn.MouMouseOn = null;
            this.ExitBtn.MouMouseOnB = null;
            this.ExitBtn.MouNormal = null;
            this.ExitBtn.MouNormalB = null;
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Selected = false;
            this.ExitBtn.SelectedImage = null;
            this.ExitBtn.SetTip = "";
            this.ExitBtn.ShowCaption = true;
            this.ExitBtn.ShowIcon = false;
            this.ExitBtn.Size = new System.Drawing.Size(50, 25);
            this.ExitBtn.TabIndex = 139;
            this.ExitBtn.TextMove = true;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // IMG_Glasses
            // 
            this.IMG_Glasses.BackColor = System.Drawing.Color.Aqua;
            this.IMG_Glasses.Location = new System.Drawing.Point(776, 33);
            this.IMG_Glasses.Name = "IMG_Glasses";
            this.IMG_Glasses.Size = new System.Drawing.Size(41, 39);
            this.IMG_Glasses.TabIndex = 185;
            this.IMG_Glasses.Text = "drmImageList1";
            // 
            // AdjustmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 765);
            this.Controls.Add(this.TabTranBtn);
            this.Controls.Add(this.TabTransitionPanel);
            this.Controls.Add(this.TabWatermarkBtn);
            this.Controls.Add(this.TabWatermarkPanel);
            this.Controls.Add(this.pic_playaudio);
            this.Controls.Add(this.TabAudioEffectBtn);
            this.Controls.Add(this.TabAudioEffectPanel);
            this.Controls.Add(this.Tab3DEffectBtn);
            this.Controls.Add(this.Tab3DEffectPanel);
            this.Controls.Add(this.PlayerTimeLab);
            this.Controls.Add(this.OriginalPanel);
            this.Controls.Add(this.MainImage);
            this.Controls.Add(this.OutputPanel);
            this.Controls.Add(this.ImgPreList);
            this.Controls.Add(this.TabEffectPanel);
            this.Controls.Add(this.VideoTrack_TBar);
            this.Controls.Add(this.TabCropPanel);
            this.Controls.Add(this.TabEffectBtn);
            this.Controls.Add(this.TabCropBtn);
            this.Controls.Add(this.VerticalVideoBtn);
            this.Controls.Add(this.HorizontalVideoBtn);
            this.Controls.Add(this.AntiClockwiseVideoBtn);
            this.Controls.Add(this.ClockwiseVideoBtn);
            this.Controls.Add(this.StopBtn);
            this.Controls.Add(this.PlayBtn);
            this.Controls.Add(this.MinBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.IMG_Glasses);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AdjustmentForm";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "brileDex Video Converter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AdjustmentForm_FormClosed);
            this.Load += new System.EventHandler(this.EditForm_Load);
            this.TabCropPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BottomNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftNum)).EndInit();
            this.TabEffectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).EndInit();
            this.Tab3DEffectPanel.ResumeLayout(false);
            this.TabAudioEffectPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ShowFadeOutPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowFadeInPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_playaudio)).EndInit();
            this.TabWatermarkPanel.ResumeLayout(false);
            this.TabWatermarkPanel.PerformLayout();
            this.TabTransitionPanel.ResumeLayout(false);
            this.TabTransitionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TranShowFadeOutPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TranShowFadeInPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds the controls, applies the skin, and reparents most controls onto MainImage so
        /// their transparent backgrounds paint over its image.
        /// </summary>
        public AdjustmentForm()
        {
            InitializeComponent();
            // A skin load failure shows a message and closes the form, but the rest of the
            // constructor still runs.
            if (!FormStyleFunc.LoadSkinInfo(this))
            {
                MessageBox.Show("Configuration file might be missing, please re-download the lateset installer file.", "Information");
                this.Close();
            }
            // Reparenting must come before the BackColor changes and before the TitleLab.Parent
            // subscription, which relies on the parent already being MainImage.
            TitleLab.Parent = MainImage;
            ExitBtn.Parent = MainImage;
            MinBtn.Parent = MainImage;
            ImgPreList.Parent = MainImage;
            PlayBtn.Parent = MainImage;
            StopBtn.Parent = MainImage;
            HorizontalVideoBtn.Parent = MainImage;
            VerticalVideoBtn.Parent = MainImage;
            VideoTrack_TBar.Parent = MainImage;
            TabCropBtn.Parent = MainImage;
            TabEffectBtn.Parent = MainImage;
            TabTranBtn.Parent = MainImage; // 19254
            Tab3DEffectBtn.Parent = MainImage;
            TabWatermarkBtn.Parent = MainImage;
            TabAudioEffectBtn.Parent = MainImage;
            TabEffectPanel.Parent = MainImage;
            TabAudioEffectPanel.Parent = MainImage;
            Tab3DEffectPanel.Parent = MainImage;
            TabCropPanel.Parent = MainImage;
            TabTransitionPanel.Parent = MainImage; //19254
            TabWatermarkPanel.Parent = MainImage;
            OkBtn.Parent = MainImage;
            PlayerTimeLab.Parent = MainImage;
            ClockwiseVideoBtn.Parent = MainImage;
            AntiClockwiseVideoBtn.Parent = MainImage;
            OutputPanel.Parent = MainImage;
            OriginalPanel.Parent = MainImage;
            // The fade value labels sit inside their picture boxes so they are drawn over the fade
            // images.
            TranShowFadeInLab.Parent = TranShowFadeInPic;////19255
            TranShowFadeOutLab.Parent = TranShowFadeOutPic;////19255

            // Transparent BackColor takes effect against the new MainImage parent, so it is set
            // after the reparenting.
            VolumeValueLab.BackColor = Color.Transparent;
            PlayerTimeLab.BackColor = Color.Transparent;
            ImgPreList.BackColor = Color.Transparent;
            VideoTrack_TBar.BackColor = Color.Transparent;

            EffectSaturation_Track.BackColor = Color.Transparent;
            EffectDepth_Track.BackColor = Color.Transparent;
            EffectContrast_Track.BackColor = Color.Transparent;
            EffectBright_Track.BackColor = Color.Transparent;
            Volume_Track.BackColor = Color.Transparent;
            VolumeFadeIn_Track.BackColor = Color.Transparent;
            VolumeFadeOut_Track.BackColor = Color.Transparent;
            Transparency_Track.BackColor = Color.Transparent;
            TranFadeOut_Track.BackColor = Color.Transparent;
            TranFadeIn_Track.BackColor = Color.Transparent;

            EffectSaturation_Track.ForeColor = Color.Transparent;
            EffectDepth_Track.ForeColor = Color.Transparent;
            EffectContrast_Track.ForeColor = Color.Transparent;
            EffectBright_Track.ForeColor = Color.Transparent;
            Volume_Track.ForeColor = Color.Transparent;
            VolumeFadeIn_Track.ForeColor = Color.Transparent;
            VolumeFadeOut_Track.ForeColor = Color.Transparent;
            Transparency_Track.ForeColor = Color.Transparent;
            TranFadeOut_Track.ForeColor = Color.Transparent;
            TranFadeIn_Track.ForeColor = Color.Transparent;
            ShowFadeInLab.Parent = ShowFadeInPic;////19255
            ShowFadeOutLab.Parent = ShowFadeOutPic;////19255
            // Every thumbnail change reloads the controls and restarts the preview through
            // ImgPreList_SelectedChanged.
            ImgPreList.SelectedChanged += new EventHandler(ImgPreList_SelectedChanged);
            // Recenters the title in MainImage whenever its text, font, size, parent or the
            // parent's size changes.
            this.TitleLab.TextChanged += new EventHandler(TitleLab_TextChanged);
            this.TitleLab.ParentChanged += new EventHandler(TitleLab_ParentChanged);
            this.TitleLab.Parent.SizeChanged += new EventHandler(TitleLab_TextChanged);
            this.TitleLab.FontChanged += new EventHandler(TitleLab_TextChanged);
            this.TitleLab.SizeChanged += new EventHandler(TitleLab_TextChanged);

            // At 100 ms per tick, the 1200 ms set by Volume_Track_ValueChanged hides the label
            // after 12 ticks.
            _timerVolumeValue.Tick += new EventHandler(timerVolumeValue_Tick);
            _timerVolumeValue.Interval = 100;
            // The TimerRun setter acts only when the value differs from _timerRun, which already
            // starts as false, so the label is hidden directly as well.
            this.TimerRun = false;
            VolumeValueLab.Visible = false;
        }
        /// <summary>
        /// Handles the custom player messages and the restore case of the size message, then always
        /// passes the message on to the base handler.
        /// </summary>
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // Size message. WParam 0 is the restored state, so a restore sets the form
                // invisible and lets StartTimer fade it back in.
                case 5:
                    IntPtr wp = m.WParam;
                    int state = wp.ToInt32();
                    if (state == 0)
                    {
                        this.Opacity = 0;
                        StartTimer.Enabled = true;
                    }
                    break;
                case MSG_CROP_CHANGE:
                    // LParam carries the player item index. The crop values themselves are read
                    // back from the player.
                    SetCropInfoByDll((int)m.WParam, (int)m.LParam);
                    break;
                case MSG_WATERMARK_CHANGE:
                    // Both parameters carry packed rectangle halves; see SetWatermarkInfoByDll.
                    SetWatermarkInfoByDll((int)m.WParam, (int)m.LParam);
                    break;
                case MSG_RENDER_END:
                    VideoPlay.VideoPlayer.PlayState = PlayerState.Finished;
                    break;
            }
            base.DefWndProc(ref m);
        }
        /// <summary>
        /// 控件或其父容器更改时激活操作
        /// </summary>
        private void TitleLab_ParentChanged(object sender, EventArgs e)
        {
            // After a parent change, also subscribes to the new parent's size changes so the title
            // stays centered in it.
            this.TitleLab.Parent.SizeChanged += new EventHandler(TitleLab_TextChanged);
            FormStyleFunc.SetLabelCenterInControl(this.TitleLab, this.MainImage);
        }
        /// <summary>
        /// 窗口标题文字发送改变时激活操作
        /// </summary>
        private void TitleLab_TextChanged(object sender, EventArgs e)
        {
            FormStyleFunc.SetLabelCenterInControl(this.TitleLab, this.MainImage);
        }
        /// <summary>
        /// Commits the working settings onto the source items, marks the selected thumbnail's item
        /// as selected, and closes with OK.
        /// </summary>
        private void OkBtn_Click(object sender, EventArgs e)
        {
            //同步更改显示图片
            StopBtn_Click(StopBtn, EventArgs.Empty);
            // For each item, rounds odd crop sizes down to even. For example, CropW 641 gives 641
            // >> 1 << 1 = 640, which differs from 641, so CropW becomes 640; an even 640 is left
            // unchanged.
            for (int i = 0; i < _itemOptions.Count; i++)
            {
                var data = _itemOptions[i];
                if (data.CropW >> 1 << 1 != _itemOptions[i].CropW)         // 如果是奇数，抛弃多截取一个像素.
                    data.CropW -= 1;
                if (data.CropH >> 1 << 1 != _itemOptions[i].CropH)
                    data.CropH -= 1;
                // Writes the adjusted settings and the watermark mode into the source item at the
                // same index.
                _items[i].ItemConfigInfo.MediaItemInfo = data;
                _items[i].ItemConfigInfo.WatermarkSelect = _itemWaterSelect[i];
            }
            // Requires a selected thumbnail; SelectedIndex -1 would fail here.
            _items[ImgPreList.SelectedIndex].Selected = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Lets the user drag the borderless form by the title image or title label by handing the
        /// left-button press to the system move command.
        /// </summary>
        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                UConut.ReleaseCapture();
                UConut.SendMessage(this.Handle, 0x0112, 0xf012, 0);
            }
        }
        /// <summary>
        /// Returns when the tab is already selected, which SetTab also checks.
        /// </summary>
        private void TabAudioEffectBtn_Click(object sender, EventArgs e)
        {
            if (TabAudioEffectBtn.Selected)
                return;
            SetTab(TabAudioEffectPanel, TabAudioEffectBtn);
        }
        private void Tab3DEffectBtn_Click(object sender, EventArgs e)
        {
            SetTab(Tab3DEffectPanel, Tab3DEffectBtn);
        }
        private void TabCropBtn_Click(object sender, EventArgs e)
        {
            SetTab(TabCropPanel, TabCropBtn);

        }

        private void TabEffectBtn_Click(object sender, EventArgs e)
        {
            SetTab(TabEffectPanel, TabEffectBtn);
        }
        private void TabWatermarkBtn_Click(object sender, EventArgs e)
        {
            SetTab(TabWatermarkPanel, TabWatermarkBtn);
        }

        private void TabTranBtn_Click(object sender, EventArgs e)
        {
            SetTab(TabTransitionPanel, TabTranBtn);/////19253
        }

        /// <summary>
        /// Stacks the chosen panel above the other tab panels in the shared parent and marks only
        /// its button as selected. Repeated clicks on the current tab do nothing.
        /// </summary>
        private void SetTab(Panel pan, XuImageButton btn)
        {
            if (btn.Selected)
            {
                return;
            }
            pan.BringToFront();
            TabEffectBtn.Selected = false;
            TabCropBtn.Selected = false;
            Tab3DEffectBtn.Selected = false;
            TabAudioEffectBtn.Selected = false;
            TabWatermarkBtn.Selected = false;
            TabTranBtn.Selected = false;///19253
            btn.Selected = true;
        }
        private void MinBtn_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it, so no explicit Close is needed.
        /// </summary>
        private void ExitBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void AdjustmentForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hands the shared player display back once the dialog has closed (which detaches the
            // player's handlers), and removes the bar handler that EditForm_Load added.
            VideoPlay.Display();
            VideoTrack_TBar.ValueChanged -= PlayProgress_ValueChanged;
        }
        /// <summary>
        /// Raises opacity by 0.5 per tick, so the form goes from 0 to fully shown in two ticks and
        /// then the timer stops itself.
        /// </summary>
        private void StartTimer_Tick(object sender, EventArgs e)
        {
            this.Opacity += 0.5;
            if (this.Opacity >= 1)
            {
                (sender as Timer).Enabled = false;
            }
        }
        /// <summary>
        /// 显示对话窗口
        /// </summary>
        /// <param name="items">源数据</param>
        /// <returns></returns>
        public DialogResult ShowDialog(List<PlayListItem> items, bool is3D = false)
        {
            // Picks the starting tab: 3D when asked, otherwise crop if its button has a nonzero
            // width, otherwise audio.
            if (is3D)
            {
                SetTab(Tab3DEffectPanel, Tab3DEffectBtn);
            }
            else if (TabCropBtn.Width > 0)
            {
                SetTab(TabCropPanel, TabCropBtn);
            }
            else
            {
                SetTab(TabAudioEffectPanel, TabAudioEffectBtn);
            }

            // Keeps only visible items. Their position in this list becomes their thumbnail index.
            _items = new List<PlayListItem>();
            foreach (PlayListItem item in items)
            {
                if (item.Visible)
                    _items.Add(item);
            }
            // Fills the two parallel lists in the same order as _items, before base.ShowDialog
            // raises Load, which depends on them.
            _itemOptions = new List<MediaItem>();
            _itemWaterSelect = new List<int>();
            for (int i = 0; i < _items.Count; i++)
            {
                _itemOptions.Add(_items[i].ItemConfigInfo.MediaItemInfo);
                _itemWaterSelect.Add(_items[i].ItemConfigInfo.WatermarkSelect);
            }
            DialogResult res = base.ShowDialog();
            // Clears the thumbnails on a separate thread after the dialog returns, so the result
            // comes back without waiting for the clear.
            new Thread(new ThreadStart(ImgPreList.Clear)).Start();
            return res;
        }

        /// <summary>
        /// Runs during base.ShowDialog, after the working lists exist. It wires the player to this
        /// form, sets track ranges, builds the combo boxes and loads the thumbnails.
        /// </summary>
        private void EditForm_Load(object sender, EventArgs e)
        {
            WaterText.ImeMode = ImeMode.On;
            this.Text = ProjectInfoManager.ReleaseInfo.CompanyName + " " + ProjectInfoManager.ReleaseInfo.ProductName;
            VideoPlay.Display();
            // The player drives VideoTrack_TBar as its progress bar; its ValueChanged updates the
            // time label, and AdjustmentForm_FormClosed removes that handler.
            VideoPlay.VideoPlayer.PlayProgress = VideoTrack_TBar;
            VideoPlay.VideoPlayer.PlayStateChanged += VideoPlayer_PlayStateChanged;
            VideoPlay.VideoPlayer.PlayProgress.ValueChanged += PlayProgress_ValueChanged;
            // Each Tag must match a MediaItem property name, because the save helpers look the
            // property up by this string through reflection.
            EffectBright_Track.Tag = "Brightness";
            EffectContrast_Track.Tag = "Contrast";
            EffectSaturation_Track.Tag = "Satruation";
            // Color tracks run from 0 to 400 and map to -200..200 by subtracting 200. For example,
            // Brightness 50 is shown as 250.
            EffectBright_Track.MaxValue = 400;
            EffectContrast_Track.MaxValue = 400;
            EffectSaturation_Track.MaxValue = 400;
            Volume_Track.Tag = "Volume";
            // Volume is stored as track value / 100, so 0..300 means 0 to 3.0, and 100 is 1.0.
            Volume_Track.MaxValue = 300;
            Volume_Track.Value = 100;
            VolumeFadeIn_Track.Tag = "FadeIn_length";
            // Fade tracks hold seconds times 100, so the maximum 1000 is 10 seconds and each up or
            // down button step of 100 is one second.
            VolumeFadeIn_Track.MaxValue = 1000;
            VolumeFadeIn_Track.Value = 0;
            VolumeFadeOut_Track.Tag = "FadeOut_length";
            VolumeFadeOut_Track.MaxValue = 1000;
            VolumeFadeOut_Track.Value = 0;
            TranFadeIn_Track.Tag = "Video_FadeIn_len";//19255///
            TranFadeIn_Track.MaxValue = 1000;
            TranFadeIn_Track.Value = 0;
            TranFadeOut_Track.Tag = "Video_FadeOut_len";//19255///
            TranFadeOut_Track.MaxValue = 1000;
            TranFadeOut_Track.Value = 0;
            // Watermark transparency track runs 0..255 (set in the designer); 0x80 shows as 50% in
            // TransparencyNumLab.
            Transparency_Track.Value = 0x80;
            EffectDepth_Track.MaxValue = 400;
            // Depth track holds (depth + 20) * 10. The maximum 400 allows depths from -20 to 20.
            EffectDepth_Track.Value = StructDLL.DefaultDepthValue * 10;

            ViewTypesBox.Tag = "ViewType";
            // Builds view-type entries from the public static fields of ViewTypes. In each name a
            // double underscore becomes a colon and any other underscore is removed; the entry's
            // value is the field's integer value.
            var Fields = typeof(StructDLL.ViewTypes).GetFields(BindingFlags.Public | BindingFlags.Static);
            NewComboboxItem[] items = new NewComboboxItem[Fields.Length];
            for (int i = 0; i < Fields.Length; i++)
            {
                NewComboboxItem cmbi = new NewComboboxItem();
                cmbi.Value = Convert.ToInt32(Fields[i].GetValue(null));
                cmbi.Text = Fields[i].Name.Replace("__", ":").Replace("_", "");
                items[i] = cmbi;
            }

            ViewTypesBox.DisplayMember = "Text";
            ViewTypesBox.ValueMember = "Value";
            ViewTypesBox.DataSource = items;
            // Shows the first item's view type; SetEditData later shows the selected item's
            // values.
            ViewTypesBox.SelectedValue = (int)(_items[0].ItemConfigInfo.MediaItemInfo.ViewType);

            EffectBox.Tag = "EffectID";
            // Effect names turn underscores into spaces, so No_Effect shows as "No Effect".
            var Fields2 = typeof(StructDLL.Effects).GetFields(BindingFlags.Public | BindingFlags.Static);
            NewComboboxItem[] items2 = new NewComboboxItem[Fields2.Length];
            for (int i = 0; i < Fields2.Length; i++)
            {
                NewComboboxItem cmbi = new NewComboboxItem();
                cmbi.Value = Convert.ToInt32(Fields2[i].GetValue(null));
                cmbi.Text = Fields2[i].Name.Replace("_", " ");
                items2[i] = cmbi;
            }
            EffectBox.DataSource = items2;
            EffectBox.DisplayMember = "Text";
            EffectBox.ValueMember = "Value";
            EffectBox.SelectedValue = (int)(_items[0].ItemConfigInfo.MediaItemInfo.EffectID);


            // The 3D list shows images only when IMG_Glasses holds any. Entries after the first
            // get the image at the same index when one exists.
            if (IMG_Glasses.ImageList.Count > 0)
                EffectBox_3d.ShowImage = true;
            EffectBox_3d.Tag = "EffectID_3d";
            var Fields3 = typeof(StructDLL.Effects_3D).GetFields(BindingFlags.Public | BindingFlags.Static);
            NewComboboxItem[] items3 = new NewComboboxItem[Fields3.Length];
            for (int i = 0; i < Fields2.Length; i++)
            {
                NewComboboxItem cmbi = new NewComboboxItem();
                cmbi.Value = Convert.ToInt32(Fields3[i].GetValue(null));
                cmbi.Text = Fields3[i].Name.Replace("_", " ");
                if (i != 0 && i < IMG_Glasses.ImageList.Count && IMG_Glasses.ImageList[i] != null)
                    cmbi.Image = IMG_Glasses.ImageList[i];
                items3[i] = cmbi;
            }
            EffectBox_3d.DataSource = items3;
            EffectBox_3d.DisplayMember = "Text";
            EffectBox_3d.ValueMember = "Value";
            EffectBox_3d.SelectedValue = (int)(_items[0].ItemConfigInfo.MediaItemInfo.EffectID_3d);
            // Adds one thumbnail per item in list order. When the thumbnail file is missing, a
            // video or audio placeholder is chosen from the item's file name.
            for (int i = 0; i < _items.Count; i++)
            {
                string path = _items[i].ThumbnailImagePath;
                if (File.Exists(path))
                    ImgPreList.AddImage(path);
                else
                {
                    Image PlaceholderImage = VideoPlay.IsVideo(_items[i].ItemConfigInfo.MediaItemInfo.FileName)
                        ? PlayListView.ListItemsThumbnailVideo : PlayListView.ListItemsThumbnailAudio;
                    ImgPreList.AddImage(PlaceholderImage);
                }
                // Selects the item already marked selected; otherwise the first thumbnail is
                // chosen below. Each selection fires ImgPreList_SelectedChanged.
                if (_items[i].Selected)
                    ImgPreList.SelectedIndex = i;
            }
            if (ImgPreList.SelectedIndex == -1 && _items.Count > 0)
            {
                ImgPreList.SelectedIndex = 0;
            }
            // Uses each tab button's pressed image as its selected image, after the skin has
            // supplied the images.
            TabEffectBtn.SelectedImage = TabEffectBtn.MouMouseDown;
            TabCropBtn.SelectedImage = TabCropBtn.MouMouseDown;
            TabTranBtn.SelectedImage = TabTranBtn.MouMouseDown; //19254
            Tab3DEffectBtn.SelectedImage = Tab3DEffectBtn.MouMouseDown;
            TabAudioEffectBtn.SelectedImage = TabAudioEffectBtn.MouMouseDown;
            TabWatermarkBtn.SelectedImage = TabWatermarkBtn.MouMouseDown;
        }

        /// <summary>
        /// On a valid selection, stops the preview, forces a fresh start with the new item, reloads
        /// all controls, and puts the item's output name in the title.
        /// </summary>
        private void ImgPreList_SelectedChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < _itemOptions.Count && ImgPreList.SelectedIndex >= 0)
            {
                OriginalPanel.Visible = false;
                OutputPanel.Visible = false;
                // Stop, then BtnState true, makes PlayBtn_Click start the new item instead of
                // pausing or resuming the old one.
                StopBtn_Click(StopBtn, new EventArgs());
                PlayBtn.BtnState = true;
                PlayBtn_Click(PlayBtn, new EventArgs());
                SetEditData();
                //更新表头视频文件名
                string title = this.TitleLab.Text;
                // Keeps the title part before ": " and replaces everything after it. When the
                // title has no ": ", the whole title is kept as the prefix.
                int seek = title.IndexOf(": ");
                if (seek == -1) { seek = title.Length; }
                string NewTitle = title.Substring(0, seek) + ": " + (_items[ImgPreList.SelectedIndex].VideoOutName);
                Graphics g = this.CreateGraphics();
                int tmpCount = 0;
                // Trims characters from the end until the title measures 130 px or less, then adds
                // "..".
                while (g.MeasureString(NewTitle.Substring(0, NewTitle.Length - tmpCount), this.TitleLab.Font).Width > 130) { tmpCount++; }
                g.Dispose();

                TitleLab.Text = (NewTitle.Substring(0, NewTitle.Length - tmpCount)) + ((tmpCount > 0) ? ("..") : (""));
            }
        }
        /// <summary>
        /// Copies the selected working item into every control. Control writes that would echo back
        /// are either guarded by _notNumValueChanged or save the same values again.
        /// </summary>
        private void SetEditData()
        {
            if (ImgPreList.SelectedIndex < 0 || ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;

            MediaItem item = _itemOptions[ImgPreList.SelectedIndex];
            // For an audio-only item, loads only the volume and fade values, switches to the audio
            // tab, disables the video tabs and rotate buttons, and stops there.
            if (item.VideoDisable == 1)// 纯音频
            {
                Volume_Track.Value = (int)(item.Volume * 100);
                VolumeFadeIn_Track.Value = item.FadeIn_length * 100;
                VolumeFadeOut_Track.Value = item.FadeOut_length * 100;
                TranFadeIn_Track.Value = (item.Video_FadeIn_len) * 100;//19254
                TranFadeOut_Track.Value = (item.Video_FadeOut_len) * 100;//19254
                this.SetTab(TabAudioEffectPanel, TabAudioEffectBtn);
                TabEffectBtn.Enabled = false;
                TabCropBtn.Enabled = false;
                Tab3DEffectBtn.Enabled = false;
                TabWatermarkBtn.Enabled = false;
                TabTranBtn.Enabled = false;//19254
                HorizontalVideoBtn.Enabled = VerticalVideoBtn.Enabled = ClockwiseVideoBtn.Enabled = AntiClockwiseVideoBtn.Enabled = false;
                return;
            }
            // The video controls are re-enabled only when all four tab buttons are disabled, which
            // is the state the audio-only branch leaves.
            if (TabEffectBtn.Enabled == false && // 之前状态为不可用，恢复.
                TabCropBtn.Enabled == false &&
                Tab3DEffectBtn.Enabled == false &&
                TabWatermarkBtn.Enabled == false)
            {
                HorizontalVideoBtn.Enabled = VerticalVideoBtn.Enabled = ClockwiseVideoBtn.Enabled = AntiClockwiseVideoBtn.Enabled = true;
                TabEffectBtn.Enabled = true;
                TabCropBtn.Enabled = true;
                Tab3DEffectBtn.Enabled = true;
                TabWatermarkBtn.Enabled = true;
                TabTranBtn.Enabled = true;//19254
            }
            Volume_Track.Value = (int)(item.Volume * 100);
            VolumeFadeIn_Track.Value = item.FadeIn_length * 100;
            VolumeFadeOut_Track.Value = item.FadeOut_length * 100;
            TranFadeIn_Track.Value = (item.Video_FadeIn_len) * 100;//19254
            TranFadeOut_Track.Value = (item.Video_FadeOut_len) * 100;//19254

            // Each spinner's maximum is set before its value, so the value always fits. For
            // example, with width 1920, CropX 0, CropW 1920 and a minimum width of 142, LeftNum's
            // maximum is 1778.
            _notNumValueChanged = true;
            LeftNum.Maximum = item.CropX + item.CropW - cropMinWidth(item.Info.m_Width);
            RightNum.Maximum = item.Info.m_Width - item.CropX - cropMinWidth(item.Info.m_Width);
            BottomNum.Maximum = item.Info.m_Height - item.CropY - cropMinHeight(item.Info.m_Height);
            TopNum.Maximum = item.CropY + item.CropH - cropMinHeight(item.Info.m_Height);

            LeftNum.Value = item.CropX;
            TopNum.Value = item.CropY;
            // The right and bottom spinners show the trimmed margins: width - CropX - CropW, and
            // height - CropY - CropH.
            RightNum.Value = item.Info.m_Width - item.CropX - item.CropW;
            BottomNum.Value = item.Info.m_Height - item.CropY - item.CropH;
            _notNumValueChanged = false;

            // Stored effect values are in -200..200; adding 200 gives the track position.
            EffectBright_Track.Value = item.Brightness - (-200);
            EffectContrast_Track.Value = item.Contrast - (-200);
            EffectSaturation_Track.Value = item.Satruation - (-200);
            // A depth of NoneValue means the 3D effect is off, so the track shows the default
            // depth instead.
            if (item.PEffectArgs_3D.arg1 != StructDLL.NoneValue)
                EffectDepth_Track.Value = ((item.PEffectArgs_3D.arg1) - (-20)) * 10;
            else
                EffectDepth_Track.Value = StructDLL.DefaultDepthValue * 10;
            ViewTypesBox.SelectedValue = (int)(item.ViewType);
            EffectBox.SelectedValue = (int)(item.EffectID);
            EffectBox_3d.SelectedValue = (int)(item.EffectID_3d);
            if (item.EffectID_3d == Effects_3D.Turn_off_3D_Effect)
                EffectDepth_Track.Enabled = false;
            else
                EffectDepth_Track.Enabled = true;

            Transparency_Track.Value = item.WaterMarkInfo.transparency;
            WaterText.Text = item.WaterMarkInfo.waterText;
            // Replays the radio-button click for the stored mode so the enabled state of the
            // watermark controls and the watermark type match it.
            switch (_itemWaterSelect[ImgPreList.SelectedIndex])//水印
            {
                case 0:
                    rbNone.Checked = true;
                    rbNone_Click(rbNone, EventArgs.Empty);
                    break;
                case 1:
                    rbImageType.Checked = true;
                    rbNone_Click(rbImageType, EventArgs.Empty);
                    break;
                case 2:
                    rbTextType.Checked = true;
                    rbNone_Click(rbTextType, EventArgs.Empty);
                    break;
            }
        }
        #region 视频播放
        /// <summary>
        /// With BtnState true, resumes a paused preview or starts the selected item; otherwise
        /// pauses.
        /// </summary>
        private void PlayBtn_Click(object sender, EventArgs e)
        {
            if (PlayBtn.BtnState == true)
            {
                if (VideoPlay.VideoPlayer.PlayState == PlayerState.IsPausing)
                {
                    VideoPlay.VideoPlayer.ResumePlay();
                }
                else if (ImgPreList.SelectedIndex < _items.Count && ImgPreList.SelectedIndex >= 0)
                {
                    // The progress bar maximum is the item's play span, end position minus start
                    // position, which the fade handlers use as the total length.
                    VideoPlay.VideoPlayer.PlayProgress.MaxValue = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos
                        - _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos;
                    MediaItem[] itemArray = VideoPlay.GetMediaItemInfoByListItem(_items[ImgPreList.SelectedIndex]);
                    // Each element the player builds for the list item is replaced by the current
                    // working settings, keeping that element's start, end and fade values.
                    for (int i = 0; i < itemArray.Length; i++)
                    {
                        MediaItem item = _itemOptions[ImgPreList.SelectedIndex];
                        item.MediaStartPos = itemArray[i].MediaStartPos;
                        item.MediaEndPos = itemArray[i].MediaEndPos;
                        item.FadeIn_length = itemArray[i].FadeIn_length;
                        item.FadeOut_length = itemArray[i].FadeOut_length;
                        itemArray[i] = item;
                    }
                    Panel renderPanel = null;
                    // Only items with video get the output render panel; audio-only items pass
                    // null.
                    if (_itemOptions[ImgPreList.SelectedIndex].VideoDisable == 0)
                    {
                        renderPanel = OutputPanel;
                    }
                    int result = VideoPlay.VideoPlayer.StartPlay(itemArray, OriginalPanel, renderPanel);
                    // A nonzero start result resets BtnState and shows the matching error text
                    // when there is one.
                    if (result != 0)
                    {
                        PlayBtn.BtnState = false;
                        string str = StructDLL.GetErrorString((ResultCode)result);
                        if (!string.IsNullOrEmpty(str))
                            MsgBox.Show("Information", str, PicType.error, MessageBoxButtons.OK, false);
                    }
                }
            }
            else
            {
                VideoPlay.VideoPlayer.PausePlay();
            }
        }
        private void StopBtn_Click(object sender, EventArgs e)
        {
            VideoPlay.VideoPlayer.StopPlay();
        }
        /// <summary>
        /// Updates the play and stop controls and the preview area for each player state.
        /// </summary>
        private void VideoPlayer_PlayStateChanged(object sender, EventArgs e)
        {
            switch (VideoPlay.VideoPlayer.PlayState)
            {
                case PlayerState.IsPlaying:
                    StopBtn.Enabled = true;
                    OriginalPanel.Visible = true;
                    OutputPanel.Visible = true;

                    if (ImgPreList.SelectedIndex >= 0
                        && ImgPreList.SelectedIndex < _itemOptions.Count)
                    {
                        //纯音频不需要展示图片，使用一个图片显示当前播放列表的内容.
                        if (_itemOptions[ImgPreList.SelectedIndex].VideoDisable != 0)
                        {
                            // For audio-only items, stretches pic_playaudio from the original
                            // panel's left edge to the output panel's right edge. With the
                            // designer layout that is 375 + 323 - 106 = 592 px wide and 70 px
                            // high.
                            this.pic_playaudio.Location = OriginalPanel.Location;
                            this.pic_playaudio.Width = OutputPanel.Width + OutputPanel.Left - pic_playaudio.Left;
                            this.pic_playaudio.Height = OriginalPanel.Height;
                            this.pic_playaudio.Visible = true;
                            OriginalPanel.Visible = OutputPanel.Visible = false;
                        }
                        else//移除纯音频显示
                        {
                            this.pic_playaudio.Visible = false;
                        }
                    }
                    break;
                // On Finished, calls PlayBtn_Click; with BtnState true and the player not pausing,
                // this starts the item again from the start.
                case PlayerState.Finished:
                    StopBtn.Enabled = false;
                    PlayBtn_Click(PlayBtn, new EventArgs());
                    break;
                case PlayerState.Default:
                    PlayBtn.BtnState = false;
                    PlayBtn.Enabled = true;
                    StopBtn.Enabled = false;
                    PlayerTimeLab.Text = "00:00:00/00:00:00";
                    break;

            }
        }
        /// <summary>
        /// 更改视频播放时间显示
        /// </summary>
        private void PlayProgress_ValueChanged(object sender, EventArgs e)
        {
            // Shows the position and span as text, both taken from VideoTrack_TBar.
            PlayerTimeLab.Text = VideoPlay.FormatTime(this.VideoTrack_TBar.Value) + "/" + VideoPlay.FormatTime(this.VideoTrack_TBar.MaxValue);
        }
        #endregion
        #region 裁剪设置
        /// <summary>
        /// Sets the left crop: CropX is the spinner value and CropW is what the two margins leave.
        /// For example, with width 1920, left 100 and right 200, CropX is 100 and CropW is 1620.
        /// </summary>
        private void LeftNum_ValueChanged(object sender, EventArgs e)
        {
            if (_notNumValueChanged)
                return;

            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            // Recomputes the maximum so the remaining width never falls below the minimum crop
            // width.
            LeftNum.Maximum = data.Info.m_Width - RightNum.Value - cropMinWidth(data.Info.m_Width);
            data.CropX = Convert.ToInt32(LeftNum.Value);
            data.CropW = data.Info.m_Width - Convert.ToInt32(RightNum.Value + LeftNum.Value);
            SaveConfigTemp(data);
            VideoPlay.VideoPlayer.SetCrop(data.CropX, data.CropY, data.CropW, data.CropH);
        }
        /// <summary>
        /// Sets the right margin; only CropW changes, because CropX is fixed by the left spinner.
        /// </summary>
        private void RightNum_ValueChanged(object sender, EventArgs e)
        {
            if (_notNumValueChanged)
                return;

            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            RightNum.Maximum = data.Info.m_Width - LeftNum.Value - cropMinWidth(data.Info.m_Width);
            data.CropW = data.Info.m_Width - Convert.ToInt32(RightNum.Value + LeftNum.Value);
            SaveConfigTemp(data);
            VideoPlay.VideoPlayer.SetCrop(data.CropX, data.CropY, data.CropW, data.CropH);
        }
        /// <summary>
        /// Same rule vertically: CropY is the top value and CropH is the height minus the top and
        /// bottom margins.
        /// </summary>
        private void TopNum_ValueChanged(object sender, EventArgs e)
        {
            if (_notNumValueChanged)
                return;

            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            TopNum.Maximum = data.Info.m_Height - BottomNum.Value - cropMinHeight(data.Info.m_Height);
            data.CropY = Convert.ToInt32(TopNum.Value);
            data.CropH = data.Info.m_Height - Convert.ToInt32(TopNum.Value + BottomNum.Value);
            SaveConfigTemp(data);
            VideoPlay.VideoPlayer.SetCrop(data.CropX, data.CropY, data.CropW, data.CropH);
        }
        /// <summary>
        /// Sets the bottom margin; only CropH changes.
        /// </summary>
        private void BottomNum_ValueChanged(object sender, EventArgs e)
        {
            if (_notNumValueChanged)
                return;

            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            BottomNum.Maximum = data.Info.m_Height - TopNum.Value - cropMinHeight(data.Info.m_Height);
            data.CropH = data.Info.m_Height - Convert.ToInt32(TopNum.Value + BottomNum.Value);
            SaveConfigTemp(data);
            VideoPlay.VideoPlayer.SetCrop(data.CropX, data.CropY, data.CropW, data.CropH);
        }

        /// <summary>
        /// Takes the crop the player now holds for item index lParam into the selected working
        /// entry, keeping the entry's timing and fade values, then updates the spinners without
        /// triggering their handlers.
        /// </summary>
        private void SetCropInfoByDll(int wParam, int lParam)
        { //不需要修改时间
            int index = lParam;
            MediaItem mItem = VideoPlay.VideoPlayer.getItem(index);

            mItem.FadeIn_length = _itemOptions[ImgPreList.SelectedIndex].FadeIn_length;
            mItem.FadeOut_length = _itemOptions[ImgPreList.SelectedIndex].FadeOut_length;
            mItem.MediaStartPos = _itemOptions[ImgPreList.SelectedIndex].MediaStartPos;
            mItem.MediaEndPos = _itemOptions[ImgPreList.SelectedIndex].MediaEndPos;
            _itemOptions[ImgPreList.SelectedIndex] = mItem;

            // Sends the merged item back to the player with the same index so the player and the
            // form agree.
            VideoPlay.VideoPlayer.SetPlayStyle(mItem, false, index);
            this.Invalidate();

            _notNumValueChanged = true;
            LeftNum.Maximum = mItem.CropX + mItem.CropW - cropMinWidth(mItem.Info.m_Width);
            RightNum.Maximum = mItem.Info.m_Width - mItem.CropX - cropMinWidth(mItem.Info.m_Width);
            BottomNum.Maximum = mItem.Info.m_Height - mItem.CropY - cropMinHeight(mItem.Info.m_Height);
            TopNum.Maximum = mItem.CropY + mItem.CropH - cropMinHeight(mItem.Info.m_Height);

            LeftNum.Value = mItem.CropX;
            TopNum.Value = mItem.CropY;
            RightNum.Value = mItem.Info.m_Width - mItem.CropX - mItem.CropW;
            BottomNum.Value = mItem.Info.m_Height - mItem.CropY - mItem.CropH;
            _notNumValueChanged = false;
        }
        /// <summary>
        /// Converts the pixel minimum to video pixels by the video-to-panel ratio. With width 1920
        /// and the designer panel width 270: 1920 * 20 / 270 = 142, after integer division.
        /// </summary>
        private int cropMinWidth(int VideoWidth)
        {
            return VideoWidth * _minWidthHeight / OriginalPanel.Width ;
        }
        /// <summary>
        /// Same conversion for height. For example, 1080 * 20 / 70 = 308 with the designer panel
        /// height.
        /// </summary>
        private int cropMinHeight(int VideoHeight)
        {
            return VideoHeight * _minWidthHeight / OriginalPanel.Height ;
        }
        #endregion
        #region 视频配置设置
        /// <summary>
        /// Stores the chosen view type and marks the watermark area as changed, so the player
        /// recalculates the watermark placement for the new view.
        /// </summary>
        private void ComboBoxConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            if (ViewTypesBox.SelectedValue == null)
                return;
            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            data.ViewType = (ViewTypes)ViewTypesBox.SelectedValue;
            WatermarkInfo info = data.WaterMarkInfo;
            info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_AREA;
            data.WaterMarkInfo = info;
            isWater = true;
            SaveConfigTemp(data);
            isWater = false;
        }
        /// <summary>
        /// Stores the chosen 2D effect id for the selected item.
        /// </summary>
        private void EffectBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            if (EffectBox.SelectedValue == null)
                return;
            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            data.EffectID = (Effects)EffectBox.SelectedValue;
            SaveConfigTemp(data);
        }
        /// <summary>
        /// When a 3D effect is chosen, sets up its depth and the effect id in the arguments; when
        /// 3D is turned off, clears the depth and disables the depth track.
        /// </summary>
        private void EffectBox_3d_SelectedValueChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            if (EffectBox.SelectedValue == null)
                return;
            MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
            data.EffectID_3d = (Effects_3D)EffectBox_3d.SelectedValue;
            if (data.EffectID_3d != Effects_3D.Turn_off_3D_Effect)
            {
                // With no depth stored yet, the depth comes from the track (for example 250 gives
                // 5); otherwise the track follows the stored depth. A new EffectsArgs resets every
                // other argument.
                if (data.PEffectArgs_3D.arg1 == StructDLL.NoneValue)
                    data.PEffectArgs_3D = new EffectsArgs { arg1 = (int)(EffectDepth_Track.Value / 10) + (-20) };
                else
                    EffectDepth_Track.Value = ((data.PEffectArgs_3D.arg1) - (-20)) * 10;
                var tmp = data.PEffectArgs_3D;
                // Stores the effect id in arg6 next to the depth.
                tmp.arg6 = (int)data.EffectID_3d;
                data.PEffectArgs_3D = tmp;
                EffectDepth_Track.Enabled = true;
            }
            else
            {
                var tmp = data.PEffectArgs_3D;
                tmp.arg1 = StructDLL.NoneValue;
                data.PEffectArgs_3D = tmp;
                EffectDepth_Track.Enabled = false;
            }
            SaveConfigTemp(data);
        }

        /// <summary>
        /// Shared by the three color tracks: the Tag names the property, and the value is shifted
        /// back to -200..200 (a track value of 250 saves 50).
        /// </summary>
        private void EffectValue_Track_ValueChanged(object sender, EventArgs e)
        {
            SaveConfigTemp((sender as Control).Tag.ToString(), (int)((sender as PlayProgressBar).Value + -200));
        }
        /// <summary>
        /// Saves depth as track / 10 - 20 (250 gives 5), but only while a 3D effect is on, so
        /// moving the track while 3D is off changes nothing.
        /// </summary>
        private void EffectDepth_Track_ValueChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex > -1 && ImgPreList.SelectedIndex < _itemOptions.Count)
            {
                if (_itemOptions[ImgPreList.SelectedIndex].PEffectArgs_3D.arg1 != StructDLL.NoneValue)
                {
                    MediaItem data = _itemOptions[ImgPreList.SelectedIndex];
                    var tmp = data.PEffectArgs_3D;
                    tmp.arg1 = (int)(EffectDepth_Track.Value / 10) - 20;
                    data.PEffectArgs_3D = tmp;
                    SaveConfigTemp(data);
                }
            }
        }
        /// <summary>
        /// Shows the volume value label and runs its hide timer together. It acts only when the
        /// value actually changes.
        /// </summary>
        private bool TimerRun
        {
            set
            {
                if (value != _timerRun)
                {
                    VolumeValueLab.Visible = _timerRun = value;
                    if (_timerRun)
                        _timerVolumeValue.Start();
                    else
                        _timerVolumeValue.Stop();
                }
            }
        }
        private int ShowVolumeValueTime
        {
            get { return _showVolumeValueTime; }
            set
            {
                // Negative values clamp to 0, and reaching 0 turns the timer and the label off.
                _showVolumeValueTime = value <= 0 ? 0 : value;
                //增加： 计时器为真逻辑
                TimerRun = (_showVolumeValueTime > 0);
            }
        }
        private void timerVolumeValue_Tick(object sender, EventArgs e)
        {
            ShowVolumeValueTime -= _timerVolumeValue.Interval;
        }
        /// <summary>
        /// Saves volume as track value / 100 and, while the audio tab is visible, shows the value
        /// above the thumb for 1200 ms.
        /// </summary>
        private void Volume_Track_ValueChanged(object sender, EventArgs e)
        {
            PlayProgressBar pb = sender as PlayProgressBar;
            if (pb != null)
            {
                SaveConfigTemp(pb.Tag.ToString(), pb.Value / 100f);
                if (TabAudioEffectPanel.Visible)
                {
                    string txt = pb.Value + @"%";
                    if (pb.Value > 100)
                    {
                        // Values above 100 are shown with their excess halved, so 200 shows as
                        // 150% and 300 as 200%.
                        txt = ((pb.Value - 100) / 2 + 100) + @"%";
                    }
                    VolumeValueLab.Text = txt;
                    // Centers the label on the thumb. For example, bar left 63, thumb left 40,
                    // label width 72 and thumb width 15 give 63 + 40 - 28 = 75.
                    VolumeValueLab.Left = pb.Left + pb.ValueBtnRectangle.Left - ((VolumeValueLab.Width - pb.ValueBtnRectangle.Width) >> 1);
                    ShowVolumeValueTime = 1200;
                }
            }
        }
        /// <summary>
        /// A step of 10 is 0.1 in stored volume.
        /// </summary>
        private void btn_addVol_Click(object sender, EventArgs e)
        {
            Volume_Track.Value += 10;
        }
        private void btn_subVol_Click(object sender, EventArgs e)
        {
            Volume_Track.Value -= 10;
        }
        private void SetFadeInUpBtn_Click(object sender, EventArgs e)
        {
            VolumeFadeIn_Track.Value += 100;
        }
        private void SetFadeInDownBtn_Click(object sender, EventArgs e)
        {
            VolumeFadeIn_Track.Value -= 100;
        }
        private void SetFadeOutUpBtn_Click(object sender, EventArgs e)
        {
            VolumeFadeOut_Track.Value += 100;
        }
        private void SetFadeOutDownBtn_Click(object sender, EventArgs e)
        {
            VolumeFadeOut_Track.Value -= 100;
        }
        /// <summary>
        /// Limits fade-in so fade-in plus fade-out fits the play span in whole units. For example,
        /// a span of 8,500,000 gives a total of 8; with fade-out 3, a fade-in of 7 is cut to 5 and
        /// the track is set to 500.
        /// </summary>
        private void VolumeFadeIn_Track_ValueChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            int fadeout = (int)(VolumeFadeOut_Track.Value / 100);
            int fadein = (int)(VolumeFadeIn_Track.Value / 100);
            // Integer division truncates, so a span below 1,000,000 gives 0 and forces the fade to
            // 0.
            int total = (int)(this.VideoTrack_TBar.MaxValue / (10000 * 100));
            int max = Math.Max(0, total - fadeout);
            if (fadein > max)
            {
                fadein = max;
                VolumeFadeIn_Track.Value = fadein * 100;
            }
            SaveConfigTemp(VolumeFadeIn_Track.Tag.ToString(), fadein);
            ShowFadeInLab.Text = fadein + "s";
        }

        /// <summary>
        /// Mirror of the fade-in rule: fade-out is limited to the total minus the fade-in.
        /// </summary>
        private void VolumeFadeOut_Track_ValueChanged_1(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            int fadeout = (int)(VolumeFadeOut_Track.Value / 100);
            int fadein = (int)(VolumeFadeIn_Track.Value / 100);
            int total = (int)(this.VideoTrack_TBar.MaxValue / (10000 * 100));
            int max = Math.Max(0, total - fadein);
            if (fadeout > max)
            {
                fadeout = max;
                VolumeFadeOut_Track.Value = fadeout * 100;
            }
            SaveConfigTemp(VolumeFadeOut_Track.Tag.ToString(), fadeout);
            ShowFadeOutLab.Text = fadeout + "s";
        }


        #endregion
        #region 视频转场设置
        /// <summary>
        /// 转场属性重设
        /// </summary>
        private void btn_TranReset_Click(object sender, EventArgs e)
        {
            // Resets the video fade transitions to zero, saves them, and reloads the controls from
            // the working item.
            TranFadeIn_Track.Value = 0;
            TranFadeOut_Track.Value = 0;
            TranShowFadeInLab.Text = "0s";
            TranShowFadeOutLab.Text = "0s";
            var tmpMedia = _itemOptions[ImgPreList.SelectedIndex];
            tmpMedia.Video_FadeIn_len = 0L;
            tmpMedia.Video_FadeOut_len = 0L;
            SaveTransitionTemp(tmpMedia);
            SetEditData();
        }
        private void TranSetFadeInUpBtn_Click(object sender, EventArgs e)
        {
            TranFadeIn_Track.Value += 100;
        }
        private void TranSetFadeInDownBtn_Click(object sender, EventArgs e)
        {
            TranFadeIn_Track.Value -= 100;
        }
        private void TranSetFadeOutUpBtn_Click(object sender, EventArgs e)
        {
            TranFadeOut_Track.Value += 100;
        }
        private void TranSetFadeOutDownBtn_Click(object sender, EventArgs e)
        {
            TranFadeOut_Track.Value -= 100;
        }
        /// <summary>
        /// Same limit as the audio fade handlers, applied to the video fade-in, and saved through
        /// the transition path instead of the play-style path.
        /// </summary>
        private void TranFadeIn_Track_ValueChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            int fadeout = (int)(TranFadeOut_Track.Value / 100);
            int fadein = (int)(TranFadeIn_Track.Value / 100);
            int total = (int)(this.VideoTrack_TBar.MaxValue / (10000 * 100));
            int max = total - fadeout;
            if (max <= 0)
            {
                max = 0;
            }
            if (fadein > max)
            {
                fadein = max;
                TranFadeIn_Track.Value = fadein * 100;
            }
            SaveTransitionTemp(TranFadeIn_Track.Tag.ToString(), fadein);

            TranShowFadeInLab.Text = fadein + "s";
        }
        /// <summary>
        /// Video fade-out limited to the total minus the video fade-in.
        /// </summary>
        private void TranFadeOut_Track_ValueChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            int fadeout = (int)(TranFadeOut_Track.Value / 100);
            int fadein = (int)(TranFadeIn_Track.Value / 100);
            int total = (int)(this.VideoTrack_TBar.MaxValue / (10000 * 100));
            int max = total - fadein;
            if (max <= 0)
            {
                max = 0;
            }
            if (fadeout > max)
            {
                fadeout = max;
                TranFadeOut_Track.Value = fadeout * 100;
            }
            SaveTransitionTemp(TranFadeOut_Track.Tag.ToString(), fadeout);
            TranShowFadeOutLab.Text = fadeout + "s";
        }

        /// <summary>
        /// Sets one property, named by attributeName, on the selected working item by reflection,
        /// then stores it through the MediaItem overload. The name must be a public property of
        /// MediaItem.
        /// </summary>
        private void SaveTransitionTemp(string attributeName, object attributeValue)
        { //修改单个MediaItem item属性
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            object item = _itemOptions[ImgPreList.SelectedIndex];
            Type propType = item.GetType();
            PropertyInfo prop = propType.GetProperty(attributeName);
            prop.SetValue(item, attributeValue, null);
            SaveTransitionTemp((MediaItem)item);
        }
        /// <summary>
        /// Replaces the selected working entry and, unless the spinners are being written, sends
        /// the transition settings to the player while it is playing or paused.
        /// </summary>
        private void SaveTransitionTemp(MediaItem mediaItemTemp)
        { //修改MediaItem
            _itemOptions[ImgPreList.SelectedIndex] = mediaItemTemp;
            if (!_notNumValueChanged)
            {
                if ((VideoPlay.VideoPlayer.PlayState == PlayerState.IsPlaying)
                    || (VideoPlay.VideoPlayer.PlayState == PlayerState.IsPausing))
                {
                    VideoPlay.VideoPlayer.SetVideoTransitionStyle(_itemOptions[ImgPreList.SelectedIndex], isWater, -1);
                }
            }
            this.Invalidate();
        }
        #endregion
        /// <summary>
        /// 视频镜像
        /// </summary>
        private void HorizontalVideoBtn_Click(object sender, EventArgs e)
        {
            // XOR with 1 switches the flip flag between 0 and 1.
            SaveConfigTemp("RotateFlip_X", _itemOptions[ImgPreList.SelectedIndex].RotateFlip_X ^ 1);
        }
        private void VerticalVideoBtn_Click(object sender, EventArgs e)
        {
            SaveConfigTemp("RotateFlip_Y", _itemOptions[ImgPreList.SelectedIndex].RotateFlip_Y ^ 1);
        }
        private void ClockwiseVideoBtn_Click(object sender, EventArgs e)//顺时针
        {
            // Adds 270 to the integer angle modulo 360, so 0 becomes 270 and 90 becomes 0; the
            // anticlockwise button adds 90 instead.
            SaveConfigTemp("RotateAngle", (RotateAngles)(((int)_itemOptions[ImgPreList.SelectedIndex].RotateAngle + 270) % 360));
        }
        private void AntiClockwiseVideoBtn_Click(object sender, EventArgs e)//逆时针
        {
            SaveConfigTemp("RotateAngle", (RotateAngles)(((int)_itemOptions[ImgPreList.SelectedIndex].RotateAngle + 90) % 360));
        }


        /// <summary>
        /// Same reflective single-property write as in SaveTransitionTemp, but it stores through
        /// the play-style overload below.
        /// </summary>
        private void SaveConfigTemp(string attributeName, object attributeValue)
        { //修改单个MediaItem item属性
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            object item = _itemOptions[ImgPreList.SelectedIndex];
            Type propType = item.GetType();
            PropertyInfo prop = propType.GetProperty(attributeName);
            prop.SetValue(item, attributeValue, null);
            SaveConfigTemp((MediaItem)item);
        }
        /// <summary>
        /// Central store for most edits: replaces the selected working entry and, unless the
        /// spinners are being written, pushes it to a playing or paused player together with the
        /// current isWater value.
        /// </summary>
        private void SaveConfigTemp(MediaItem mediaItemTemp)
        { //修改MediaItem
            _itemOptions[ImgPreList.SelectedIndex] = mediaItemTemp;
            if (!_notNumValueChanged)
            {
                if ((VideoPlay.VideoPlayer.PlayState == PlayerState.IsPlaying) ||
                    (VideoPlay.VideoPlayer.PlayState == PlayerState.IsPausing))
                {
                    VideoPlay.VideoPlayer.SetPlayStyle(_itemOptions[ImgPreList.SelectedIndex], isWater, -1);//加载指定图片水印 
                }
            }
            this.Invalidate();
        }
        /// <summary>
        ///     /特效重置
        /// </summary>
        private void EffectResetBtn_Click(object sender, EventArgs e)
        {
            // Clears rotation, flip, color values and the 2D effect, then reloads the controls so
            // they show the defaults.
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            temp.RotateFlip_X = 0;
            temp.RotateFlip_Y = 0;
            temp.RotateAngle = RotateAngles.ROTATE_ANGLE_0;
            temp.Brightness = 0;
            temp.Satruation = 0;
            temp.Contrast = 0;
            temp.EffectID = Effects.No_Effect;
            SaveConfigTemp(temp);
            SetEditData();
        }
        /// <summary>
        /// /裁剪重置
        /// </summary>
        private void CropResetBtn_Click(object sender, EventArgs e)
        {
            // Restores the full frame using the source item's dimensions and the original view
            // type. SetEditData writes the spinners under the guard, so the crop is sent to the
            // player explicitly afterwards.
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            temp.CropX = 0;
            temp.CropY = 0;
            var mTmp = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo;
            temp.CropW = mTmp.Info.m_Width;
            temp.CropH = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.Info.m_Height;
            temp.ViewType = ViewTypes.Original;
            SaveConfigTemp(temp);
            SetEditData();
            VideoPlay.VideoPlayer.SetCrop(temp.CropX, temp.CropY, temp.CropW, temp.CropH);
        }
        /// <summary>
        ///     //3D特效重置
        /// </summary>
        private void btn_effectReset3D_Click(object sender, EventArgs e)
        {
            // Turns 3D off with the depth cleared to NoneValue, which also makes SetEditData
            // disable the depth track.
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            temp.EffectID_3d = Effects_3D.Turn_off_3D_Effect;
            temp.PEffectArgs_3D = new EffectsArgs { arg1 = StructDLL.NoneValue };
            SaveConfigTemp(temp);
            SetEditData();
        }
        //音频重置
        private void btn_audioReset_Click(object sender, EventArgs e)
        {
            // Resets volume to 1.0 (track 100) and both audio fades to 0.
            if (ImgPreList.SelectedIndex < 0 ||
                ImgPreList.SelectedIndex >= _itemOptions.Count)
                return;
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            temp.Volume = 1;
            temp.FadeIn_length = 0;
            temp.FadeOut_length = 0;
            SaveConfigTemp(temp);
            SetEditData();
        }
        #region 装饰主窗口边框

        /// <summary>
        /// Before the window handle exists, only records the bounds. Afterwards it also positions
        /// the native window, adding 0x2 to the flags when the position is unchanged and 0x1 when
        /// the size is unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);

            if (!this.IsHandleCreated)
            {
                this.UpdateBounds(x, y, width, height);
                return;
            }

            int swpFlag = 0x14;
            if (this.Location.X == x && this.Location.Y == y)
                swpFlag |= 0x2;
            if (this.Width == width && this.Height == height)
                swpFlag |= 0x1;

            FuncDLL.SetWindowPos(new HandleRef(this, this.Handle), new HandleRef(), x, y, width, height, swpFlag);
        }
        #endregion

        private void Tab3DEffectBtn_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by the three watermark radio buttons and told apart by control Name. It records
        /// the mode, enables the matching controls, and sets the type to none until the image path
        /// or text is actually present.
        /// </summary>
        private void rbNone_Click(object sender, EventArgs e)
        {
            MediaItem item = _itemOptions[ImgPreList.SelectedIndex];
            WatermarkInfo info = item.WaterMarkInfo;
            NewRadioButton rb = sender as NewRadioButton;
            if (rb != null)
            {
                Water_Type type = Water_Type.WATERMARK_TYPE_NONE;
                if (rb.Name == "rbNone")
                {
                    this._itemWaterSelect[ImgPreList.SelectedIndex] = 0;//无水印
                    ImageWaterBtn.Enabled = WaterText.Enabled = WaterFontBtn.Enabled = false;
                    Transparency_Track.Enabled = false;
                    type = Water_Type.WATERMARK_TYPE_NONE;
                }
                else if (rb.Name == "rbImageType")
                {
                    this._itemWaterSelect[ImgPreList.SelectedIndex] = 1;
                    // Image mode with no path chosen yet sends no watermark; ImageWaterBtn sets
                    // the type to image once a file is picked.
                    if (info.imagePath == null)
                    {
                        type = Water_Type.WATERMARK_TYPE_NONE;
                    }
                    else
                    {
                        type = Water_Type.WATERMARK_TYPE_IMAGE;
                    }
                    ImageWaterBtn.Enabled = Transparency_Track.Enabled = true;
                    WaterText.Enabled = WaterFontBtn.Enabled = false;
                }
                else if (rb.Name == "rbTextType")
                {
                    this._itemWaterSelect[ImgPreList.SelectedIndex] = 2;
                    // Text mode with an empty box sends no watermark until text is typed.
                    if (WaterText.Text == string.Empty)
                    {
                        type = Water_Type.WATERMARK_TYPE_NONE;
                    }
                    else
                    {
                        type = Water_Type.WATERMARK_TYPE_TEXT;
                    }
                    ImageWaterBtn.Enabled = false;
                    WaterText.Enabled = WaterFontBtn.Enabled = Transparency_Track.Enabled = true;
                }
                info.watermartType = type;
                // Marks the watermark image as changed and saves with isWater set, so the player
                // reloads it.
                info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_IMAGE;
                item.WaterMarkInfo = info;
                isWater = true;
                SaveConfigTemp(item);
                isWater = false;
            }

        }

        /// <summary>
        /// Saves the track value 0..255 as watermark transparency and shows it as a percentage; 128
        /// shows as 128 * 100 / 255 = 50%.
        /// </summary>
        private void Transparency_Track_ValueChanged(object sender, EventArgs e)
        {
            PlayProgressBar pb = sender as PlayProgressBar;
            if (pb != null)
            {
                if (ImgPreList.SelectedIndex < 0 || ImgPreList.SelectedIndex >= _itemOptions.Count)
                    return;
                MediaItem item = _itemOptions[ImgPreList.SelectedIndex];
                WatermarkInfo info = item.WaterMarkInfo;
                info.transparency = (int)Transparency_Track.Value;//不透明度
                info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_ALL;
                item.WaterMarkInfo = info;
                isWater = true;
                SaveConfigTemp(item);
                isWater = false;
                string temp = ((pb.Value) * 100 / 255).ToString();
                this.TransparencyNumLab.Text = temp + "%";
            }
        }
        /// <summary>
        /// Unpacks the rectangle from two 32-bit parameters: the high 16 bits of wParam are left
        /// and the low 16 bits are top, and lParam holds width and height the same way. For
        /// example, wParam 0x00640032 gives left 100 and top 50.
        /// </summary>
        private void SetWatermarkInfoByDll(int wParam, int lParam)
        {
            MediaItem mItem = _itemOptions[ImgPreList.SelectedIndex];

            // The right shift keeps the sign, so the left and width values can range from -32768
            // to 32767, while the masked halves range from 0 to 65535.
            int wLeft = wParam >> 16;
            int wTop = wParam & 0xFFFF;
            int wWidth = lParam >> 16;
            int wHeight = lParam & 0xFFFF;
            WatermarkInfo info = mItem.WaterMarkInfo;
            info.water_X = wLeft;
            info.water_Y = wTop;
            info.water_W = wWidth;
            info.water_H = wHeight;

            mItem.WaterMarkInfo = info;
            SaveConfigTemp(mItem);
        }

        /// <summary>
        /// On OK, sets the selected item's watermark to the picked image file and saves with
        /// isWater set.
        /// </summary>
        private void ImageWaterBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();//打开文件窗口
            dialog.Filter = "Image Files|*.bmp;*.ico;*.jpeg;*.jpg;*.png;*.tif;*.tiff";
            if (DialogResult.OK == dialog.ShowDialog())
            {
                string waterImagePath = dialog.FileName;
                MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
                WatermarkInfo info = temp.WaterMarkInfo;
                info.watermartType = Water_Type.WATERMARK_TYPE_IMAGE;
                info.imagePath = waterImagePath;
                info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_IMAGE;
                temp.WaterMarkInfo = info;
                isWater = true;
                SaveConfigTemp(temp);
                isWater = false;
            }
        }

        /// <summary>
        /// Opens a font dialog preset from the stored font and color. On OK it stores the name, the
        /// size truncated to an integer, the style and the ARGB color, and switches the watermark
        /// to text.
        /// </summary>
        private void WaterFontBtn_Click(object sender, EventArgs e)
        {
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            WatermarkInfo info = temp.WaterMarkInfo;
            TextInfo tmputf8 = info.fontInfo;
            FontDialog dialog = new FontDialog();
            dialog.ShowColor = true;
            Font font = new Font(tmputf8.fontName, tmputf8.fontSize, (System.Drawing.FontStyle)(tmputf8.fontStyle));
            dialog.Font = font;
            dialog.Color = Color.FromArgb((int)(tmputf8.fontColor));
            if (DialogResult.OK == dialog.ShowDialog())
            {
                tmputf8.fontName = dialog.Font.Name;
                tmputf8.fontSize = (int)(dialog.Font.Size);
                tmputf8.fontStyle = (StructDLL.FontStyle)dialog.Font.Style;
                tmputf8.fontColor = (uint)(dialog.Color.ToArgb());
                info.watermartType = Water_Type.WATERMARK_TYPE_TEXT;
                info.fontInfo = tmputf8;
                info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_IMAGE;
                temp.WaterMarkInfo = info;
                isWater = true;
                SaveConfigTemp(temp);
                isWater = false;
            }
            // The preset font and the dialog are disposed whether or not the user confirmed.
            font.Dispose();
            dialog.Dispose();
        }

        /// <summary>
        /// Every edit switches the watermark to text. Text that is empty after trimming is stored
        /// as null, which ApplytoallBtn treats as missing text.
        /// </summary>
        private void WaterText_TextChanged(object sender, EventArgs e)
        {
            MediaItem temp = _itemOptions[ImgPreList.SelectedIndex];
            WatermarkInfo info = temp.WaterMarkInfo;
            info.watermartType = Water_Type.WATERMARK_TYPE_TEXT;
            info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_IMAGE;
            var str = WaterText.Text.Trim();
            info.waterText = string.IsNullOrEmpty(str) ? null : str;
            temp.WaterMarkInfo = info;
            isWater = true;
            SaveConfigTemp(temp);
            isWater = false;
        }

        /// <summary>
        /// Copies the selected item's watermark and mode to every other item, scaling the rectangle
        /// from this item's crop to each target's crop. Nothing is copied when the current mode
        /// lacks its image or text.
        /// </summary>
        private void ApplytoallBtn_Click(object sender, EventArgs e)
        {
            var tmpO = _itemOptions[ImgPreList.SelectedIndex];
            var tmpI = tmpO.WaterMarkInfo;
            if (_itemWaterSelect[ImgPreList.SelectedIndex] == 1)
                if (String.IsNullOrEmpty(tmpI.imagePath))
                    return;
            if (_itemWaterSelect[ImgPreList.SelectedIndex] == 2)
                if (String.IsNullOrEmpty(tmpI.waterText))
                    return;
            for (int i = 0; i < _itemOptions.Count; i++)
            {
                if (i == ImgPreList.SelectedIndex)
                    continue;
                _itemWaterSelect[i] = _itemWaterSelect[ImgPreList.SelectedIndex];
                var m = _itemOptions[i];
                var info = tmpI;
                {
                    // Scales size and offset by the crop ratio. For example, from CropW 1920 at
                    // CropX 0 to CropW 1280 at CropX 40, water_W 192 becomes 128 and water_X 960
                    // becomes 1280 * 960 / 1920 + 40 = 680.
                    info.water_W = m.CropW * (tmpI.water_W) / (tmpO.CropW);
                    info.water_H = m.CropH * (tmpI.water_H) / (tmpO.CropH);
                    info.water_X = m.CropW * (tmpI.water_X - tmpO.CropX) / (tmpO.CropW) + (m.CropX);
                    info.water_Y = m.CropH * (tmpI.water_Y - tmpO.CropY) / (tmpO.CropH) + (m.CropY);
                    info.m_changed_flag = WATERMARK_FLAG.WATERMARK_FLAG_CHANGE_ALL;
                    m.WaterMarkInfo = info;
                    // Stored only in the working list without a player update, so the other items
                    // take the change when they are played or when OK commits.
                    _itemOptions[i] = m;
                }
            }

        }

        /// <summary>
        /// When a spinner is left with its text cleared, puts the current value back as text so the
        /// box is not left blank.
        /// </summary>
        private void NumericUpDownEmpty(object sender, EventArgs e)
        {
            NumericUpDown num = (NumericUpDown)sender;
            if (num.Text.Trim().Length == 0)
            {
                num.Text = num.Value.ToString();
            }
        }

        private void VideoTrack_TBar_DragValueChanged(object sender, PlayProgressBar.ProgressDragValueChangedEventArgs e)
        {
        }
    }
}
