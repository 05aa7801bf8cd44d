/*
 * Builds a Windows Forms window for putting together a list of scheduled activities. Each entry
 * pairs an activity and a CD/DVD picked from two list boxes with intro and exit track numbers, and
 * the list goes to a PrintEngine for preview or printing. The list boxes are filled from two data
 * files, each read as an int count followed by that many strings. Projects are saved and opened in
 * a fixed order: the heading string, an int count, then each Schedule. Opening uses a reader whose
 * Binder is a ScheduleBinder, and FillEngine rebuilds the engine from the list before every
 * preview or print.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Drawing;

namespace ServiceSchedular
{
	public class ServiceS : System.Windows.Forms.Form
	{
		System.Windows.Forms.GroupBox CurrentProjectGB;
		System.Windows.Forms.GroupBox HeadingGB;
		System.Windows.Forms.Label ActivityLabel;
		System.Windows.Forms.ListBox ActivityLB;
		System.Windows.Forms.Label CDVDLabel;
		System.Windows.Forms.ListBox CDVDLB;
		System.Windows.Forms.Label IntroTrackLabel;
		System.Windows.Forms.Label ExitTrackLabel;
		System.Windows.Forms.TextBox TrackIntroTB;
		System.Windows.Forms.TextBox ExitTrackTB;
		System.Windows.Forms.Button AddActivitytoProjectBtn;
		System.Windows.Forms.Button RemoveActivityBtn;
		System.Windows.Forms.GroupBox ActGB;
		System.Windows.Forms.Button PreviewBtn;
		System.Windows.Forms.Button PrintBtn;
		System.Windows.Forms.MainMenu MainMenu;
		System.Windows.Forms.MenuItem FileMenuItem;
		System.Windows.Forms.MenuItem NewMenuItem;
		System.Windows.Forms.MenuItem OpenMenuItem;
		System.Windows.Forms.MenuItem SaveMenuItem;
		System.Windows.Forms.MenuItem Seperator1;
		System.Windows.Forms.MenuItem PrintMenuItem;
		System.Windows.Forms.MenuItem Seperator2;
		System.Windows.Forms.MenuItem ExitMenuItem;
		System.Windows.Forms.MenuItem OptionsMenuItem;
		System.Windows.Forms.Label ProjectNameLabel;
		System.Windows.Forms.Label NumActivitiesLabel;
		System.Windows.Forms.RadioButton defaultHeadingRadioBtn;
		System.Windows.Forms.RadioButton CustomHeadingRadioBtn;
		System.Windows.Forms.TextBox CustomHeadingTB;
		System.Windows.Forms.MenuItem Seperator3;

		/// <summary>
		/// Replaced by a new instance in FillEngine before each preview or print, so header changes
		/// made here by the heading handlers only last until then; FillEngine reapplies Heading.
		/// </summary>
		private PrintEngine _engine;
		private string Heading;
		private string SelectedActivity;
		private string SelectedCDVD;
		private int IntroTrackNum;
		private int ExitTrackNum;
		private int CurrentNumActivity;
		private System.Windows.Forms.Label CurrentNumActivitiesLabel;
		System.Windows.Forms.MenuItem PrintPreviewMenuItem;
		/// <summary>
		/// Holds Schedule objects in the order they were added. Adding, removing, resetting and
		/// opening all keep its Count equal to CurrentNumActivity.
		/// </summary>
		private System.Collections.ArrayList _SchedAct = new System.Collections.ArrayList();
		private FileStream output;
		private FileStream input;
		private System.Windows.Forms.Label PrjctName;
		private System.Windows.Forms.MenuItem AboutMenu;
		private System.Windows.Forms.MenuItem AboutMenuItem;

		/// <summary>
		/// reader is used only to open projects and gets the binder in the constructor; formatter
		/// writes projects and also reads the two list files, with no binder.
		/// </summary>
		BinaryFormatter reader = new BinaryFormatter();
		BinaryFormatter formatter = new BinaryFormatter();

		/// <summary>
		/// Set when an activity is added and cleared only by the New command, which uses it to
		/// decide whether to offer a save.
		/// </summary>
		private bool FileMod = false;
		private Option OptDlg = new Option();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ServiceS()
		{
			_engine = new PrintEngine();
			// The binder is set before any project can be opened, because reader is only used by
			// on_OpenSceduleClick.
			reader.Binder = new ScheduleBinder();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Heading = "Kid's Church Service Schedule";
			IntroTrackNum = 0;
			ExitTrackNum = 0;
			// Setting these texts fires the track TextChanged handlers, which do nothing; the
			// numbers are only parsed when an activity is added.
			this.TrackIntroTB.Text = "0";
			this.ExitTrackTB.Text = "0";
			CurrentNumActivity = 0;
			this.CurrentNumActivitiesLabel.Text = CurrentNumActivity.ToString();
			_engine.EHeading = Heading;
			_engine.CreateHeader();
			this.PrjctName.Text = "Untitled";

			ReloadLBs();

			// Selects the first item when a list has any, so the selected activity and CD/DVD
			// start non-empty; with an empty list the index is -1 and Text is empty.
			ActivityLB.SelectedIndex = ActivityLB.Items.Count > 0 ? 0 : -1;
			SelectedActivity = ActivityLB.Text;
			CDVDLB.SelectedIndex = CDVDLB.Items.Count > 0 ? 0 : -1;
			SelectedCDVD = CDVDLB.Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ServiceS));
			this.CurrentProjectGB = new System.Windows.Forms.GroupBox();
			this.PrjctName = new System.Windows.Forms.Label();
			this.CurrentNumActivitiesLabel = new System.Windows.Forms.Label();
			this.NumActivitiesLabel = new System.Windows.Forms.Label();
			this.ProjectNameLabel = new System.Windows.Forms.Label();
			this.HeadingGB = new System.Windows.Forms.GroupBox();
			this.CustomHeadingTB = new System.Windows.Forms.TextBox();
			this.CustomHeadingRadioBtn = new System.Windows.Forms.RadioButton();
			this.defaultHeadingRadioBtn = new System.Windows.Forms.RadioButton();
			this.ActivityLabel = new System.Windows.Forms.Label();
			this.ActivityLB = new System.Windows.Forms.ListBox();
			this.CDVDLabel = new System.Windows.Forms.Label();
			this.CDVDLB = new System.Windows.Forms.ListBox();
			this.IntroTrackLabel = new System.Windows.Forms.Label();
			this.ExitTrackLabel = new System.Windows.Forms.Label();
			this.TrackIntroTB = new System.Windows.Forms.TextBox();
			this.ExitTrackTB = new System.Windows.Forms.TextBox();
			this.AddActivitytoProjectBtn = new System.Windows.Forms.Button();
			this.RemoveActivityBtn = new System.Windows.Forms.Button();
			this.ActGB = new System.Windows.Forms.GroupBox();
			this.PreviewBtn = new System.Windows.Forms.Button();
			this.PrintBtn = new System.Windows.Forms.Button();
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.FileMenuItem = new System.Windows.Forms.MenuItem();
			this.NewMenuItem = new System.Windows.Forms.MenuItem();
			this.OpenMenuItem = new System.Windows.Forms.MenuItem();
			this.SaveMenuItem = new System.Windows.Forms.MenuItem();
			this.Seperator1 = new System.Windows.Forms.MenuItem();
			this.PrintPreviewMenuItem = new System.Windows.Forms.MenuItem();
			this.PrintMenuItem = new System.Windows.Forms.MenuItem();
			this.Seperator2 = new System.Windows.Forms.MenuItem();
			this.OptionsMenuItem = new System.Windows.Forms.MenuItem();
			this.Seperator3 = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.AboutMenu = new System.Windows.Forms.MenuItem();
			this.AboutMenuItem = new System.Windows.Forms.MenuItem();
			this.CurrentProjectGB.SuspendLayout();
			this.HeadingGB.SuspendLayout();
			this.SuspendLayout();
			// 
			// CurrentProjectGB
			// 
			this.CurrentProjectGB.BackColor = System.Drawing.Color.DarkKhaki;
			this.CurrentProjectGB.Controls.Add(this.PrjctName);
			this.CurrentProjectGB.Controls.Add(this.CurrentNumActivitiesLabel);
			this.CurrentProjectGB.Controls.Add(this.NumActivitiesLabel);
			this.CurrentProjectGB.Controls.Add(this.ProjectNameLabel);
			this.CurrentProjectGB.Location = new System.Drawing.Point(8, 8);
			this.CurrentProjectGB.Name = "CurrentProjectGB";
			this.CurrentProjectGB.Size = new System.Drawing.Size(512, 88);
			this.CurrentProjectGB.TabIndex = 3;
			this.CurrentProjectGB.TabStop = false;
			this.CurrentProjectGB.Text = "Current Project Information";
			// 
			// PrjctName
			// 
			this.PrjctName.Location = new System.Drawing.Point(88, 24);
			this.PrjctName.Name = "PrjctName";
			this.PrjctName.Size = new System.Drawing.Size(416, 16);
			this.PrjctName.TabIndex = 3;
			// 
			// CurrentNumActivitiesLabel
			// 
			this.CurrentNumActivitiesLabel.Location = new System.Drawing.Point(208, 56);
			this.CurrentNumActivitiesLabel.Name = "CurrentNumActivitiesLabel";
			this.CurrentNumActivitiesLabel.Size = new System.Drawing.Size(40, 16);
			this.CurrentNumActivitiesLabel.TabIndex = 2;
			// 
			// NumActivitiesLabel
			// 
			this.NumActivitiesLabel.Location = new System.Drawing.Point(8, 56);
			this.NumActivitiesLabel.Name = "NumActivitiesLabel";
			this.NumActivitiesLabel.Size = new System.Drawing.Size(200, 16);
			this.NumActivitiesLabel.TabIndex = 1;
			this.NumActivitiesLabel.Text = "Number of Activities Added to Project:";
			// 
			// ProjectNameLabel
			// 
			this.ProjectNameLabel.Location = new System.Drawing.Point(8, 24);
			this.ProjectNameLabel.Name = "ProjectNameLabel";
			this.ProjectNameLabel.Size = new System.Drawing.Size(80, 16);
			this.ProjectNameLabel.TabIndex = 0;
			this.ProjectNameLabel.Text = "Project Name:";
			// 
			// HeadingGB
			// 
			this.HeadingGB.BackColor = System.Drawing.Color.DarkKhaki;
			this.HeadingGB.Controls.Add(this.CustomHeadingTB);
			this.HeadingGB.Controls.Add(this.CustomHeadingRadioBtn);
			this.HeadingGB.Controls.Add(this.defaultHeadingRadioBtn);
			this.HeadingGB.Location = new System.Drawing.Point(8, 104);
			this.HeadingGB.Name = "HeadingGB";
			this.HeadingGB.Size = new System.Drawing.Size(512, 96);
			this.HeadingGB.TabIndex = 4;
			this.HeadingGB.TabStop = false;
			this.HeadingGB.Text = "Choose a Heading";
			// 
			// CustomHeadingTB
			// 
			this.CustomHeadingTB.BackColor = System.Drawing.Color.Khaki;
			this.CustomHeadingTB.Enabled = false;
			this.CustomHeadingTB.Location = new System.Drawing.Point(136, 56);
			this.CustomHeadingTB.Name = "CustomHeadingTB";
			this.CustomHeadingTB.Size = new System.Drawing.Size(184, 20);
			this.CustomHeadingTB.TabIndex = 2;
			this.CustomHeadingTB.Text = "Enter Custom Heading Here:";
			this.CustomHeadingTB.TextChanged += new System.EventHandler(this.on_TextChange);
			// 
			// CustomHeadingRadioBtn
			// 
			this.CustomHeadingRadioBtn.Location = new System.Drawing.Point(16, 56);
			this.CustomHeadingRadioBtn.Name = "CustomHeadingRadioBtn";
			this.CustomHeadingRadioBtn.Size = new System.Drawing.Size(112, 24);
			this.CustomHeadingRadioBtn.TabIndex = 1;
			this.CustomHeadingRadioBtn.Text = "Custom Heading:  ";
			this.CustomHeadingRadioBtn.CheckedChanged += new System.EventHandler(this.on_CustomHeadingClick);
			// 
			// defaultHeadingRadioBtn
			// 
			this.defaultHeadingRadioBtn.Checked = true;
			this.defaultHeadingRadioBtn.Location = new System.Drawing.Point(16, 24);
			this.defaultHeadingRadioBtn.Name = "defaultHeadingRadioBtn";
			this.defaultHeadingRadioBtn.Size = new System.Drawing.Size(288, 24);
			this.defaultHeadingRadioBtn.TabIndex = 0;
			this.defaultHeadingRadioBtn.TabStop = true;
			this.defaultHeadingRadioBtn.Text = "Default Heading: (\"Kid\'s Church Service Schedule\").";
			this.defaultHeadingRadioBtn.CheckedChanged += new System.EventHandler(this.on_DefaultHeadingChange);
			// 
			// ActivityLabel
			// 
			this.ActivityLabel.Location = new System.Drawing.Point(16, 224);
			this.ActivityLabel.Name = "ActivityLabel";
			this.ActivityLabel.Size = new System.Drawing.Size(112, 16);
			this.ActivityLabel.TabIndex = 5;
			this.ActivityLabel.Text = "Choose an Activity:";
			// 
			// ActivityLB
			// 
			this.ActivityLB.BackColor = System.Drawing.Color.Khaki;
			this.ActivityLB.Location = new System.Drawing.Point(16, 240);
			this.ActivityLB.Name = "ActivityLB";
			this.ActivityLB.Size = new System.Drawing.Size(144, 108);
			this.ActivityLB.TabIndex = 6;
			this.ActivityLB.SelectedIndexChanged += new System.EventHandler(this.on_ChangeActivitySelection);
			// 
			// CDVDLabel
			// 
			this.CDVDLabel.Location = new System.Drawing.Point(168, 224);
			this.CDVDLabel.Name = "CDVDLabel";
			this.CDVDLabel.Size = new System.Drawing.Size(104, 16);
			this.CDVDLabel.TabIndex = 7;
			this.CDVDLabel.Text = "Choose a CD/DVD:";
			// 
			// CDVDLB
			// 
			this.CDVDLB.BackColor = System.Drawing.Color.Khaki;
			this.CDVDLB.Location = new System.Drawing.Point(168, 240);
			this.CDVDLB.Name = "CDVDLB";
			this.CDVDLB.Size = new System.Drawing.Size(136, 108);
			this.CDVDLB.TabIndex = 8;
			this.CDVDLB.SelectedIndexChanged += new System.EventHandler(this.on_SelectedCDVDChange);
			// 
			// IntroTrackLabel
			// 
			this.IntroTrackLabel.Location = new System.Drawing.Point(320, 216);
			this.IntroTrackLabel.Name = "IntroTrackLabel";
			this.IntroTrackLabel.Size = new System.Drawing.Size(72, 16);
			this.IntroTrackLabel.TabIndex = 9;
			this.IntroTrackLabel.Text = "Intro Track #:";
			// 
			// ExitTrackLabel
			// 
			this.ExitTrackLabel.Location = new System.Drawing.Point(432, 216);
			this.ExitTrackLabel.Name = "ExitTrackLabel";
			this.ExitTrackLabel.Size = new System.Drawing.Size(80, 16);
			this.ExitTrackLabel.TabIndex = 10;
			this.ExitTrackLabel.Text = "Exit Track #:";
			// 
			// TrackIntroTB
			// 
			this.TrackIntroTB.BackColor = System.Drawing.Color.Khaki;
			this.TrackIntroTB.Location = new System.Drawing.Point(320, 240);
			this.TrackIntroTB.Name = "TrackIntroTB";
			this.TrackIntroTB.Size = new System.Drawing.Size(64, 20);
			this.TrackIntroTB.TabIndex = 11;
			this.TrackIntroTB.Text = "";
			this.TrackIntroTB.TextChanged += new System.EventHandler(this.on_IntroNumChange);
			// 
			// ExitTrackTB
			// 
			this.ExitTrackTB.BackColor = System.Drawing.Color.Khaki;
			this.ExitTrackTB.Location = new System.Drawing.Point(432, 240);
			this.ExitTrackTB.Name = "ExitTrackTB";
			this.ExitTrackTB.Size = new System.Drawing.Size(64, 20);
			this.ExitTrackTB.TabIndex = 12;
			this.ExitTrackTB.Text = "";
			this.ExitTrackTB.TextChanged += new System.EventHandler(this.on_ExitTrackChange);
			// 
			// AddActivitytoProjectBtn
			// 
			this.AddActivitytoProjectBtn.BackColor = System.Drawing.Color.Khaki;
			this.AddActivitytoProjectBtn.Location = new System.Drawing.Point(320, 280);
			this.AddActivitytoProjectBtn.Name = "AddActivitytoProjectBtn";
			this.AddActivitytoProjectBtn.Size = new System.Drawing.Size(192, 24);
			this.AddActivitytoProjectBtn.TabIndex = 13;
			this.AddActivitytoProjectBtn.Text = "Add Activity to Project";
			this.AddActivitytoProjectBtn.Click += new System.EventHandler(this.on_AddActivityClick);
			// 
			// RemoveActivityBtn
			// 
			this.RemoveActivityBtn.BackColor = System.Drawing.Color.Khaki;
			this.RemoveActivityBtn.Location = new System.Drawing.Point(320, 320);
			this.RemoveActivityBtn.Name = "RemoveActivityBtn";
			this.RemoveActivityBtn.Size = new System.Drawing.Size(192, 24);
			this.RemoveActivityBtn.TabIndex = 14;
			this.RemoveActivityBtn.Text = "Remove Previous Activity";
			this.RemoveActivityBtn.Click += new System.EventHandler(this.On_RemovePreviousClick);
			// 
			// ActGB
			// 
			this.ActGB.BackColor = System.Drawing.Color.DarkKhaki;
			this.ActGB.Location = new System.Drawing.Point(8, 200);
			this.ActGB.Name = "ActGB";
			this.ActGB.Size = new System.Drawing.Size(512, 160);
			this.ActGB.TabIndex = 15;
			this.ActGB.TabStop = false;
			this.ActGB.Text = "Activities";
			// 
			// PreviewBtn
			// 
			this.PreviewBtn.BackColor = System.Drawing.Color.Khaki;
			this.PreviewBtn.Location = new System.Drawing.Point(296, 368);
			this.PreviewBtn.Name = "PreviewBtn";
			this.PreviewBtn.Size = new System.Drawing.Size(104, 24);
			this.PreviewBtn.TabIndex = 16;
			this.PreviewBtn.Text = "Preview Schedule";
			this.PreviewBtn.Click += new System.EventHandler(this.on_ClickPreview);
			// 
			// PrintBtn
			// 
			this.PrintBtn.BackColor = System.Drawing.Color.Khaki;
			this.PrintBtn.Location = new System.Drawing.Point(408, 368);
			this.PrintBtn.Name = "PrintBtn";
			this.PrintBtn.Size = new System.Drawing.Size(104, 24);
			this.PrintBtn.TabIndex = 17;
			this.PrintBtn.Text = "Print Schedule";
			this.PrintBtn.Click += new System.EventHandler(this.on_PrintClick);
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.FileMenuItem,
                                                                                 this.AboutMenu});
			// 
			// FileMenuItem
			// 
			this.FileMenuItem.Index = 0;
			this.FileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.NewMenuItem,
																						 this.OpenMenuItem,
																						 this.SaveMenuItem,
																						 this.Seperator1,
																						 this.PrintPreviewMenuItem,
																						 this.PrintMenuItem,
																						 this.Seperator2,
																						 this.OptionsMenuItem,
																						 this.Seperator3,
																						 this.ExitMenuItem});
			this.FileMenuItem.Text = "&File";
			// 
			// NewMenuItem
			// 
			this.NewMenuItem.Index = 0;
			this.NewMenuItem.Text = "&New Schedule Project";
			this.NewMenuItem.Click += new System.EventHandler(this.on_NewScheduleClick);
			// 
			// OpenMenuItem
			// 
			this.OpenMenuItem.Index = 1;
			this.OpenMenuItem.Text = "&Open Schedule Project";
			this.OpenMenuItem.Click += new System.EventHandler(this.on_OpenSceduleClick);
			// 
			// SaveMenuItem
			// 
			this.SaveMenuItem.Index = 2;
			this.SaveMenuItem.Text = "&Save Schedule Project";
			this.SaveMenuItem.Click += new System.EventHandler(this.on_SaveClick);
			// 
			// Seperator1
			// 
			this.Seperator1.Index = 3;
			this.Seperator1.Text = "-";
			// 
			// PrintPreviewMenuItem
			// 
			this.PrintPreviewMenuItem.Index = 4;
			this.PrintPreviewMenuItem.Text = "P&rint Preview";
			this.PrintPreviewMenuItem.Click += new System.EventHandler(this.on_ClickPreview);
			// 
			// PrintMenuItem
			// 
			this.PrintMenuItem.Index = 5;
			this.PrintMenuItem.Text = "&Print Schedule";
			this.PrintMenuItem.Click += new System.EventHandler(this.on_PrintClick);
			// 
			// Seperator2
			// 
			this.Seperator2.Index = 6;
			this.Seperator2.Text = "-";
			// 
			// OptionsMenuItem
			// 
			this.OptionsMenuItem.Index = 7;
			this.OptionsMenuItem.Text = "&Options";
			this.OptionsMenuItem.Click += new System.EventHandler(this.on_OptionsClick);
			// 
			// Seperator3
			// 
			this.Seperator3.Index = 8;
			this.Seperator3.Text = "-";
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Index = 9;
			this.ExitMenuItem.Text = "&Exit";
			this.ExitMenuItem.Click += new System.EventHandler(this.on_ExitClick);
			// 
			// AboutMenu
			// 
			this.AboutMenu.Index = 1;
			this.AboutMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.AboutMenuItem});
			this.AboutMenu.Text = "&About";
			// 
			// AboutMenuItem
			// 
			this.AboutMenuItem.Index = 0;
			this.AboutMenuItem.Text = "About Scheduler";
			this.AboutMenuItem.Click += new System.EventHandler(this.on_AboutClick);
			// 
			// ServiceS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkKhaki;
			this.ClientSize = new System.Drawing.Size(528, 407);
			this.Controls.Add(this.PrintBtn);
			this.Controls.Add(this.PreviewBtn);
			this.Controls.Add(this.RemoveActivityBtn);
			this.Controls.Add(this.AddActivitytoProjectBtn);
			this.Controls.Add(this.ExitTrackTB);
			this.Controls.Add(this.TrackIntroTB);
			this.Controls.Add(this.ExitTrackLabel);
			this.Controls.Add(this.IntroTrackLabel);
			this.Controls.Add(this.CDVDLB);
			this.Controls.Add(this.CDVDLabel);
			this.Controls.Add(this.ActivityLB);
			this.Controls.Add(this.ActivityLabel);
			this.Controls.Add(this.HeadingGB);
			this.Controls.Add(this.CurrentProjectGB);
			this.Controls.Add(this.ActGB);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 100);
			this.MaximizeBox = false;
			this.Menu = this.MainMenu;
			this.Name = "ServiceS";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Service Scheduler ";
			this.CurrentProjectGB.ResumeLayout(false);
			this.HeadingGB.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new ServiceS());
		}

		private void on_ClickPreview(object sender, System.EventArgs e)
		{
			FillEngine();
			_engine.ShowPreview();
		}

		/// <summary>
		/// Disposes the old engine and builds a new one from Heading and every Schedule in list
		/// order. This way a removed entry never needs undoing on the engine side.
		/// </summary>
		private void FillEngine()
		{
			_engine.Dispose();
			_engine = new PrintEngine();
			_engine.EHeading = Heading;
			_engine.CreateHeader();
			foreach (Schedule temp in _SchedAct)
			{
				_engine.AddPrintObject(temp);
			}
		}

		/// <summary>
		/// Wired to CheckedChanged, so it runs both when this button becomes checked and when it
		/// becomes unchecked; either way it enables the box and takes its text as the heading.
		/// </summary>
		private void on_CustomHeadingClick(object sender, System.EventArgs e)
		{
			Heading = CustomHeadingTB.Text;
			CustomHeadingTB.Enabled = true;
			_engine.EHeading = Heading;
			_engine.CreateHeader();
		}

		/// <summary>
		/// Also runs on either direction of CheckedChanged, restoring the fixed heading and
		/// disabling the custom text box.
		/// </summary>
		private void on_DefaultHeadingChange(object sender, System.EventArgs e)
		{
			Heading = "Kid's Church Service Schedule";
			CustomHeadingTB.Enabled = false;
			_engine.EHeading = Heading;
			_engine.CreateHeader();
	
		}

		/// <summary>
		/// Also fires when ResetAll writes the placeholder text, so Heading briefly becomes that
		/// text until ResetAll overwrites it on its next line.
		/// </summary>
		private void on_TextChange(object sender, System.EventArgs e)
		{
			Heading = CustomHeadingTB.Text;
			_engine.EHeading = Heading;
			_engine.CreateHeader();
		}

		private void on_ChangeActivitySelection(object sender, System.EventArgs e)
		{
			SelectedActivity = ActivityLB.Text;
		}

		private void on_SelectedCDVDChange(object sender, System.EventArgs e)
		{
			SelectedCDVD = CDVDLB.Text;
		}

		private void on_IntroNumChange(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Both boxes are parsed before anything changes. Input such as "3a" or an empty box throws
		/// FormatException; the offending box is cleared and nothing is added or counted.
		/// </summary>
		private void on_AddActivityClick(object sender, System.EventArgs e)
		{
			SelectedActivity = ActivityLB.Text;
			SelectedCDVD = CDVDLB.Text;
			try 
			{
				IntroTrackNum = int.Parse(TrackIntroTB.Text);
			}
			catch (System.FormatException)
			{
				System.Windows.Forms.MessageBox.Show("Tracks can only consist of Numbers.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.TrackIntroTB.Text = "";
				return;
			}
			try
			{
				ExitTrackNum = int.Parse(ExitTrackTB.Text);
			}
			catch (System.FormatException)
			{
				System.Windows.Forms.MessageBox.Show("Tracks can only consist of Numbers.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.ExitTrackTB.Text = "";
				return;
			}
			FileMod = true;
			CurrentNumActivity += 1;
			this.CurrentNumActivitiesLabel.Text =  CurrentNumActivity.ToString();

			Schedule temp = new Schedule();

			temp.Activity = this.SelectedActivity;
			temp.CDVD = this.SelectedCDVD;
			temp.TrackIntro = this.IntroTrackNum.ToString();
			temp.TrackExit = this.ExitTrackNum.ToString();
			temp.Heading = "";

			// Taken from the label after the increment, so it is the 1-based position as text.
			// With two entries already present, the third gets "3"; after removing the last entry,
			// the next add reuses its number.
			temp.count = this.CurrentNumActivitiesLabel.Text;

			_SchedAct.Add(temp);
		}


		private void on_ExitTrackChange(object sender, System.EventArgs e)
		{
		}

		private void on_ExitClick(object sender, System.EventArgs e)
		{
			Close();

		}

		/// <summary>
		/// Returns the form to its startup state and empties the list. Checking the default radio
		/// button triggers the heading handlers. FileMod is left for the caller to clear.
		/// </summary>
		private void ResetAll()
		{
			CustomHeadingTB.Text = "Enter Custom Heading Here:";
			Heading = "Kid's Church Service Schedule";
			CustomHeadingTB.Enabled = false;
			defaultHeadingRadioBtn.Checked = true;
			_engine.EHeading = Heading;
			_engine.CreateHeader();

			ActivityLB.SelectedIndex = ActivityLB.Items.Count > 0 ? 0 : -1;
			SelectedActivity = ActivityLB.Text;
			CDVDLB.SelectedIndex = CDVDLB.Items.Count > 0 ? 0 : -1;
			SelectedCDVD = CDVDLB.Text;

			IntroTrackNum = 0;
			ExitTrackNum = 0;
			this.TrackIntroTB.Text = "0";
			this.ExitTrackTB.Text = "0";
			CurrentNumActivity = 0;
			this.CurrentNumActivitiesLabel.Text = CurrentNumActivity.ToString();
			_SchedAct.RemoveRange(0, _SchedAct.Count);
			this.PrjctName.Text = "Untitled";
		}

		private void on_NewScheduleClick(object sender, System.EventArgs e)
		{
			// clean out all of the current stuff and start a new project
			if(FileMod)
			{
				if (System.Windows.Forms.MessageBox.Show("Would you like to Save the current Schedule?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// The reset below runs whether the save finishes, fails or is cancelled in its
					// dialog.
					on_SaveClick(sender, e);
				}
				ResetAll();
			}
			else
			{
				//if file mod is false, go ahead and reset all the info.
				ResetAll();
			}

			FileMod = false;
		}

		private void on_PrintClick(object sender, System.EventArgs e)
		{
			FillEngine();
			_engine.ShowPrintDialog();
		}

		/// <summary>
		/// Removes only the most recently added entry. The counter check keeps RemoveAt from being
		/// called with -1 on an empty list.
		/// </summary>
		private void On_RemovePreviousClick(object sender, System.EventArgs e)
		{
			if(CurrentNumActivity >= 1)
			{
				_SchedAct.RemoveAt(_SchedAct.Count - 1);
				CurrentNumActivity -= 1;
				CurrentNumActivitiesLabel.Text = CurrentNumActivity.ToString();
			}
			else
			{
				MessageBox.Show("There are no Activities to Remove!.","Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The write order (heading, count, then each Schedule) must match the read order in
		/// on_OpenSceduleClick, or opening will cast the wrong objects.
		/// </summary>
		private void on_SaveClick(object sender, System.EventArgs e)
		{
			SaveFileDialog savedlg = new SaveFileDialog();
			DialogResult result = savedlg.ShowDialog();
			savedlg.CheckFileExists = false;
			if(result == DialogResult.Cancel) 
			{ 
				return; 
			}
			string outfile = savedlg.FileName;
			if(outfile == "" || outfile == null)
			{
				MessageBox.Show( "Invalid File Name", "Error",MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			else
			{
				try
				{
					// The project name label is updated before writing starts.
					this.PrjctName.Text = outfile;
					output = new FileStream(outfile, FileMode.OpenOrCreate, FileAccess.Write);
					formatter.Serialize(output , Heading);

					formatter.Serialize(output, _SchedAct.Count);
					foreach (Schedule temp2 in _SchedAct)
					{
						formatter.Serialize(output, temp2);
					}
				}
				catch (FileNotFoundException)
				{
					MessageBox.Show("File Does Not Exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (SerializationException)
				{
					MessageBox.Show("Error Writing to File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (FormatException)
				{
					MessageBox.Show("Invalid Format", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (IOException)
				{
					MessageBox.Show("Error Writing to File", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Runs after both branches and closes the stream whether writing succeeded or a listed
			// exception was caught.
			try
			{
				if (output != null)
				{
					output.Close();
				}
			}
			catch (IOException)
			{
				MessageBox.Show("Cannot close file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void on_OpenSceduleClick(object sender, System.EventArgs e)
		{
			OpenFileDialog opendlg = new OpenFileDialog();
			DialogResult result = opendlg.ShowDialog();
			if(result == DialogResult.Cancel) 
			{ 
				return; 
			}
			string filename = opendlg.FileName;
			if(filename == "" || filename == null)
			{
				MessageBox.Show( "Invalid File Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			this.PrjctName.Text = filename;
			input = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite);
			// The list is cleared before reading; on any failure, ResetAll below leaves an empty,
			// untitled project.
			_SchedAct.Clear();
			try 
			{
				// The loaded heading goes only into the field. The radio buttons and custom text
				// box keep their current state, and FillEngine uses this value at the next preview
				// or print.
				Heading = (string)reader.Deserialize(input);
				int num = (int)reader.Deserialize(input);
				// The counter is set from the stored count before the entries are read, so it
				// matches the list once the loop finishes.
				CurrentNumActivity = num;
				this.CurrentNumActivitiesLabel.Text = num.ToString();
				for (int x = 0; x < num; x++)
				{
					_SchedAct.Add((Schedule)reader.Deserialize(input));
				}
				input.Close();
			}
			catch (Exception)
			{
				MessageBox.Show("Serialization error while opening file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				ResetAll();
				input.Close();

			}
		}

		private void on_OptionsClick(object sender, System.EventArgs e)
		{
			// The two list files are reloaded only when the dialog returns Cancel.
			DialogResult result = OptDlg.ShowDialog();
			if(result == DialogResult.Cancel)
			{
				ReloadLBs();
			}
		}

		/// <summary>
		/// Each file holds an int count followed by that many strings. A list is cleared only after
		/// its count has been read. If the second file fails, the activity list keeps its new
		/// contents while the CD/DVD list is unchanged.
		/// </summary>
		private void ReloadLBs()
		{
			FileStream input = null;
			try
			{
				input = new FileStream("C:/Program Files/Example Studio/Scheduler/Scheduler/ACT.dat", FileMode.Open, FileAccess.Read);
				int Numinlist;
				Numinlist = (int)formatter.Deserialize(input);
				this.ActivityLB.Items.Clear();
				for (int x = 0; x < Numinlist; x++)
				{
					this.ActivityLB.Items.Add((string)formatter.Deserialize(input));
				}
				input.Close();

				input = new FileStream("C:/Program Files/Example Studio/Scheduler/Scheduler/CDVD.dat", FileMode.Open, FileAccess.Read);
				int Numincd;
				Numincd = (int)formatter.Deserialize(input);
				this.CDVDLB.Items.Clear();
				for (int x = 0; x < Numincd; x++)
				{
					this.CDVDLB.Items.Add((string)formatter.Deserialize(input));
				}
				input.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Cannot read the activity and CD/DVD lists: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Closes whichever stream is still open after an exception; calling Close again on
				// a stream that is already closed has no effect.
				if (input != null)
				{
					input.Close();
				}
			}
		}

		private void on_AboutClick(object sender, System.EventArgs e)
		{
			MessageBox.Show("Scheduler Created By: Sam Example\nExample Studio\ncontact@studio.example", "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
