/*
 * Exercises the main window and the options dialog through their private fields, reached by
 * reflection, and through their buttons and menu items. Dialogs that block the test thread are
 * answered by a WinForms timer, whose ticks run on the same thread's message loop while the modal
 * dialog is open. xUnit builds a new instance per test, so the two list files are read before each
 * test and written back in Dispose, leaving them as found even when a test changes or deletes
 * them.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace ServiceSchedular.Tests
{
	// Drives the main window as Main creates it; each modal dialog that a job opens is answered from a timer.
	public class SchedulerTests : IDisposable
	{
		const string Lists = "C:/Program Files/Example Studio/Scheduler/Scheduler/";
		/// <summary>
		/// Field initializers run in textual order, so both files are copied before the form below
		/// is built and reads them.
		/// </summary>
		readonly byte[] _act = File.ReadAllBytes(Lists + "ACT.dat");
		readonly byte[] _cdvd = File.ReadAllBytes(Lists + "CDVD.dat");
		readonly ServiceS _form = new ServiceS();
		readonly ArrayList _captions = new ArrayList();

		public SchedulerTests()
		{
			_form.Show();
		}

		public void Dispose()
		{
			_form.Dispose();
			File.WriteAllBytes(Lists + "ACT.dat", _act);
			File.WriteAllBytes(Lists + "CDVD.dat", _cdvd);
		}

		static object Get(object owner, string field)
		{
			// Only non-public instance fields are found; an unknown name makes GetField return
			// null and the GetValue call then throws.
			return owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		static Control Ctl(object owner, string field)
		{
			return (Control)Get(owner, field);
		}

		void Click(string field)
		{
			object item = Get(_form, field);
			// Menu items are not controls, so they take their own PerformClick path.
			if (item is MenuItem) ((MenuItem)item).PerformClick(); else ((Button)item).PerformClick();
		}

		// Runs action; each modal form that opens meanwhile goes, in turn, to the next answer. Captions are kept.
		void Answer(Action action, params Action<Form>[] answers)
		{
			int next = 0;
			Form last = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			// Each tick answers at most one form; last keeps a dialog that is still closing from
			// being answered twice.
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					// Modal is true only for forms shown with ShowDialog, which leaves out the
					// main window.
					if (f.Modal && f.Visible && f != last && next < answers.Length)
					{
						last = f;
						_captions.Add(f.Text);
						answers[next++](f);
						return;
					}
				}
			};
			timer.Start();
			// The action blocks inside the modal loop until answered; the timer stops even if the
			// action throws, so it cannot answer a later dialog.
			try { action(); } finally { timer.Stop(); }
			// Every answer must have been used, so a dialog that failed to appear fails the test.
			Assert.Equal(answers.Length, next);
		}

		static Action<Form> Press(string text)
		{
			return delegate(Form f) { Find(f, text).PerformClick(); };
		}

		static Button Find(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				// Mnemonic ampersands are stripped, so a button captioned "&OK" matches "OK".
				if (c is Button && c.Text.Replace("&", "") == text) return (Button)c;
				// The search goes depth first into nested containers.
				Button found = Find(c, text);
				if (found != null) return found;
			}
			return null;
		}

		// Answers a file dialog: types the path into its file name box and presses its button.
		static Action<Form> FileAs(string path, string button)
		{
			return delegate(Form f)
			{
				foreach (Control c in f.Controls)
					if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList) c.Text = path;
				Find(f, button).PerformClick();
			};
		}

		// A path where no file is yet, so that the save dialog asks nothing more.
		static string NewPath()
		{
			string path = Path.GetTempFileName();
			// GetTempFileName creates an empty file; deleting it leaves a unique name with nothing
			// behind it.
			File.Delete(path);
			return path;
		}

		void AddActivity(int activity, int cdvd, string intro, string exit)
		{
			((ListBox)Ctl(_form, "ActivityLB")).SelectedIndex = activity;
			((ListBox)Ctl(_form, "CDVDLB")).SelectedIndex = cdvd;
			Ctl(_form, "TrackIntroTB").Text = intro;
			Ctl(_form, "ExitTrackTB").Text = exit;
			Click("AddActivitytoProjectBtn");
		}

		ArrayList Activities()
		{
			return (ArrayList)Get(_form, "_SchedAct");
		}

		string Count()
		{
			return Ctl(_form, "CurrentNumActivitiesLabel").Text;
		}

		// Has the engine print with no printer output, counting its pages in pages[0].
		static int[] CountPages(PrintEngine engine)
		{
			int[] pages = new int[1];
			// PreviewPrintController renders pages into images instead of a printer, while
			// PrintPage still fires once per page.
			engine.PrintController = new PreviewPrintController();
			// The count sits in an array so the delegate and the caller share it after this method
			// returns.
			engine.PrintPage += delegate { pages[0]++; };
			return pages;
		}

		PrintEngine Engine()
		{
			return (PrintEngine)Get(_form, "_engine");
		}

		[Fact]
		public void StartFillsListsWithDefaults()
		{
			Assert.NotNull(_form.Icon);
			Assert.True(((ListBox)Ctl(_form, "ActivityLB")).Items.Count > 0);
			Assert.Equal(0, ((ListBox)Ctl(_form, "CDVDLB")).SelectedIndex);
			Assert.True(((RadioButton)Ctl(_form, "defaultHeadingRadioBtn")).Checked);
			Assert.Equal("Untitled", Ctl(_form, "PrjctName").Text);
			Assert.Equal("0", Count());

			File.Delete(Lists + "ACT.dat");
			ServiceS next = null;
			// A second window built while ACT.dat is gone shows one error box and starts with an
			// empty activity list.
			Answer(delegate { next = new ServiceS(); }, Press("OK"));
			Assert.Equal("Error", _captions[0]);
			Assert.Empty(((ListBox)Ctl(next, "ActivityLB")).Items);
			next.Dispose();
		}

		[Fact]
		public void ChosenHeadingIsWhatPrints()
		{
			((RadioButton)Ctl(_form, "CustomHeadingRadioBtn")).Checked = true;
			Ctl(_form, "CustomHeadingTB").Text = "Easter Sunday";
			Answer(delegate { Click("PreviewBtn"); }, Press("Close"));
			Assert.Equal("Easter Sunday", Engine().EHeading);
			((RadioButton)Ctl(_form, "defaultHeadingRadioBtn")).Checked = true;
			Assert.False(Ctl(_form, "CustomHeadingTB").Enabled);
			Assert.Equal("Kid's Church Service Schedule", Engine().EHeading);
		}

		[Fact]
		public void AddActivityAndRefuseNonNumberTrack()
		{
			AddActivity(2, 1, "3", "7");
			Schedule added = (Schedule)Activities()[0];
			Assert.Equal(((ListBox)Ctl(_form, "ActivityLB")).Items[2], added.Activity);
			Assert.Equal(((ListBox)Ctl(_form, "CDVDLB")).Items[1], added.CDVD);
			Assert.Equal("3", added.TrackIntro);
			Assert.Equal("7", added.TrackExit);
			Assert.Equal("1", Count());

			// A non-numeric intro track raises one error box, clears the intro box and adds
			// nothing.
			Answer(delegate { AddActivity(0, 0, "three", "7"); }, Press("OK"));
			Assert.Equal("Error", _captions[0]);
			Assert.Equal("", Ctl(_form, "TrackIntroTB").Text);
			Assert.Single(Activities());
			Assert.Equal("1", Count());
		}

		[Fact]
		public void RemovePreviousUntilNoneLeft()
		{
			AddActivity(0, 0, "1", "2");
			AddActivity(1, 0, "3", "4");
			Click("RemoveActivityBtn");
			Assert.Single(Activities());
			Assert.Equal("1", ((Schedule)Activities()[0]).TrackIntro);
			Click("RemoveActivityBtn");
			// The third removal finds the schedule empty, so it raises an error and the count
			// stays 0.
			Answer(delegate { Click("RemoveActivityBtn"); }, Press("OK"));
			Assert.Equal("Error", _captions[0]);
			Assert.Equal("0", Count());
		}

		[Fact]
		public void PreviewFromButtonAndMenuShowsEveryActivity()
		{
			AddActivity(0, 0, "1", "2");
			AddActivity(1, 1, "3", "4");
			AddActivity(2, 2, "5", "6");
			Answer(delegate { Click("PrintPreviewMenuItem"); }, Press("Close"));
			Answer(delegate { Click("PreviewBtn"); }, Press("Close"));
			int[] pages = CountPages(Engine());
			Engine().Print();
			// Three activities fit on one page, and the index stopping at 3 shows all three
			// elements were drawn.
			Assert.Equal(1, pages[0]);
			Assert.Equal(3, (int)Get(Engine(), "_printIndex"));
		}

		[Fact]
		public void PrintTakesScheduleAsItStandsAndPages()
		{
			for (int x = 0; x < 30; x++) AddActivity(0, 0, "1", "2");
			int[] pages = null;
			// The page counter is hooked before OK is pressed, because OK starts printing at once.
			Answer(delegate { Click("PrintBtn"); }, delegate(Form f)
			{
				pages = CountPages(Engine());
				Find(f, "OK").PerformClick();
			});
			Assert.True(pages[0] > 1);
			Assert.Equal(30, (int)Get(Engine(), "_printIndex"));
			// _pageNum keeps its last value after printing, so the token now reads as the final
			// page number.
			Assert.Equal("Page " + pages[0], Engine().ReplaceTokens("Page [pagenum]"));
		}

		[Fact]
		public void SaveWritesHeadingAndActivities()
		{
			string path = NewPath();
			AddActivity(1, 1, "3", "4");
			Answer(delegate { Click("SaveMenuItem"); }, FileAs(path, "Save"));
			Assert.Equal(path, Ctl(_form, "PrjctName").Text);
			using (FileStream input = File.OpenRead(path))
			{
				BinaryFormatter reader = new BinaryFormatter();
				// The saved stream holds the heading, then the activity count, then each Schedule.
				Assert.Equal("Kid's Church Service Schedule", reader.Deserialize(input));
				Assert.Equal(1, reader.Deserialize(input));
				Assert.Equal("4", ((Schedule)reader.Deserialize(input)).TrackExit);
			}
			File.Delete(path);
		}

		[Fact]
		public void OpenRestoresSavedProjectAndResetsOnOtherFiles()
		{
			string path = NewPath();
			AddActivity(2, 1, "5", "6");
			Answer(delegate { Click("SaveMenuItem"); }, FileAs(path, "Save"));
			Answer(delegate { Click("NewMenuItem"); }, Press("No"));
			Answer(delegate { Click("OpenMenuItem"); }, FileAs(path, "Open"));
			Assert.Equal("1", Count());
			Assert.Equal("5", ((Schedule)Activities()[0]).TrackIntro);
			Assert.Equal(path, Ctl(_form, "PrjctName").Text);

			File.WriteAllText(path, "not a schedule");
			// Captions accumulate across Answer calls: the save, New and Open dialogs and this
			// second Open dialog take entries 0 to 3, so the error box is entry 4.
			Answer(delegate { Click("OpenMenuItem"); }, FileAs(path, "Open"), Press("OK"));
			Assert.Equal("Error", _captions[4]);
			Assert.Equal("Untitled", Ctl(_form, "PrjctName").Text);
			Assert.Empty(Activities());
			File.Delete(path);
		}

		[Fact]
		public void NewOffersSaveThenResets()
		{
			string path = NewPath();
			((RadioButton)Ctl(_form, "CustomHeadingRadioBtn")).Checked = true;
			AddActivity(1, 1, "3", "4");
			// New first asks whether to save; Yes leads to a save dialog, and the form resets
			// afterwards.
			Answer(delegate { Click("NewMenuItem"); }, Press("Yes"), FileAs(path, "Save"));
			Assert.True(File.Exists(path));
			Assert.Empty(Activities());
			Assert.Equal("0", Count());
			Assert.True(((RadioButton)Ctl(_form, "defaultHeadingRadioBtn")).Checked);
			Assert.Equal("Untitled", Ctl(_form, "PrjctName").Text);
			File.Delete(path);

			((RadioButton)Ctl(_form, "CustomHeadingRadioBtn")).Checked = true;
			Ctl(_form, "CustomHeadingTB").Text = "Easter Sunday";
			((RadioButton)Ctl(_form, "defaultHeadingRadioBtn")).Checked = true;
			// After switching back to the default heading, New leaves the engine with the default
			// heading rather than the typed one.
			Click("NewMenuItem");
			Assert.Equal("Kid's Church Service Schedule", Engine().EHeading);
		}

		[Fact]
		public void OptionsEditListsForNowAndNextStart()
		{
			ListBox activities = (ListBox)Ctl(_form, "ActivityLB");
			object removed = activities.Items[0];
			Answer(delegate { Click("OptionsMenuItem"); }, delegate(Form f)
			{
				Ctl(f, "NameTB").Text = "Puppet Show";
				Find(f, "Add Activity").PerformClick();
				Ctl(f, "NameTB").Text = "Christmas DVD";
				Find(f, "Add CD/DVD").PerformClick();
				((ListBox)Ctl(f, "ActivityLB")).SelectedIndex = 0;
				Find(f, "Remove Selected Activity").PerformClick();
				Find(f, "Close").PerformClick();
			});
			// These checks show the main window's lists picked up the edits as soon as the dialog
			// closed.
			Assert.True(activities.Items.Contains("Puppet Show"));
			Assert.False(activities.Items.Contains(removed));
			Assert.True(((ListBox)Ctl(_form, "CDVDLB")).Items.Contains("Christmas DVD"));
			// A fresh window reads the rewritten files, so the edits persist across starts.
			using (ServiceS next = new ServiceS())
			{
				Assert.True(((ListBox)Ctl(next, "ActivityLB")).Items.Contains("Puppet Show"));
				Assert.True(((ListBox)Ctl(next, "CDVDLB")).Items.Contains("Christmas DVD"));
			}
		}

		[Fact]
		public void OptionsRefuseEmptyNameAndEmptyList()
		{
			using (Option options = new Option())
			{
				options.Show();
				ListBox cdvds = (ListBox)Ctl(options, "CDVDLB");
				int before = cdvds.Items.Count;
				Ctl(options, "NameTB").Text = " ";
				Answer(delegate { Find(options, "Add CD/DVD").PerformClick(); }, Press("OK"));
				Assert.Equal(before, cdvds.Items.Count);
				// Removes from the front until one item remains; the next removal must be refused.
				while (cdvds.Items.Count > 1)
				{
					cdvds.SelectedIndex = 0;
					Find(options, "Remove Selected CD/DVD").PerformClick();
				}
				cdvds.SelectedIndex = 0;
				Answer(delegate { Find(options, "Remove Selected CD/DVD").PerformClick(); }, Press("OK"));
				Assert.Single(cdvds.Items);
				// Exactly two error boxes appear: one for the blank name and one for removing the
				// last item.
				Assert.Equal(new object[] { "Error", "Error" }, _captions.ToArray());
			}
		}

		[Fact]
		public void AboutShowsMessage()
		{
			Answer(delegate { Click("AboutMenuItem"); }, Press("OK"));
			Assert.Equal("About", _captions[0]);
		}

		[Fact]
		public void ExitClosesWindow()
		{
			Click("ExitMenuItem");
			Assert.True(_form.IsDisposed);
		}
	}
}
