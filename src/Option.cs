/*
 * Loads two name lists from binary files into list boxes when the form is built, and lets the user
 * add the typed name to either list or remove its selected entry. Every add or remove rewrites
 * that list's whole file at once, so file and list box match after each change. Each file holds an
 * item count followed by that many strings, serialized back to back through the shared formatter,
 * and ReadList and WriteList must keep that order.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace ServiceSchedular
{
	/// <summary>
	/// Edits the activity and CD/DVD lists that the main window reads from ACT.dat and CDVD.dat.
	/// </summary>
	public class Option : System.Windows.Forms.Form
	{
		System.Windows.Forms.Label ActivityLabel;
		System.Windows.Forms.ListBox ActivityLB;
		System.Windows.Forms.Label CDVDLabel;
		System.Windows.Forms.ListBox CDVDLB;
		System.Windows.Forms.Label NameLabel;
		System.Windows.Forms.TextBox NameTB;
		System.Windows.Forms.Button AddActivityBtn;
		System.Windows.Forms.Button AddCDVDBtn;
		System.Windows.Forms.Button RemoveActivityBtn;
		System.Windows.Forms.Button RemoveCDVDBtn;
		System.Windows.Forms.Button CloseBtn;

		private const string ActFile = "C:/Program Files/Example Studio/Scheduler/Scheduler/ACT.dat";
		private const string CDVDFile = "C:/Program Files/Example Studio/Scheduler/Scheduler/CDVD.dat";

		/// <summary>
		/// Shared by ReadList and WriteList; the count-then-strings layout holds only while both
		/// use the same serialization.
		/// </summary>
		BinaryFormatter formatter = new BinaryFormatter();

		public Option()
		{
			InitializeComponent();

			// Lists are read after InitializeComponent, since the list boxes must exist to receive
			// items.
			ReadList(ActivityLB, ActFile);
			ReadList(CDVDLB, CDVDFile);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.ActivityLabel = new System.Windows.Forms.Label();
			this.ActivityLB = new System.Windows.Forms.ListBox();
			this.CDVDLabel = new System.Windows.Forms.Label();
			this.CDVDLB = new System.Windows.Forms.ListBox();
			this.NameLabel = new System.Windows.Forms.Label();
			this.NameTB = new System.Windows.Forms.TextBox();
			this.AddActivityBtn = new System.Windows.Forms.Button();
			this.AddCDVDBtn = new System.Windows.Forms.Button();
			this.RemoveActivityBtn = new System.Windows.Forms.Button();
			this.RemoveCDVDBtn = new System.Windows.Forms.Button();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ActivityLabel
			// 
			this.ActivityLabel.Location = new System.Drawing.Point(16, 16);
			this.ActivityLabel.Name = "ActivityLabel";
			this.ActivityLabel.Size = new System.Drawing.Size(144, 16);
			this.ActivityLabel.TabIndex = 0;
			this.ActivityLabel.Text = "Activities:";
			// 
			// ActivityLB
			// 
			this.ActivityLB.BackColor = System.Drawing.Color.Khaki;
			this.ActivityLB.Location = new System.Drawing.Point(16, 32);
			this.ActivityLB.Name = "ActivityLB";
			this.ActivityLB.Size = new System.Drawing.Size(144, 134);
			this.ActivityLB.TabIndex = 1;
			// 
			// CDVDLabel
			// 
			this.CDVDLabel.Location = new System.Drawing.Point(176, 16);
			this.CDVDLabel.Name = "CDVDLabel";
			this.CDVDLabel.Size = new System.Drawing.Size(144, 16);
			this.CDVDLabel.TabIndex = 2;
			this.CDVDLabel.Text = "CDs/DVDs:";
			// 
			// CDVDLB
			// 
			this.CDVDLB.BackColor = System.Drawing.Color.Khaki;
			this.CDVDLB.Location = new System.Drawing.Point(176, 32);
			this.CDVDLB.Name = "CDVDLB";
			this.CDVDLB.Size = new System.Drawing.Size(144, 134);
			this.CDVDLB.TabIndex = 3;
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(16, 184);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(40, 16);
			this.NameLabel.TabIndex = 4;
			this.NameLabel.Text = "Name:";
			// 
			// NameTB
			// 
			this.NameTB.BackColor = System.Drawing.Color.Khaki;
			this.NameTB.Location = new System.Drawing.Point(56, 182);
			this.NameTB.Name = "NameTB";
			this.NameTB.Size = new System.Drawing.Size(264, 20);
			this.NameTB.TabIndex = 5;
			this.NameTB.Text = "";
			// 
			// AddActivityBtn
			// 
			this.AddActivityBtn.BackColor = System.Drawing.Color.Khaki;
			this.AddActivityBtn.Location = new System.Drawing.Point(16, 216);
			this.AddActivityBtn.Name = "AddActivityBtn";
			this.AddActivityBtn.Size = new System.Drawing.Size(144, 24);
			this.AddActivityBtn.TabIndex = 6;
			this.AddActivityBtn.Text = "Add Activity";
			this.AddActivityBtn.Click += new System.EventHandler(this.on_AddActivityClick);
			// 
			// AddCDVDBtn
			// 
			this.AddCDVDBtn.BackColor = System.Drawing.Color.Khaki;
			this.AddCDVDBtn.Location = new System.Drawing.Point(176, 216);
			this.AddCDVDBtn.Name = "AddCDVDBtn";
			this.AddCDVDBtn.Size = new System.Drawing.Size(144, 24);
			this.AddCDVDBtn.TabIndex = 7;
			this.AddCDVDBtn.Text = "Add CD/DVD";
			this.AddCDVDBtn.Click += new System.EventHandler(this.on_AddCDVDClick);
			// 
			// RemoveActivityBtn
			// 
			this.RemoveActivityBtn.BackColor = System.Drawing.Color.Khaki;
			this.RemoveActivityBtn.Location = new System.Drawing.Point(16, 248);
			this.RemoveActivityBtn.Name = "RemoveActivityBtn";
			this.RemoveActivityBtn.Size = new System.Drawing.Size(144, 24);
			this.RemoveActivityBtn.TabIndex = 8;
			this.RemoveActivityBtn.Text = "Remove Selected Activity";
			this.RemoveActivityBtn.Click += new System.EventHandler(this.on_RemoveActivityClick);
			// 
			// RemoveCDVDBtn
			// 
			this.RemoveCDVDBtn.BackColor = System.Drawing.Color.Khaki;
			this.RemoveCDVDBtn.Location = new System.Drawing.Point(176, 248);
			this.RemoveCDVDBtn.Name = "RemoveCDVDBtn";
			this.RemoveCDVDBtn.Size = new System.Drawing.Size(144, 24);
			this.RemoveCDVDBtn.TabIndex = 9;
			this.RemoveCDVDBtn.Text = "Remove Selected CD/DVD";
			this.RemoveCDVDBtn.Click += new System.EventHandler(this.on_RemoveCDVDClick);
			// 
			// CloseBtn
			// 
			this.CloseBtn.BackColor = System.Drawing.Color.Khaki;
			this.CloseBtn.Location = new System.Drawing.Point(216, 288);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.Size = new System.Drawing.Size(104, 24);
			this.CloseBtn.TabIndex = 10;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.on_CloseClick);
			// 
			// Option
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.DarkKhaki;
			this.ClientSize = new System.Drawing.Size(336, 327);
			this.Controls.Add(this.CloseBtn);
			this.Controls.Add(this.RemoveCDVDBtn);
			this.Controls.Add(this.RemoveActivityBtn);
			this.Controls.Add(this.AddCDVDBtn);
			this.Controls.Add(this.AddActivityBtn);
			this.Controls.Add(this.NameTB);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.CDVDLB);
			this.Controls.Add(this.CDVDLabel);
			this.Controls.Add(this.ActivityLB);
			this.Controls.Add(this.ActivityLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Option";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);

		}
		#endregion

		private void on_AddActivityClick(object sender, System.EventArgs e)
		{
			AddName(ActivityLB, ActFile);
		}

		private void on_AddCDVDClick(object sender, System.EventArgs e)
		{
			AddName(CDVDLB, CDVDFile);
		}

		private void on_RemoveActivityClick(object sender, System.EventArgs e)
		{
			RemoveSelected(ActivityLB, ActFile);
		}

		private void on_RemoveCDVDClick(object sender, System.EventArgs e)
		{
			RemoveSelected(CDVDLB, CDVDFile);
		}

		private void on_CloseClick(object sender, System.EventArgs e)
		{
			// a modal form closed this way returns DialogResult.Cancel, on which the main window reloads its lists
			Close();
		}

		private void AddName(ListBox list, string file)
		{
			// Whitespace-only input counts as empty, and the trimmed text is what gets stored, so
			// "  Songs " is added as "Songs".
			if (NameTB.Text.Trim() == "")
			{
				MessageBox.Show("Enter a name to add.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			list.Items.Add(NameTB.Text.Trim());
			NameTB.Text = "";
			WriteList(list, file);
		}

		private void RemoveSelected(ListBox list, string file)
		{
			// This check comes before the selection check, so a one-item list shows the error even
			// when nothing is selected.
			if (list.Items.Count == 1)
			{
				MessageBox.Show("A list cannot be left empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (list.SelectedIndex >= 0)
			{
				list.Items.RemoveAt(list.SelectedIndex);
				WriteList(list, file);
			}
		}

		private void ReadList(ListBox list, string file)
		{
			// a list that cannot be read stays empty (the main window says so); adding to it writes the file anew
			try
			{
				using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read))
				{
					// For a list of three names the stream holds 3, then the three strings in list
					// order.
					int num = (int)formatter.Deserialize(input);
					for (int x = 0; x < num; x++)
					{
						list.Items.Add((string)formatter.Deserialize(input));
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void WriteList(ListBox list, string file)
		{
			// FileMode.Create truncates an existing file, so the list is rewritten whole rather
			// than appended to.
			FileStream output = new FileStream(file, FileMode.Create, FileAccess.Write);
			formatter.Serialize(output, list.Items.Count);
			foreach (string item in list.Items)
			{
				formatter.Serialize(output, item);
			}
			output.Close();
		}
	}
}
