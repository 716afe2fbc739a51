/*
 * Shows a borderless dialog for trimming play-list media into segments. The caller uses
 * ShowDialog(items, ref index). It builds a TrimInfo for each top-level item, with its list of
 * VideoTimespan segments, and then shows the form modally. The Load handler fills a thumbnail
 * strip, and choosing a thumbnail starts playback and loads that item's segments into the list
 * view. Buttons, drag handles and up/down spinners all edit the selected segment through
 * SetTimespan, which also refreshes the handles and labels. On OK the edited TrimInfo list is
 * returned; on cancel the result is null.
 */
using DRM.MessagePro;
using ProjectInfoManger;
using ShowMessage;
using static StructDLL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VideoConVerterApp.CustContrls;
using static VideoPlay;
using XuControlsLib;

namespace VideoConVerterApp
{
    public class TrimForm : Form
    {
        #region private properties

        /// <summary>
        /// Custom window message handled in DefWndProc; when it arrives the player state is set to
        /// Finished.
        /// </summary>
        private const int MSG_RENDER_END = 0x7EA;
        private IContainer components;
        private DRM.Controls.DRMLabel TitleLab;
        private XuImageButton ExitBtn;
        private PictureBox MainImage;
        private XuImageButton MinBtn;
        private XuImageButton PlayBtn;
        private XuImageButton PlayClipBtn;
        private XuImageButton StopBtn;
        private XuImageButton SetStartTimeByPlayBtn;
        private XuImageButton SetEndTimeByPlayBtn;
        private XuImageButton AddClipBtn;
        private XuImageButton DelClipBtn;
        private XuImageButton OkBtn;
        private Panel PlayPanel;
        private XuImageButton MoveStartTimeBtn;
        private XuImageButton MoveEndTimeBtn;
        private PlayProgressBar play_Bar;
        private NewCheckButton mergeFilesCheck;
        private ImagePreviewList ImgPreList;
        /// <summary>
        /// Windows WM_SIZE; DefWndProc uses it to replay the fade-in when the window is restored.
        /// </summary>
        private const int WM_SIZE = 5;
        /// <summary>
        /// Top-level play-list items, in the same order as _trimInfo and as the images in
        /// ImgPreList, so ImgPreList.SelectedIndex indexes all three.
        /// </summary>
        private List<PlayListItem> _items;
        /// <summary>
        /// Segment data for each entry of _items; this list is what ShowDialog returns on OK.
        /// </summary>
        private List<TrimInfo> _trimInfo;
        public TrimListView TrimItemsListView;
        private DRM.Controls.DRMLabel TrimNumLab;
        private System.Windows.Forms.Timer StartTimer;
        private DRM.Controls.DRMLabel SetStartTimeLab;
        private DRM.Controls.DRMLabel SetEndTimeLab;
        private PictureBox ShowStartTimePic;
        private PictureBox ShowEndTimePic;
        private XuImageButton SetStartTimeUpBtn;
        private XuImageButton SetStartTimeDownBtn;
        private XuImageButton SetEndTimeUpBtn;
        private XuImageButton SetEndTimeDownBtn;
        private XuImageButton SetStartTimeOkBtn;
        private XuImageButton SetEndTimeOkBtn;
        private DRM.Controls.DRMLabel ShowStartTimeLab;
        private DRM.Controls.DRMLabel ShowEndTimeLab;
        private DRM.Controls.DRMLabel TitleNameLab;
        private DRM.Controls.DRMLabel TitleStartTimeLab;
        private DRM.Controls.DRMLabel TitleEndTimeLab;
        private DRM.Controls.DRMLabel TitleTimeLangthLab;
        /// <summary>
        /// True between MouseDown and MouseUp on either drag handle; MouseMove only changes times
        /// while it is set.
        /// </summary>
        private bool _isMouseDownSetTimeBtn;
        /// <summary>
        /// X position inside the handle where the press happened, used as the origin of the drag
        /// offset.
        /// </summary>
        private int _mouseLocationXSetTimeBtn;
        /// <summary>
        /// Pending start and end values shown by the spinner labels; they are only applied when the
        /// matching OK button is pressed.
        /// </summary>
        private long _startTimeForSetTemp;
        private long _endTimeForSetTemp;
        /// <summary>
        /// Most recent time computed during a drag; MouseUp seeks the player to it.
        /// </summary>
        private long _lastTimeForDrag;
        #endregion
        
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components owned by the designer container (the timer and the check button) are
            // disposed here; the controls are disposed by the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TitleLab = new DRM.Controls.DRMLabel();
            this.MainImage = new System.Windows.Forms.PictureBox();
            this.PlayPanel = new System.Windows.Forms.Panel();
            this.TrimNumLab = new DRM.Controls.DRMLabel();
            this.TrimItemsListView = new TrimListView();
            this.ImgPreList = new VideoConVerterApp.CustContrls.ImagePreviewList();
            this.mergeFilesCheck = new NewCheckButton(this.components);
            this.play_Bar = new PlayProgressBar();
            this.MoveEndTimeBtn = new XuImageButton();
            this.MoveStartTimeBtn = new XuImageButton();
            this.OkBtn = new XuImageButton();
            this.DelClipBtn = new XuImageButton();
            this.AddClipBtn = new XuImageButton();
            this.SetEndTimeByPlayBtn = new XuImageButton();
            this.SetStartTimeByPlayBtn = new XuImageButton();
            this.StopBtn = new XuImageButton();
            this.PlayClipBtn = new XuImageButton();
            this.PlayBtn = new XuImageButton();
            this.MinBtn = new XuImageButton();
            this.ExitBtn = new XuImageButton();
            this.StartTimer = new System.Windows.Forms.Timer(this.components);
            this.SetStartTimeLab = new DRM.Controls.DRMLabel();
            this.SetEndTimeLab = new DRM.Controls.DRMLabel();
            this.ShowStartTimePic = new System.Windows.Forms.PictureBox();
            this.ShowEndTimePic = new System.Windows.Forms.PictureBox();
            this.SetStartTimeUpBtn = new XuImageButton();
            this.SetStartTimeDownBtn = new XuImageButton();
            this.SetEndTimeUpBtn = new XuImageButton();
            this.SetEndTimeDownBtn = new XuImageButton();
            this.SetStartTimeOkBtn = new XuImageButton();
            this.SetEndTimeOkBtn = new XuImageButton();
            this.ShowStartTimeLab = new DRM.Controls.DRMLabel();
            this.ShowEndTimeLab = new DRM.Controls.DRMLabel();
            this.TitleNameLab = new DRM.Controls.DRMLabel();
            this.TitleStartTimeLab = new DRM.Controls.DRMLabel();
            this.TitleEndTimeLab = new DRM.Controls.DRMLabel();
            this.TitleTimeLangthLab = new DRM.Controls.DRMLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowStartTimePic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowEndTimePic)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleLab
            // 
            this.TitleLab.AutoSize = true;
            this.TitleLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleLab.Location = new System.Drawing.Point(17, 11);
            this.TitleLab.Name = "TitleLab";
            this.TitleLab.Size = new System.Drawing.Size(53, 12);
            this.TitleLab.TabIndex = 137;
            this.TitleLab.Text = "TitleLab";
            this.TitleLab.Visible = false;
            this.TitleLab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // MainImage
            // 
            this.MainImage.Location = new System.Drawing.Point(12, 35);
            this.MainImage.Name = "MainImage";
            this.MainImage.Size = new System.Drawing.Size(27, 91);
            this.MainImage.TabIndex = 138;
            this.MainImage.TabStop = false;
            this.MainImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainImage_MouseDown);
            // 
            // PlayPanel
            // 
            this.PlayPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.PlayPanel.Location = new System.Drawing.Point(101, 112);
            this.PlayPanel.Name = "PlayPanel";
            this.PlayPanel.Size = new System.Drawing.Size(494, 157);
            this.PlayPanel.TabIndex = 149;
            // 
            // TrimNumLab
            // 
            this.TrimNumLab.BackColor = System.Drawing.Color.Transparent;
            this.TrimNumLab.Location = new System.Drawing.Point(186, 396);
            this.TrimNumLab.Name = "TrimNumLab";
            this.TrimNumLab.Size = new System.Drawing.Size(58, 12);
            this.TrimNumLab.TabIndex = 161;
            this.TrimNumLab.Text = "Clip:1 Segments(Total)";
            this.TrimNumLab.Visible = false;
            // 
            // TrimItemsListView
            // 
            this.TrimItemsListView.AutoScroll = true;
            this.TrimItemsListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(192)))), ((int)(((byte)(189)))));
            this.TrimItemsListView.ElementTIEndL = 0;
            this.TrimItemsListView.ElementTILengthL = 0;
            this.TrimItemsListView.ElementTIStartL = 0;
            this.TrimItemsListView.ElementTITtileL = 0;
            this.TrimItemsListView.ItemHeight = 18;
            this.TrimItemsListView.Location = new System.Drawing.Point(188, 411);
            this.TrimItemsListView.MediaLength = ((long)(0));
            this.TrimItemsListView.Name = "TrimItemsListView";
            this.TrimItemsListView.SelectedItem = null;
            this.TrimItemsListView.SelectedItemColor = System.Drawing.Color.Empty;
            this.TrimItemsListView.Size = new System.Drawing.Size(293, 81);
            this.TrimItemsListView.TabIndex = 160;
            this.TrimItemsListView.SelectedChanged += new System.EventHandler(this.TrimItemsListView_SelectedChanged);
            // 
            // ImgPreList
            // 
            this.ImgPreList.BackColor = System.Drawing.Color.GreenYellow;
            this.ImgPreList.CanDelete = false;
            this.ImgPreList.ElementImgSize = new System.Drawing.Size(0, 0);
            this.ImgPreList.ElementSpacing = 4;
            this.ImgPreList.Location = new System.Drawing.Point(89, 0);
            this.ImgPreList.Name = "ImgPreList";
            this.ImgPreList.PictureBoxBorderColorStr = null;
            this.ImgPreList.Size = new System.Drawing.Size(587, 106);
            this.ImgPreList.TabIndex = 156;
            // 
            // mergeFilesCheck
            // 
            this.mergeFilesCheck.AutoSize = true;
            this.mergeFilesCheck.BackColor = System.Drawing.Color.Transparent;
            this.mergeFilesCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mergeFilesCheck.Location = new System.Drawing.Point(12, 476);
            this.mergeFilesCheck.Name = "mergeFilesCheck";
            this.mergeFilesCheck.NoBtnDisabled = null;
            this.mergeFilesCheck.NoBtnMouseDown = null;
            this.mergeFilesCheck.NoBtnMouseOn = null;
            this.mergeFilesCheck.NoBtnNormal = null;
            this.mergeFilesCheck.Size = new System.Drawing.Size(111, 16);
            this.mergeFilesCheck.TabIndex = 155;
            this.mergeFilesCheck.Text = "mergeFilesCheck";
            this.mergeFilesCheck.UseVisualStyleBackColor = false;
            this.mergeFilesCheck.YesBtnDisabled = null;
            this.mergeFilesCheck.YesBtnMouseDown = null;
            this.mergeFilesCheck.YesBtnMouseOn = null;
            this.mergeFilesCheck.YesBtnNormal = null;
            this.mergeFilesCheck.CheckedChanged += new System.EventHandler(this.mergeFilesCheck_CheckedChanged);
            // 
            // play_Bar
            // 
            this.play_Bar.AlwayChangeValue = false;
            this.play_Bar.AlwayShowProgressBtn = false;
            this.play_Bar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.play_Bar.CanChangeProgressByMouse = true;
            this.play_Bar.ElementOffset_X = 6;
            this.play_Bar.ForeColor = System.Drawing.Color.Yellow;
            this.play_Bar.ForeImage = null;
            this.play_Bar.Location = new System.Drawing.Point(300, 323);
            this.play_Bar.MaxValue = ((long)(100));
            this.play_Bar.Name = "play_Bar";
            this.play_Bar.ProgressBackImage = null;
            this.play_Bar.ProgressHeight = 3;
            this.play_Bar.ProgressWidth = 88;
            this.play_Bar.Size = new System.Drawing.Size(100, 13);
            this.play_Bar.TabIndex = 153;
            this.play_Bar.Value = ((long)(0));
            this.play_Bar.ValueBtnColor = System.Drawing.Color.Red;
            this.play_Bar.ValueBtnImage = null;
            this.play_Bar.ValueBtnRectangle = new System.Drawing.Rectangle(1, 0, 13, 13);
            this.play_Bar.ValueImageBtnDefault = null;
            this.play_Bar.ValueImageBtnDisabled = null;
            this.play_Bar.ValueImageBtnDown = null;
            this.play_Bar.ValueImageBtnOn = null;
            // 
            // MoveEndTimeBtn
            // 
            this.MoveEndTimeBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveEndTimeBtn.ButtonIcon = null;
            this.MoveEndTimeBtn.Caption = "MoveEndTimeBtn";
            this.MoveEndTimeBtn.LabHint = true;
            this.MoveEndTimeBtn.Location = new System.Drawing.Point(406, 323);
            this.MoveEndTimeBtn.MouDisabled = null;
            this.MoveEndTimeBtn.MouDisabledB = null;
            this.MoveEndTimeBtn.MouMouseDown = null;
            this.MoveEndTimeBtn.MouMouseDownB = null;
            this.MoveEndTimeBtn.MouMouseOn = null;
            this.MoveEndTimeBtn.MouMouseOnB = null;
            this.MoveEndTimeBtn.MouNormal = null;
            this.MoveEndTimeBtn.MouNormalB = null;
            this.MoveEndTimeBtn.Name = "MoveEndTimeBtn";
            this.MoveEndTimeBtn.Selected = false;
            this.MoveEndTimeBtn.SelectedImage = null;
            this.MoveEndTimeBtn.SetTip = "";
            this.MoveEndTimeBtn.ShowCaption = true;
            this.MoveEndTimeBtn.ShowIcon = false;
            this.MoveEndTimeBtn.Size = new System.Drawing.Size(93, 23);
            this.MoveEndTimeBtn.TabIndex = 152;
            this.MoveEndTimeBtn.Tag = "0";
            this.MoveEndTimeBtn.TextMove = true;
            this.MoveEndTimeBtn.LocationChanged += new System.EventHandler(this.MoveStartTimeBtn_LocationChanged);
            this.MoveEndTimeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveEndTimeBtn_MouseDown);
            this.MoveEndTimeBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveEndTimeBtn_MouseMove);
            this.MoveEndTimeBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveEndTimeBtn_MouseUp);
            // 
            // MoveStartTimeBtn
            // 
            this.MoveStartTimeBtn.BackColor = System.Drawing.Color.Transparent;
            this.MoveStartTimeBtn.ButtonIcon = null;
            this.MoveStartTimeBtn.Caption = "MoveStartTimeBtn";
            this.MoveStartTimeBtn.LabHint = true;
            this.MoveStartTimeBtn.Location = new System.Drawing.Point(188, 323);
            this.MoveStartTimeBtn.MouDisabled = null;
            this.MoveStartTimeBtn.MouDisabledB = null;
            this.MoveStartTimeBtn.MouMouseDown = null;
            this.MoveStartTimeBtn.MouMouseDownB = null;
            this.MoveStartTimeBtn.MouMouseOn = null;
            this.MoveStartTimeBtn.MouMouseOnB = null;
            this.MoveStartTimeBtn.MouNormal = null;
            this.MoveStartTimeBtn.MouNormalB = null;
            this.MoveStartTimeBtn.Name = "MoveStartTimeBtn";
            this.MoveStartTimeBtn.Selected = false;
            this.MoveStartTimeBtn.SelectedImage = null;
            this.MoveStartTimeBtn.SetTip = "";
            this.MoveStartTimeBtn.ShowCaption = true;
            this.MoveStartTimeBtn.ShowIcon = false;
            this.MoveStartTimeBtn.Size = new System.Drawing.Size(128, 23);
            this.MoveStartTimeBtn.TabIndex = 151;
            this.MoveStartTimeBtn.Tag = "1";
            this.MoveStartTimeBtn.TextMove = true;
            this.MoveStartTimeBtn.LocationChanged += new System.EventHandler(this.MoveStartTimeBtn_LocationChanged);
            this.MoveStartTimeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveEndTimeBtn_MouseDown);
            this.MoveStartTimeBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveStartTimeBtn_MouseMove);
            this.MoveStartTimeBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveEndTimeBtn_MouseUp);
            // 
            // OkBtn
            // 
            this.OkBtn.BackColor = System.Drawing.Color.Transparent;
            this.OkBtn.ButtonIcon = null;
            this.OkBtn.Caption = "OkBtn";
            this.OkBtn.LabHint = true;
            this.OkBtn.Location = new System.Drawing.Point(651, 469);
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
            this.OkBtn.Size = new System.Drawing.Size(50, 23);
            this.OkBtn.TabIndex = 147;
            this.OkBtn.TextMove = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // DelClipBtn
            // 
            this.DelClipBtn.BackColor = System.Drawing.Color.Transparent;
            this.DelClipBtn.ButtonIcon = null;
            this.DelClipBtn.Caption = "DelClipBtn";
            this.DelClipBtn.LabHint = true;
            this.DelClipBtn.Location = new System.Drawing.Point(487, 356);
            this.DelClipBtn.MouDisabled = null;
            this.DelClipBtn.MouDisabledB = null;
            this.DelClipBtn.MouMouseDown = null;
            this.DelClipBtn.MouMouseDownB = null;
            this.DelClipBtn.MouMouseOn = null;
            this.DelClipBtn.MouMouseOnB = null;
            this.DelClipBtn.MouNormal = null;
            this.DelClipBtn.MouNormalB = null;
            this.DelClipBtn.Name = "DelClipBtn";
            this.DelClipBtn.Selected = false;
            this.DelClipBtn.SelectedImage = null;
            this.DelClipBtn.SetTip = "";
            this.DelClipBtn.ShowCaption = true;
            this.DelClipBtn.ShowIcon = false;
            this.DelClipBtn.Size = new System.Drawing.Size(71, 23);
            this.DelClipBtn.TabIndex = 146;
            this.DelClipBtn.TextMove = true;
            this.DelClipBtn.Click += new System.EventHandler(this.DelClipBtn_Click);
            // 
            // AddClipBtn
            // 
            this.AddClipBtn.BackColor = System.Drawing.Color.Transparent;
            this.AddClipBtn.ButtonIcon = null;
            this.AddClipBtn.Caption = "AddClipBtn";
            this.AddClipBtn.LabHint = true;
            this.AddClipBtn.Location = new System.Drawing.Point(410, 356);
            this.AddClipBtn.MouDisabled = null;
            this.AddClipBtn.MouDisabledB = null;
            this.AddClipBtn.MouMouseDown = null;
            this.AddClipBtn.MouMouseDownB = null;
            this.AddClipBtn.MouMouseOn = null;
            this.AddClipBtn.MouMouseOnB = null;
            this.AddClipBtn.MouNormal = null;
            this.AddClipBtn.MouNormalB = null;
            this.AddClipBtn.Name = "AddClipBtn";
            this.AddClipBtn.Selected = false;
            this.AddClipBtn.SelectedImage = null;
            this.AddClipBtn.SetTip = "";
            this.AddClipBtn.ShowCaption = true;
            this.AddClipBtn.ShowIcon = false;
            this.AddClipBtn.Size = new System.Drawing.Size(71, 23);
            this.AddClipBtn.TabIndex = 145;
            this.AddClipBtn.TextMove = true;
            this.AddClipBtn.Click += new System.EventHandler(this.AddClipBtn_Click);
            // 
            // SetEndTimeByPlayBtn
            // 
            this.SetEndTimeByPlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetEndTimeByPlayBtn.ButtonIcon = null;
            this.SetEndTimeByPlayBtn.Caption = "SetEndTimeByPlayBtn";
            this.SetEndTimeByPlayBtn.LabHint = true;
            this.SetEndTimeByPlayBtn.Location = new System.Drawing.Point(325, 356);
            this.SetEndTimeByPlayBtn.MouDisabled = null;
            this.SetEndTimeByPlayBtn.MouDisabledB = null;
            this.SetEndTimeByPlayBtn.MouMouseDown = null;
            this.SetEndTimeByPlayBtn.MouMouseDownB = null;
            this.SetEndTimeByPlayBtn.MouMouseOn = null;
            this.SetEndTimeByPlayBtn.MouMouseOnB = null;
            this.SetEndTimeByPlayBtn.MouNormal = null;
            this.SetEndTimeByPlayBtn.MouNormalB = null;
            this.SetEndTimeByPlayBtn.Name = "SetEndTimeByPlayBtn";
            this.SetEndTimeByPlayBtn.Selected = false;
            this.SetEndTimeByPlayBtn.SelectedImage = null;
            this.SetEndTimeByPlayBtn.SetTip = "";
            this.SetEndTimeByPlayBtn.ShowCaption = true;
            this.SetEndTimeByPlayBtn.ShowIcon = false;
            this.SetEndTimeByPlayBtn.Size = new System.Drawing.Size(89, 23);
            this.SetEndTimeByPlayBtn.TabIndex = 144;
            this.SetEndTimeByPlayBtn.TextMove = true;
            this.SetEndTimeByPlayBtn.Click += new System.EventHandler(this.SetEndTimeByPlayBtn_Click);
            // 
            // SetStartTimeByPlayBtn
            // 
            this.SetStartTimeByPlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetStartTimeByPlayBtn.ButtonIcon = null;
            this.SetStartTimeByPlayBtn.Caption = "SetStartTimeByPlayBtn";
            this.SetStartTimeByPlayBtn.LabHint = true;
            this.SetStartTimeByPlayBtn.Location = new System.Drawing.Point(239, 356);
            this.SetStartTimeByPlayBtn.MouDisabled = null;
            this.SetStartTimeByPlayBtn.MouDisabledB = null;
            this.SetStartTimeByPlayBtn.MouMouseDown = null;
            this.SetStartTimeByPlayBtn.MouMouseDownB = null;
            this.SetStartTimeByPlayBtn.MouMouseOn = null;
            this.SetStartTimeByPlayBtn.MouMouseOnB = null;
            this.SetStartTimeByPlayBtn.MouNormal = null;
            this.SetStartTimeByPlayBtn.MouNormalB = null;
            this.SetStartTimeByPlayBtn.Name = "SetStartTimeByPlayBtn";
            this.SetStartTimeByPlayBtn.Selected = false;
            this.SetStartTimeByPlayBtn.SelectedImage = null;
            this.SetStartTimeByPlayBtn.SetTip = "";
            this.SetStartTimeByPlayBtn.ShowCaption = true;
            this.SetStartTimeByPlayBtn.ShowIcon = false;
            this.SetStartTimeByPlayBtn.Size = new System.Drawing.Size(89, 23);
            this.SetStartTimeByPlayBtn.TabIndex = 143;
            this.SetStartTimeByPlayBtn.TextMove = true;
            this.SetStartTimeByPlayBtn.Click += new System.EventHandler(this.SetStartTimeByPlayBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.BackColor = System.Drawing.Color.Transparent;
            this.StopBtn.ButtonIcon = null;
            this.StopBtn.Caption = "StopBtn";
            this.StopBtn.LabHint = true;
            this.StopBtn.Location = new System.Drawing.Point(75, 356);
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
            this.StopBtn.Size = new System.Drawing.Size(62, 23);
            this.StopBtn.TabIndex = 142;
            this.StopBtn.TextMove = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // PlayClipBtn
            // 
            this.PlayClipBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayClipBtn.ButtonIcon = null;
            this.PlayClipBtn.Caption = "PlayClipBtn";
            this.PlayClipBtn.LabHint = true;
            this.PlayClipBtn.Location = new System.Drawing.Point(156, 356);
            this.PlayClipBtn.MouDisabled = null;
            this.PlayClipBtn.MouDisabledB = null;
            this.PlayClipBtn.MouMouseDown = null;
            this.PlayClipBtn.MouMouseDownB = null;
            this.PlayClipBtn.MouMouseOn = null;
            this.PlayClipBtn.MouMouseOnB = null;
            this.PlayClipBtn.MouNormal = null;
            this.PlayClipBtn.MouNormalB = null;
            this.PlayClipBtn.Name = "PlayClipBtn";
            this.PlayClipBtn.Selected = false;
            this.PlayClipBtn.SelectedImage = null;
            this.PlayClipBtn.SetTip = "";
            this.PlayClipBtn.ShowCaption = true;
            this.PlayClipBtn.ShowIcon = false;
            this.PlayClipBtn.Size = new System.Drawing.Size(77, 23);
            this.PlayClipBtn.TabIndex = 141;
            this.PlayClipBtn.TextMove = true;
            this.PlayClipBtn.Click += new System.EventHandler(this.PlayClipBtn_Click);
            // 
            // PlayBtn
            // 
            this.PlayBtn.BackColor = System.Drawing.Color.Transparent;
            this.PlayBtn.BtnState = true;
            this.PlayBtn.BtnType = true;
            this.PlayBtn.ButtonIcon = null;
            this.PlayBtn.Caption = "PlayBtn";
            this.PlayBtn.LabHint = true;
            this.PlayBtn.Location = new System.Drawing.Point(15, 356);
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
            this.PlayBtn.Size = new System.Drawing.Size(55, 23);
            this.PlayBtn.TabIndex = 140;
            this.PlayBtn.TextMove = true;
            this.PlayBtn.Click += new System.EventHandler(this.PlayBtn_Click);
            // 
            // MinBtn
            // 
            this.MinBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.MinBtn.ButtonIcon = null;
            this.MinBtn.Caption = "MinBtn";
            this.MinBtn.LabHint = true;
            this.MinBtn.Location = new System.Drawing.Point(700, 0);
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
            this.MinBtn.Size = new System.Drawing.Size(50, 23);
            this.MinBtn.TabIndex = 139;
            this.MinBtn.TextMove = true;
            this.MinBtn.Click += new System.EventHandler(this.MinBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ExitBtn.ButtonIcon = null;
            this.ExitBtn.Caption = "ExitBtn";
            this.ExitBtn.LabHint = true;
            this.ExitBtn.Location = new System.Drawing.Point(756, 0);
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
            this.ExitBtn.Size = new System.Drawing.Size(50, 23);
            this.ExitBtn.TabIndex = 136;
            this.ExitBtn.TextMove = true;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // StartTimer
            // 
            this.StartTimer.Enabled = true;
            this.StartTimer.Tick += new System.EventHandler(this.StartTimer_Tick);
            // 
            // SetStartTimeLab
            // 
            this.SetStartTimeLab.AutoSize = true;
            this.SetStartTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.SetStartTimeLab.Location = new System.Drawing.Point(564, 344);
            this.SetStartTimeLab.Name = "SetStartTimeLab";
            this.SetStartTimeLab.Size = new System.Drawing.Size(95, 12);
            this.SetStartTimeLab.TabIndex = 162;
            this.SetStartTimeLab.Text = "SetStartTimeLab";
            // 
            // SetEndTimeLab
            // 
            this.SetEndTimeLab.AutoSize = true;
            this.SetEndTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.SetEndTimeLab.Location = new System.Drawing.Point(564, 362);
            this.SetEndTimeLab.Name = "SetEndTimeLab";
            this.SetEndTimeLab.Size = new System.Drawing.Size(83, 12);
            this.SetEndTimeLab.TabIndex = 162;
            this.SetEndTimeLab.Text = "SetEndTimeLab";
            // 
            // ShowStartTimePic
            // 
            this.ShowStartTimePic.BackColor = System.Drawing.Color.Transparent;
            this.ShowStartTimePic.Location = new System.Drawing.Point(665, 337);
            this.ShowStartTimePic.Name = "ShowStartTimePic";
            this.ShowStartTimePic.Size = new System.Drawing.Size(65, 19);
            this.ShowStartTimePic.TabIndex = 163;
            this.ShowStartTimePic.TabStop = false;
            // 
            // ShowEndTimePic
            // 
            this.ShowEndTimePic.BackColor = System.Drawing.Color.Transparent;
            this.ShowEndTimePic.Location = new System.Drawing.Point(665, 362);
            this.ShowEndTimePic.Name = "ShowEndTimePic";
            this.ShowEndTimePic.Size = new System.Drawing.Size(65, 19);
            this.ShowEndTimePic.TabIndex = 163;
            this.ShowEndTimePic.TabStop = false;
            // 
            // SetStartTimeUpBtn
            // 
            this.SetStartTimeUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetStartTimeUpBtn.ButtonIcon = null;
            this.SetStartTimeUpBtn.Caption = "SetStartTimeUpBtn";
            this.SetStartTimeUpBtn.LabHint = true;
            this.SetStartTimeUpBtn.Location = new System.Drawing.Point(734, 327);
            this.SetStartTimeUpBtn.MouDisabled = null;
            this.SetStartTimeUpBtn.MouDisabledB = null;
            this.SetStartTimeUpBtn.MouMouseDown = null;
            this.SetStartTimeUpBtn.MouMouseDownB = null;
            this.SetStartTimeUpBtn.MouMouseOn = null;
            this.SetStartTimeUpBtn.MouMouseOnB = null;
            this.SetStartTimeUpBtn.MouNormal = null;
            this.SetStartTimeUpBtn.MouNormalB = null;
            this.SetStartTimeUpBtn.Name = "SetStartTimeUpBtn";
            this.SetStartTimeUpBtn.Selected = false;
            this.SetStartTimeUpBtn.SelectedImage = null;
            this.SetStartTimeUpBtn.SetTip = "";
            this.SetStartTimeUpBtn.ShowCaption = true;
            this.SetStartTimeUpBtn.ShowIcon = false;
            this.SetStartTimeUpBtn.Size = new System.Drawing.Size(29, 12);
            this.SetStartTimeUpBtn.TabIndex = 164;
            this.SetStartTimeUpBtn.TextMove = true;
            this.SetStartTimeUpBtn.Click += new System.EventHandler(this.SetStartTimeUpBtn_Click);
            // 
            // SetStartTimeDownBtn
            // 
            this.SetStartTimeDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetStartTimeDownBtn.ButtonIcon = null;
            this.SetStartTimeDownBtn.Caption = "SetStartTimeDownBtn";
            this.SetStartTimeDownBtn.LabHint = true;
            this.SetStartTimeDownBtn.Location = new System.Drawing.Point(734, 341);
            this.SetStartTimeDownBtn.MouDisabled = null;
            this.SetStartTimeDownBtn.MouDisabledB = null;
            this.SetStartTimeDownBtn.MouMouseDown = null;
            this.SetStartTimeDownBtn.MouMouseDownB = null;
            this.SetStartTimeDownBtn.MouMouseOn = null;
            this.SetStartTimeDownBtn.MouMouseOnB = null;
            this.SetStartTimeDownBtn.MouNormal = null;
            this.SetStartTimeDownBtn.MouNormalB = null;
            this.SetStartTimeDownBtn.Name = "SetStartTimeDownBtn";
            this.SetStartTimeDownBtn.Selected = false;
            this.SetStartTimeDownBtn.SelectedImage = null;
            this.SetStartTimeDownBtn.SetTip = "";
            this.SetStartTimeDownBtn.ShowCaption = true;
            this.SetStartTimeDownBtn.ShowIcon = false;
            this.SetStartTimeDownBtn.Size = new System.Drawing.Size(29, 12);
            this.SetStartTimeDownBtn.TabIndex = 164;
            this.SetStartTimeDownBtn.TextMove = true;
            this.SetStartTimeDownBtn.Click += new System.EventHandler(this.SetStartTimeDownBtn_Click);
            // 
            // SetEndTimeUpBtn
            // 
            this.SetEndTimeUpBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetEndTimeUpBtn.ButtonIcon = null;
            this.SetEndTimeUpBtn.Caption = "SetEndTimeUpBtn";
            this.SetEndTimeUpBtn.LabHint = true;
            this.SetEndTimeUpBtn.Location = new System.Drawing.Point(736, 359);
            this.SetEndTimeUpBtn.MouDisabled = null;
            this.SetEndTimeUpBtn.MouDisabledB = null;
            this.SetEndTimeUpBtn.MouMouseDown = null;
            this.SetEndTimeUpBtn.MouMouseDownB = null;
            this.SetEndTimeUpBtn.MouMouseOn = null;
            this.SetEndTimeUpBtn.MouMouseOnB = null;
            this.SetEndTimeUpBtn.MouNormal = null;
            this.SetEndTimeUpBtn.MouNormalB = null;
            this.SetEndTimeUpBtn.Name = "SetEndTimeUpBtn";
            this.SetEndTimeUpBtn.Selected = false;
            this.SetEndTimeUpBtn.SelectedImage = null;
            this.SetEndTimeUpBtn.SetTip = "";
            this.SetEndTimeUpBtn.ShowCaption = true;
            this.SetEndTimeUpBtn.ShowIcon = false;
            this.SetEndTimeUpBtn.Size = new System.Drawing.Size(29, 12);
            this.SetEndTimeUpBtn.TabIndex = 164;
            this.SetEndTimeUpBtn.TextMove = true;
            this.SetEndTimeUpBtn.Click += new System.EventHandler(this.SetEndTimeUpBtn_Click);
            // 
            // SetEndTimeDownBtn
            // 
            this.SetEndTimeDownBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetEndTimeDownBtn.ButtonIcon = null;
            this.SetEndTimeDownBtn.Caption = "SetEndTimeDownBtn";
            this.SetEndTimeDownBtn.LabHint = true;
            this.SetEndTimeDownBtn.Location = new System.Drawing.Point(736, 373);
            this.SetEndTimeDownBtn.MouDisabled = null;
            this.SetEndTimeDownBtn.MouDisabledB = null;
            this.SetEndTimeDownBtn.MouMouseDown = null;
            this.SetEndTimeDownBtn.MouMouseDownB = null;
            this.SetEndTimeDownBtn.MouMouseOn = null;
            this.SetEndTimeDownBtn.MouMouseOnB = null;
            this.SetEndTimeDownBtn.MouNormal = null;
            this.SetEndTimeDownBtn.MouNormalB = null;
            this.SetEndTimeDownBtn.Name = "SetEndTimeDownBtn";
            this.SetEndTimeDownBtn.Selected = false;
            this.SetEndTimeDownBtn.SelectedImage = null;
            this.SetEndTimeDownBtn.SetTip = "";
            this.SetEndTimeDownBtn.ShowCaption = true;
            this.SetEndTimeDownBtn.ShowIcon = false;
            this.SetEndTimeDownBtn.Size = new System.Drawing.Size(29, 12);
            this.SetEndTimeDownBtn.TabIndex = 164;
            this.SetEndTimeDownBtn.TextMove = true;
            this.SetEndTimeDownBtn.Click += new System.EventHandler(this.SetEndTimeDownBtn_Click);
            // 
            // SetStartTimeOkBtn
            // 
            this.SetStartTimeOkBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetStartTimeOkBtn.ButtonIcon = null;
            this.SetStartTimeOkBtn.Caption = "SetStartTimeOkBtn";
            this.SetStartTimeOkBtn.LabHint = true;
            this.SetStartTimeOkBtn.Location = new System.Drawing.Point(778, 316);
            this.SetStartTimeOkBtn.MouDisabled = null;
            this.SetStartTimeOkBtn.MouDisabledB = null;
            this.SetStartTimeOkBtn.MouMouseDown = null;
            this.SetStartTimeOkBtn.MouMouseDownB = null;
            this.SetStartTimeOkBtn.MouMouseOn = null;
            this.SetStartTimeOkBtn.MouMouseOnB = null;
            this.SetStartTimeOkBtn.MouNormal = null;
            this.SetStartTimeOkBtn.MouNormalB = null;
            this.SetStartTimeOkBtn.Name = "SetStartTimeOkBtn";
            this.SetStartTimeOkBtn.Selected = false;
            this.SetStartTimeOkBtn.SelectedImage = null;
            this.SetStartTimeOkBtn.SetTip = "";
            this.SetStartTimeOkBtn.ShowCaption = true;
            this.SetStartTimeOkBtn.ShowIcon = false;
            this.SetStartTimeOkBtn.Size = new System.Drawing.Size(71, 37);
            this.SetStartTimeOkBtn.TabIndex = 165;
            this.SetStartTimeOkBtn.TextMove = true;
            this.SetStartTimeOkBtn.Click += new System.EventHandler(this.SetStartTimeOkBtn_Click);
            // 
            // SetEndTimeOkBtn
            // 
            this.SetEndTimeOkBtn.BackColor = System.Drawing.Color.Transparent;
            this.SetEndTimeOkBtn.ButtonIcon = null;
            this.SetEndTimeOkBtn.Caption = "SetEndTimeOkBtn";
            this.SetEndTimeOkBtn.LabHint = true;
            this.SetEndTimeOkBtn.Location = new System.Drawing.Point(778, 352);
            this.SetEndTimeOkBtn.MouDisabled = null;
            this.SetEndTimeOkBtn.MouDisabledB = null;
            this.SetEndTimeOkBtn.MouMouseDown = null;
            this.SetEndTimeOkBtn.MouMouseDownB = null;
            this.SetEndTimeOkBtn.MouMouseOn = null;
            this.SetEndTimeOkBtn.MouMouseOnB = null;
            this.SetEndTimeOkBtn.MouNormal = null;
            this.SetEndTimeOkBtn.MouNormalB = null;
            this.SetEndTimeOkBtn.Name = "SetEndTimeOkBtn";
            this.SetEndTimeOkBtn.Selected = false;
            this.SetEndTimeOkBtn.SelectedImage = null;
            this.SetEndTimeOkBtn.SetTip = "";
            this.SetEndTimeOkBtn.ShowCaption = true;
            this.SetEndTimeOkBtn.ShowIcon = false;
            this.SetEndTimeOkBtn.Size = new System.Drawing.Size(71, 37);
            this.SetEndTimeOkBtn.TabIndex = 165;
            this.SetEndTimeOkBtn.TextMove = true;
            this.SetEndTimeOkBtn.Click += new System.EventHandler(this.SetEndTimeOkBtn_Click);
            // 
            // ShowStartTimeLab
            // 
            this.ShowStartTimeLab.AutoSize = true;
            this.ShowStartTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.ShowStartTimeLab.Location = new System.Drawing.Point(648, 309);
            this.ShowStartTimeLab.Name = "ShowStartTimeLab";
            this.ShowStartTimeLab.Size = new System.Drawing.Size(101, 12);
            this.ShowStartTimeLab.TabIndex = 166;
            this.ShowStartTimeLab.Text = "ShowStartTimeLab";
            // 
            // ShowEndTimeLab
            // 
            this.ShowEndTimeLab.AutoSize = true;
            this.ShowEndTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.ShowEndTimeLab.Location = new System.Drawing.Point(647, 323);
            this.ShowEndTimeLab.Name = "ShowEndTimeLab";
            this.ShowEndTimeLab.Size = new System.Drawing.Size(89, 12);
            this.ShowEndTimeLab.TabIndex = 166;
            this.ShowEndTimeLab.Text = "ShowEndTimeLab";
            // 
            // TitleNameLab
            // 
            this.TitleNameLab.AutoSize = true;
            this.TitleNameLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleNameLab.Location = new System.Drawing.Point(228, 396);
            this.TitleNameLab.Name = "TitleNameLab";
            this.TitleNameLab.Size = new System.Drawing.Size(77, 12);
            this.TitleNameLab.TabIndex = 167;
            this.TitleNameLab.Text = "TitleNameLab";
            // 
            // TitleStartTimeLab
            // 
            this.TitleStartTimeLab.AutoSize = true;
            this.TitleStartTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleStartTimeLab.Location = new System.Drawing.Point(311, 396);
            this.TitleStartTimeLab.Name = "TitleStartTimeLab";
            this.TitleStartTimeLab.Size = new System.Drawing.Size(107, 12);
            this.TitleStartTimeLab.TabIndex = 167;
            this.TitleStartTimeLab.Text = "TitleStartTimeLab";
            // 
            // TitleEndTimeLab
            // 
            this.TitleEndTimeLab.AutoSize = true;
            this.TitleEndTimeLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleEndTimeLab.Location = new System.Drawing.Point(424, 396);
            this.TitleEndTimeLab.Name = "TitleEndTimeLab";
            this.TitleEndTimeLab.Size = new System.Drawing.Size(95, 12);
            this.TitleEndTimeLab.TabIndex = 167;
            this.TitleEndTimeLab.Text = "TitleEndTimeLab";
            // 
            // TitleTimeLangthLab
            // 
            this.TitleTimeLangthLab.AutoSize = true;
            this.TitleTimeLangthLab.BackColor = System.Drawing.Color.Transparent;
            this.TitleTimeLangthLab.Location = new System.Drawing.Point(525, 396);
            this.TitleTimeLangthLab.Name = "TitleTimeLangthLab";
            this.TitleTimeLangthLab.Size = new System.Drawing.Size(113, 12);
            this.TitleTimeLangthLab.TabIndex = 167;
            this.TitleTimeLangthLab.Text = "TitleTimeLangthLab";
            // 
            // TrimForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(914, 505);
            this.Controls.Add(this.TitleTimeLangthLab);
            this.Controls.Add(this.TitleStartTimeLab);
            this.Controls.Add(this.TitleEndTimeLab);
            this.Controls.Add(this.TitleNameLab);
            this.Controls.Add(this.ShowEndTimeLab);
            this.Controls.Add(this.ShowStartTimeLab);
            this.Controls.Add(this.SetEndTimeOkBtn);
            this.Controls.Add(this.SetStartTimeOkBtn);
            this.Controls.Add(this.SetEndTimeDownBtn);
            this.Controls.Add(this.SetEndTimeUpBtn);
            this.Controls.Add(this.SetStartTimeDownBtn);
            this.Controls.Add(this.SetStartTimeUpBtn);
            this.Controls.Add(this.ShowEndTimePic);
            this.Controls.Add(this.ShowStartTimePic);
            this.Controls.Add(this.SetEndTimeLab);
            this.Controls.Add(this.SetStartTimeLab);
            this.Controls.Add(this.TrimNumLab);
            this.Controls.Add(this.TrimItemsListView);
            this.Controls.Add(this.ImgPreList);
            this.Controls.Add(this.mergeFilesCheck);
            this.Controls.Add(this.play_Bar);
            this.Controls.Add(this.MoveEndTimeBtn);
            this.Controls.Add(this.MoveStartTimeBtn);
            this.Controls.Add(this.PlayPanel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.DelClipBtn);
            this.Controls.Add(this.AddClipBtn);
            this.Controls.Add(this.SetEndTimeByPlayBtn);
            this.Controls.Add(this.SetStartTimeByPlayBtn);
            this.Controls.Add(this.StopBtn);
            this.Controls.Add(this.PlayClipBtn);
            this.Controls.Add(this.PlayBtn);
            this.Controls.Add(this.MinBtn);
            this.Controls.Add(this.MainImage);
            this.Controls.Add(this.TitleLab);
            this.Controls.Add(this.ExitBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TrimForm";
            this.Opacity = 0D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "brileDex Video Converter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TrimForm_FormClosed);
            this.Load += new System.EventHandler(this.TrimForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MainImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowStartTimePic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowEndTimePic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Builds the controls, loads the skin and reparents the controls onto MainImage so that
        /// their transparent backgrounds show the skin image.
        /// </summary>
        public TrimForm()
        {
            InitializeComponent();

            // If the skin cannot be loaded, the user is told and Close is requested, but the rest
            // of the constructor still runs.
            if (!FormStyleFunc.LoadSkinInfo(this))
            {
                MessageBox.Show("Configuration file might be missing, please re-download the lateset installer file.",
                    "Information");
                this.Close();
            }

            TitleLab.Parent = MainImage;
            ExitBtn.Parent = MainImage;
            ImgPreList.Parent = MainImage;
            play_Bar.Parent = MainImage;
            OkBtn.Parent = MainImage;

            PlayBtn.Parent = MainImage;
            StopBtn.Parent = MainImage;
            PlayClipBtn.Parent = MainImage;
            SetStartTimeByPlayBtn.Parent = MainImage;
            SetEndTimeByPlayBtn.Parent = MainImage;
            AddClipBtn.Parent = MainImage;
            DelClipBtn.Parent = MainImage;
            MoveStartTimeBtn.Parent = MainImage;
            MoveEndTimeBtn.Parent = MainImage;
            play_Bar.Parent = MainImage;
            mergeFilesCheck.Parent = MainImage;
            TrimNumLab.Parent = MainImage;
            TrimItemsListView.Parent = MainImage;
            SetStartTimeLab.Parent = MainImage;
            SetEndTimeLab.Parent = MainImage;
            ShowStartTimePic.Parent = MainImage;
            ShowEndTimePic.Parent = MainImage;

            SetStartTimeUpBtn.Parent = MainImage;
            SetStartTimeDownBtn.Parent = MainImage;
            SetEndTimeUpBtn.Parent = MainImage;
            SetEndTimeDownBtn.Parent = MainImage;
            SetStartTimeOkBtn.Parent = MainImage;
            SetEndTimeOkBtn.Parent = MainImage;
            // The time labels sit inside their own picture boxes rather than directly on
            // MainImage.
            ShowStartTimeLab.Parent = ShowStartTimePic;
            ShowEndTimeLab.Parent = ShowEndTimePic;

            TitleNameLab.Parent = MainImage;
            TitleStartTimeLab.Parent = MainImage;
            TitleEndTimeLab.Parent = MainImage;
            TitleTimeLangthLab.Parent = MainImage;
            

            ImgPreList.BackColor = Color.Transparent;

            // The title is re-centred over MainImage whenever its text, font, size, parent or
            // parent size changes.
            TitleLab.TextChanged += TitleLab_TextChanged;
            TitleLab.ParentChanged += new EventHandler(TitleLab_ParentChanged);
            // TitleLab.Parent is already MainImage here, so this hooks MainImage's SizeChanged;
            // ParentChanged hooks any later parent as well.
            TitleLab.Parent.SizeChanged += TitleLab_TextChanged;
            TitleLab.FontChanged += TitleLab_TextChanged;
            TitleLab.SizeChanged += TitleLab_TextChanged;

            // Selecting a thumbnail is what drives playback and loading of the segment list.
            ImgPreList.SelectedChanged += new EventHandler(ImgPreList_SelectedChanged);
        }

        /// <summary>
        /// Fills _items and _trimInfo from the caller's list and must run before the form loads,
        /// because TrimForm_Load reads _items.
        /// </summary>
        private void LoadVideoInfo(List<PlayListItem> items)
        {
            _items=new List<PlayListItem>();
            _trimInfo=new List<TrimInfo>();
            foreach (PlayListItem item in items)
            {
                // Grouped child items are not listed themselves; a selected child marks its parent
                // as selected, so the parent becomes the initially chosen thumbnail.
                if (item.GroupParentItem != null)
                {
                    if (item.Selected)
                    {
                        item.GroupParentItem.Selected = true;
                    }
                }
                else
                {
                    TrimInfo info = new TrimInfo();
                    info.ItemTimespans=new List<VideoTimespan>();
                    info.IsMerge = item.IsMerge;

                    // An item without segments gets one covering 0 to MediaEndPos, named with the
                    // "_segment01" suffix; it is added to the caller's item as well, not only to
                    // the TrimInfo.
                    if (item.MediaTimespans.Count == 0)
                    {
                        VideoTimespan trimItem = new VideoTimespan(0, item.ItemConfigInfo.MediaItemInfo.MediaEndPos,
                            item.VideoOutName + "_segment01");
                        item.MediaTimespans.Add(trimItem);
                    }
                    // The TrimInfo gets the item's segments through AddRange, so edits to this
                    // list go into the TrimInfo rather than into item.MediaTimespans.
                    info.ItemTimespans.AddRange(item.MediaTimespans);

                    _items.Add(item);
                    _trimInfo.Add(info);
                }
            }
        }

        #region private function

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // A wParam of 0 (SIZE_RESTORED) means the window came back from minimized; opacity
                // is reset and the timer fades it in again.
                case WM_SIZE:
                    if (((IntPtr)m.WParam).ToInt32() == 0)
                    {
                        Opacity = 0;
                        StartTimer.Enabled = true;
                    }
                    break;
                case MSG_RENDER_END:
                    VideoPlayer.PlayState = PlayerState.Finished;
                    break;
                default:
                    break;
            }
            
            
            // Every message, including the two handled above, still goes on to the default
            // processing.
            base.DefWndProc(ref m);
        }

        private void MinBtn_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog then returns null.
            DialogResult = DialogResult.Cancel;
        }

        private void TrimForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            VideoPlay.Display();
        }

        /// <summary>
        /// Dragging the borderless form: after capture is released, WM_SYSCOMMAND with the
        /// move-by-caption command lets the user move the window from the image or the title.
        /// </summary>
        private void MainImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DRM.FaceManager.UConut.ReleaseCapture();
                DRM.FaceManager.UConut.SendMessage(Handle, 0x0112, 0xF012, 0);
            }
        }

        /// <summary>
        /// Fade-in: the form starts at opacity 0 and each tick adds 0.5, so it is fully opaque
        /// after two ticks, and then the timer stops.
        /// </summary>
        private void StartTimer_Tick(object sender, EventArgs e)
        {
            Opacity += 0.5;
            if (Opacity >= 1)
            {
                (sender as System.Windows.Forms.Timer).Enabled = false;
            }
        }

        private void TitleLab_ParentChanged(object sender, EventArgs e)
        {
            TitleLab.Parent.SizeChanged += TitleLab_TextChanged;
            FormStyleFunc.SetLabelCenterInControl(TitleLab, MainImage);
        }

        private void TitleLab_TextChanged(object sender, EventArgs e)
        {
            FormStyleFunc.SetLabelCenterInControl(TitleLab, MainImage);
        }

        /// <summary>
        /// Sets the window text, binds play_Bar as the player's progress bar, subscribes to player
        /// state changes and adds one thumbnail for each item.
        /// </summary>
        private void TrimForm_Load(object sender, EventArgs e)
        {
            Text = ProjectInfoManager.ReleaseInfo.CompanyName + " " + ProjectInfoManager.ReleaseInfo.ProductName;
            VideoPlay.Display();
            VideoPlayer.PlayProgress = play_Bar;
            VideoPlayer.PlayStateChanged += new EventHandler(VideoPlayer_PlayStateChanged);
            for (int i = 0; i < _items.Count; i++)
            {
                string previewImagePath = _items[i].ThumbnailImagePath;
                // Uses the item's thumbnail file when it exists; otherwise a stock video or audio
                // image is chosen by file type.
                if (File.Exists(previewImagePath))
                {
                    ImgPreList.AddImage(previewImagePath);
                }
                else
                {
                    Image thumbnailImage;
                    if (VideoPlay.IsVideo(_items[i].ItemConfigInfo.MediaItemInfo.FileName))
                    {
                        thumbnailImage = PlayListView.ListItemsThumbnailVideo;
                    }
                    else
                    {
                        thumbnailImage = PlayListView.ListItemsThumbnailAudio;
                    }
                    ImgPreList.AddImage(thumbnailImage);
                }
                // The last selected item wins; setting SelectedIndex raises SelectedChanged, which
                // starts playback for that item.
                if (_items[i].Selected)
                {
                    ImgPreList.SelectedIndex = i;
                }
            }

            // With no selected item, the first one is chosen so that there is always an active
            // item when the list is not empty.
            if (ImgPreList.SelectedIndex == -1 && _items.Count > 0)
            {
                ImgPreList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Switches to the chosen item: stops the player, forces the play button into its play
        /// state and starts the new media, then reloads the segment list and title.
        /// </summary>
        private void ImgPreList_SelectedChanged(object sender, EventArgs e)
        {
            if (ImgPreList.SelectedIndex < _items.Count && ImgPreList.SelectedIndex >= 0)
            {
                StopBtn_Click(StopBtn, new EventArgs());
                PlayBtn.BtnState = true;
                PlayBtn_Click(PlayBtn, new EventArgs());

                SetEditData();

                // Keeps the title text before the first ": " and appends the item's output name;
                // for example, "Trim: old" becomes "Trim: " plus the new name, and text without ":
                // " is kept whole as the prefix.
                string text1 = TitleLab.Text;
                int i = text1.IndexOf(": ");

                if (i == -1)
                {
                    i = text1.Length;
                }
                TitleLab.Text = text1.Substring(0, i) + ": " + _items[ImgPreList.SelectedIndex].VideoOutName;

                Graphics temp_g = CreateGraphics();

                int num = 0;
                // Trailing characters are dropped one at a time until the measured width is 130
                // pixels or less, and ".." is appended only if something was cut.
                while (temp_g.MeasureString(TitleLab.Text.Substring(0, TitleLab.Text.Length - num), TitleLab.Font).Width > 130)
                {
                    num += 1;
                }
                temp_g.Dispose();
                TitleLab.Text = TitleLab.Text.Substring(0, TitleLab.Text.Length - num) + (num > 0 ? ".." : "");
            }
        }

        /// <summary>
        /// Rebuilds the list view from the selected item's TrimInfo, restores the merge flag and
        /// sets MediaLength to MediaEndPos minus MediaStartPos, which the time checks clamp
        /// against.
        /// </summary>
        private void SetEditData()
        {
            TrimInfo trimInfo = _trimInfo[ImgPreList.SelectedIndex];
            if (trimInfo != null)
            {
                TrimItemsListView.Clear();
                for (int i = 0; i < trimInfo.ItemTimespans.Count; i++)
                {
                    TrimItemsListView.AddItem(trimInfo.ItemTimespans[i].OutName,
                        trimInfo.ItemTimespans[i].StartTime,
                        trimInfo.ItemTimespans[i].EndTime,
                        trimInfo.ItemTimespans[i].IsSave);
                }
                mergeFilesCheck.Checked = trimInfo.IsMerge;
                TrimItemsListView.MediaLength = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos - _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos;
                UpdateControlData(trimInfo);
            }
        }

        /// <summary>
        /// Moves the two drag handles onto play_Bar and copies the selected segment into the list
        /// row and the spinner values; nothing happens while no row is selected.
        /// </summary>
        private void UpdateControlData(TrimInfo trimInfo)
        {
            int selectIndex = TrimItemsListView.SelectedIndex;
            if (selectIndex != -1)
            {
                // The start handle's right edge marks the start time. For example, with
                // ProgressWidth 88, MaxValue 100, StartTime 25, bar X 300, offset 6 and handle
                // width 128: 88*25/100 = 22, and 22+300+6-128 gives 200.
                MoveStartTimeBtn.Left = (int)(play_Bar.ProgressWidth * trimInfo.ItemTimespans[selectIndex].StartTime / play_Bar.MaxValue)
                    + play_Bar.Location.X + play_Bar.ElementOffset_X - MoveStartTimeBtn.Width;
                // The end handle's left edge marks the end time, so it is not shifted by its
                // width.
                MoveEndTimeBtn.Left = (int)(play_Bar.ProgressWidth * trimInfo.ItemTimespans[selectIndex].EndTime / play_Bar.MaxValue) +
                    play_Bar.Location.X + play_Bar.ElementOffset_X;

                TrimItemsListView.Invalidate();
                TrimItemsListView.SelectedItem.StartTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].StartTime;
                TrimItemsListView.SelectedItem.EndTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].EndTime;
                TrimItemsListView.SelectedItem.ItemName =
                    _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].OutName;

                StartTimeForSetTemp = TrimItemsListView.SelectedItem.StartTime;
                EndTimeForSetTemp = TrimItemsListView.SelectedItem.EndTime;
            }
        }

        /// <summary>
        /// BtnState true means play: resume when paused, otherwise start the selected media from
        /// scratch; false means pause.
        /// </summary>
        private void PlayBtn_Click(object sender, EventArgs e)
        {
            if (PlayBtn.BtnState)
            {
                if (VideoPlayer.PlayState == PlayerState.IsPausing)
                {
                    VideoPlayer.ResumePlay();
                }
                else
                {
                    if (ImgPreList.SelectedIndex < _items.Count && ImgPreList.SelectedIndex >= 0)
                    {
                        // The player gets one MediaItem copied from the item's media info, with
                        // full-frame crop, unit volume, no fades and no effect.
                        MediaItem mediaItem = new MediaItem
                        {
                            Cbsize = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.Cbsize,
                            FileName = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.FileName,
                            Info = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.Info,
                            MediaStartPos = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos,
                            MediaEndPos = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos,
                            CropW = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.Info.m_Width,
                            CropH = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.Info.m_Height,
                            VideoDisable = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.VideoDisable,
                            AudioDisable = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.AudioDisable,
                            Volume = 1.0f,
                            FadeOut_length = 0,
                            FadeIn_length = 0,
                            Video_FadeIn_len = 0,
                            Video_FadeOut_len = 0,
                            EnableHwaccel = true,
                            EffectID = Effects.No_Effect,
                        };
                        MediaItem[] items = { mediaItem };
                        // The progress bar range is the media length, the same quantity that
                        // SetEditData stores in MediaLength, so bar values and segment times share
                        // one scale.
                        VideoPlayer.PlayProgress.MaxValue = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos -
                            _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos;
                        int state = VideoPlayer.StartPlay(items, PlayPanel, null);
                        // A nonzero result is an error code; the button is reset to its play state
                        // and any message text is shown.
                        if (state != 0)
                        {
                            PlayBtn.BtnState = false;
                            string error = StructDLL.GetErrorString((ResultCode)state);
                            if (!string.IsNullOrEmpty(error))
                            {
                                MsgBox.Show("Information", error, PicType.error, MessageBoxButtons.OK, false);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                VideoPlayer.PausePlay();
            }
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            VideoPlayer.StopPlay();
        }

        private void PlayClipBtn_Click(object sender, EventArgs e)
        {
            int selectIndex = TrimItemsListView.SelectedIndex;
            if (selectIndex != -1)
            {
                // Seeks to the start of the selected segment.
                VideoPlayer.SetPlayTime(_trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].StartTime);
            }
        }

        /// <summary>
        /// Enables the editing and clip buttons only while playing; a finished playback seeks back
        /// to the selected segment's start.
        /// </summary>
        private void VideoPlayer_PlayStateChanged(object sender, EventArgs e)
        {
            PlayerState playState = VideoPlayer.PlayState;
            switch (playState)
            {
                case PlayerState.Default:
                    PlayBtn.Enabled = true;
                    StopBtn.Enabled = false;
                    PlayBtn.BtnState = false;
                    PlayPanel.Visible = false;
                    PlayClipBtn.Enabled = false;
                    SetEndTimeByPlayBtn.Enabled = false;
                    SetStartTimeByPlayBtn.Enabled = false;
                    MoveStartTimeBtn.Enabled = MoveEndTimeBtn.Enabled = false;
                    break;
                case PlayerState.IsPlaying:
                    PlayPanel.Visible = true;
                    StopBtn.Enabled = true;
                    PlayBtn.BtnState = true;
                    PlayClipBtn.Enabled = true;
                    SetEndTimeByPlayBtn.Enabled = true;
                    SetStartTimeByPlayBtn.Enabled = true;
                    MoveStartTimeBtn.Enabled = MoveEndTimeBtn.Enabled = true;
                    break;
                case PlayerState.IsPausing:
                    break;
                case PlayerState.Finished:
                    PlayClipBtn_Click(PlayClipBtn, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Stores the merge choice on the selected item's TrimInfo.
        /// </summary>
        private void mergeFilesCheck_CheckedChanged(object sender, EventArgs e)
        {
            TrimInfo trimInfo = _trimInfo[ImgPreList.SelectedIndex];
            if (trimInfo != null)
            {
                trimInfo.IsMerge = mergeFilesCheck.Checked;
            }
        }

        /// <summary>
        /// Appends a new segment covering the whole media length under the next free name, adds it
        /// to the list view and selects it.
        /// </summary>
        private void AddClipBtn_Click(object sender, EventArgs e)
        {
            long startTime = 0;
            long endTime = TrimItemsListView.MediaLength;

            string outName = CreateLegitimateName();

            _trimInfo[ImgPreList.SelectedIndex].ItemTimespans.Add(new VideoTimespan(startTime, endTime, outName));
            TrimItem trimItem = TrimItemsListView.AddItem(outName, startTime, endTime, true);
            TrimNumLab.Text = "Clip:" + TrimItemsListView.Count + " Segments(Total)";

            if (trimItem != null && TrimItemsListView.SelectedItem != trimItem)
            {
                TrimItemsListView.SelectedItem = trimItem;
            }
        }

        /// <summary>
        /// Tries suffixes "_segment01", "_segment02" and so on after the item's output name, and
        /// returns the first one that no segment of the selected item already uses.
        /// </summary>
        private string CreateLegitimateName()
        {
            int i = 0;
            bool cancel;
            string newName = "";
            do
            {
                i++;
                cancel = false;
                newName = string.Format(_items[ImgPreList.SelectedIndex].VideoOutName + "_segment{0:d2}", i);
                foreach (VideoTimespan timeSpan in _trimInfo[ImgPreList.SelectedIndex].ItemTimespans)
                {
                    if (timeSpan.OutName == newName)
                    {
                        cancel = true;
                        break;
                    }
                }
            } while (cancel);
            return newName;
        }

        /// <summary>
        /// With one segment left, the row is not removed; its range is reset to the media's start
        /// and end positions.
        /// </summary>
        private void DelClipBtn_Click(object sender, EventArgs e)
        {
            if (TrimItemsListView.Count == 1)
            {
                long startTime = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos;
                long endTime = _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos;
                SetTimespan(startTime, endTime);
            }
            else if (TrimItemsListView.Count > 1)
            {
                // With several segments, the segment stays in _trimInfo but is marked not to be
                // saved; the entry is read, flagged and stored back at the same index before the
                // row is removed.
                VideoTimespan timeSpan = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[TrimItemsListView.SelectedIndex];
                timeSpan.IsSave = false;
                _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[TrimItemsListView.SelectedIndex] = timeSpan;
                TrimItemsListView.DeleteItem();
            }
            TrimNumLab.Text = "Clip:" + TrimItemsListView.Count + " Segments(Total)";
        }

        /// <summary>
        /// 开始时间临时
        /// </summary>
        public long StartTimeForSetTemp
        {
            get { return _startTimeForSetTemp; }
            // Stores the value and updates its label only when the condition holds; the up/down
            // buttons check the range with CheckStartTime before assigning.
            set
            {
                if (value >= 0 || value < _endTimeForSetTemp)
                {
                    _startTimeForSetTemp = value;
                    ShowStartTimeLab.Text = VideoPlay.FormatTime(value);
                }
            }
        }

        /// <summary>
        /// 结束时间临时
        /// </summary>
        public long EndTimeForSetTemp
        {
            get { return _endTimeForSetTemp; }
            // Stores the value and updates its label only when the condition holds; the up/down
            // buttons check the range with CheckEndTime before assigning.
            set
            {
                if (value <= TrimItemsListView.MediaLength || value > _startTimeForSetTemp)
                {
                    _endTimeForSetTemp = value;
                    ShowEndTimeLab.Text = VideoPlay.FormatTime(value);
                }
            }
        }

        /// <summary>
        /// A start is valid if it is at least 0 and more than 1000000 below the pending end; for
        /// example, with end 5000000 a start of 4000000 is rejected and 3999999 passes.
        /// </summary>
        private bool CheckStartTime(long startTime)
        {
            if (startTime < 0)
            {
                return false;
            }
            if (startTime >= EndTimeForSetTemp - 1000000)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each spinner click moves the pending start by 1000000, and only if CheckStartTime
        /// accepts the new value.
        /// </summary>
        private void SetStartTimeUpBtn_Click(object sender, EventArgs e)
        {
            if (CheckStartTime(StartTimeForSetTemp + 1000000))
            {
                StartTimeForSetTemp += 1000000;
            }
        }

        private void SetStartTimeDownBtn_Click(object sender, EventArgs e)
        {
            if (CheckStartTime(StartTimeForSetTemp - 1000000))
            {
                StartTimeForSetTemp -= 1000000;
            }
        }

        /// <summary>
        /// An end is valid if it is no greater than MediaLength and more than 1000000 above the
        /// pending start.
        /// </summary>
        private bool CheckEndTime(long endTime)
        {
            if (endTime > TrimItemsListView.MediaLength)
            {
                return false;
            }
            if (endTime <= StartTimeForSetTemp + 1000000)
            {
                return false;
            }
            return true;
        }

        private void SetEndTimeUpBtn_Click(object sender, EventArgs e)
        {
            if (CheckEndTime(EndTimeForSetTemp + 1000000))
            {
                EndTimeForSetTemp += 1000000;
            }
        }

        private void SetEndTimeDownBtn_Click(object sender, EventArgs e)
        {
            if (CheckEndTime(EndTimeForSetTemp - 1000000))
            {
                EndTimeForSetTemp -= 1000000;
            }
        }

        /// <summary>
        /// Commits the pending start to the selected segment and seeks the player to it, so the
        /// user sees the new cut point.
        /// </summary>
        private void SetStartTimeOkBtn_Click(object sender, EventArgs e)
        {
            SetTimespan(StartTimeForSetTemp, -1);
            VideoPlayer.SetPlayTime(StartTimeForSetTemp);
        }

        private void SetEndTimeOkBtn_Click(object sender, EventArgs e)
        {
            SetTimespan(-1, EndTimeForSetTemp);
            VideoPlayer.SetPlayTime(EndTimeForSetTemp);
        }

        /// <summary>
        /// Shared by both drag handles: records the press and the X offset inside the handle.
        /// </summary>
        private void MoveEndTimeBtn_MouseDown(object sender, MouseEventArgs e)
        {
            _isMouseDownSetTimeBtn = true;
            _mouseLocationXSetTimeBtn = e.X;
        }

        /// <summary>
        /// Shared by both drag handles; while playing, the player seeks to the last dragged time
        /// once the handle is released.
        /// </summary>
        private void MoveEndTimeBtn_MouseUp(object sender, MouseEventArgs e)
        {
            _isMouseDownSetTimeBtn = false;
            if (VideoPlayer.PlayState == PlayerState.IsPlaying)
            {
                VideoPlayer.SetPlayTime(_lastTimeForDrag);
            }
        }

        private void MoveStartTimeBtn_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDownSetTimeBtn)
            {
                int selectIndex = TrimItemsListView.SelectedIndex;
                // Converts the pixel offset to a time delta: an offset of 11 pixels with MaxValue
                // 100 and ProgressWidth 88 adds 100*11/88 = 12 (integer division) to the stored
                // start.
                _lastTimeForDrag = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].StartTime
                    + play_Bar.MaxValue * (e.X - _mouseLocationXSetTimeBtn) / play_Bar.ProgressWidth;
                // SetTimespan moves the handle to the new time, so later MouseMove X values are
                // measured from the moved handle.
                SetTimespan(_lastTimeForDrag, -1);
            }
        }

        private void MoveEndTimeBtn_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isMouseDownSetTimeBtn)
            {
                int selectIndex = TrimItemsListView.SelectedIndex;
                _lastTimeForDrag = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].EndTime
                    + play_Bar.MaxValue * (e.X - _mouseLocationXSetTimeBtn) / play_Bar.ProgressWidth;
                SetTimespan(-1, _lastTimeForDrag);
            }
        }

        /// <summary>
        /// Uses the current playback position as the new start; the end is kept (-1).
        /// </summary>
        private void SetStartTimeByPlayBtn_Click(object sender, EventArgs e)
        {
            SetTimespan(VideoPlayer.PlayProgress.Value, -1);
        }

        private void SetEndTimeByPlayBtn_Click(object sender, EventArgs e)
        {
            SetTimespan(-1, VideoPlayer.PlayProgress.Value);
        }

        /// <summary>
        /// A negative argument keeps that bound from the stored segment. The end is clamped to
        /// MediaLength, and a range of 1000000 or less is rejected by restoring both stored values.
        /// </summary>
        private void SetTimespan(long startTime, long endTime)
        {
            int selectIndex = TrimItemsListView.SelectedIndex;

            if (startTime < 0)
            {
                startTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].StartTime;
            }

            if (endTime < 0)
            {
                endTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].EndTime;
            }
            if (endTime > TrimItemsListView.MediaLength)
            {
                endTime = TrimItemsListView.MediaLength;
            }
            if (startTime >= endTime - 1000000)
            {
                startTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].StartTime;
                endTime = _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex].EndTime;
            }
            // The segment is first stored with an empty name so that CreateLegitimateName does not
            // see its old name as taken, then it is stored again with a fresh name.
            _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex] = new VideoTimespan(startTime, endTime, "");

            _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[selectIndex] = new VideoTimespan(startTime, endTime,CreateLegitimateName());

            // Refreshes the handles, the list row and the spinner values from the stored segment.
            UpdateControlData(_trimInfo[ImgPreList.SelectedIndex]);
        }

        /// <summary>
        /// Selecting a row moves the handles to that segment and seeks to its start.
        /// </summary>
        private void TrimItemsListView_SelectedChanged(object sender, EventArgs e)
        {
            if (TrimItemsListView.SelectedIndex != -1)
            {
                UpdateControlData(_trimInfo[ImgPreList.SelectedIndex]);
                VideoPlayer.SetPlayTime(_trimInfo[ImgPreList.SelectedIndex].ItemTimespans[TrimItemsListView.SelectedIndex].StartTime);
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Entry point: loads the items, runs the modal form and returns the segment lists on OK or
        /// null on cancel. The thumbnail strip is cleared on a separate thread in both cases.
        /// </summary>
        public List<TrimInfo> ShowDialog(List<PlayListItem> items,ref int subSelectedIndex)
        {
            LoadVideoInfo(items);
            List<TrimInfo> trimInfos=null;
            if (ShowDialog() == DialogResult.OK)
            {
                // The item showing when OK was pressed is marked as the selected item.
                _items[ImgPreList.SelectedIndex].Selected = true;
                int countTemp = 0;
                for (int i = 0; i < _trimInfo[ImgPreList.SelectedIndex].ItemTimespans.Count; i++)
                {
                    if (_trimInfo[ImgPreList.SelectedIndex].ItemTimespans[i].IsSave)
                    {
                        countTemp++;
                    }
                }
                // subSelectedIndex is set only when the item is not merged or has at most one
                // saved segment. It also requires that the saved segment count is not exactly one,
                // or that the first segment differs from the media's full start and end positions.
                if (!_trimInfo[ImgPreList.SelectedIndex].IsMerge || countTemp <= 1)
                {
                    if (!IsOnlyOne(_trimInfo[ImgPreList.SelectedIndex].ItemTimespans) ||
                        (_trimInfo[ImgPreList.SelectedIndex].ItemTimespans[0].StartTime !=
                         _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaStartPos ||
                         _trimInfo[ImgPreList.SelectedIndex].ItemTimespans[0].EndTime !=
                         _items[ImgPreList.SelectedIndex].ItemConfigInfo.MediaItemInfo.MediaEndPos))
                    {
                        subSelectedIndex = TrimItemsListView.SelectedIndex;
                    }
                }

                trimInfos = _trimInfo;
            }
            else
            {
                trimInfos = null;
            }
            new Thread(ImgPreList.Clear).Start();
            return trimInfos;
        }

        /// <summary>
        /// True when exactly one segment is flagged to be saved; zero or several give false.
        /// </summary>
        private bool IsOnlyOne(List<VideoTimespan> lst)
        {
            int count = 0;
            foreach (VideoTimespan timespan in lst)
            {
                if (timespan.IsSave)
                {
                    count++;
                }
            }
            if (count == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After the base call, the window is placed with SetWindowPos without changing Z-order or
        /// activation. For example, an unchanged location with a new size adds the no-move flag:
        /// 0x4|0x10|0x2 = 0x16.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
            // Before the window handle exists, only the managed bounds are recorded.
            if (!IsHandleCreated)
            {
                UpdateBounds(x, y, width, height);
                return;
            }
            const int SWP_NOSIZE = 0x1;
            const int SWP_NOMOVE = 0x2;
            const int SWP_NOZORDER = 0x4;
            const int SWP_NOACTIVATE = 0x0010;

            int flags = SWP_NOZORDER | SWP_NOACTIVATE;
            if (Location.X == x && Location.Y == y)
                flags |= SWP_NOMOVE;
            if (Width == width && Height == height)
                flags |= SWP_NOSIZE;
            FuncDLL.SetWindowPos(new HandleRef(this, Handle), new HandleRef(null, IntPtr.Zero), x, y, width, height, flags);
        }
        #endregion

        private void MoveStartTimeBtn_LocationChanged(object sender, EventArgs e)
        {
        }

    }
}
