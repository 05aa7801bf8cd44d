/*
 * Prints a list of objects as pages by overriding the PrintDocument hooks that the framework's
 * print loop calls. Callers set EHeading, call CreateHeader and add IPrintable objects; at print
 * start each object fills a fresh PrintElement, then each page draws the header and as many whole
 * elements as fit, carrying on from a shared index on the next page. The header's [pagenum] token
 * becomes the current page counter through ReplaceTokens.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ServiceSchedular
{
	/// <summary>
	/// Prints the schedule: a header on every page, then each object's element, page after page.
	/// </summary>
	public class PrintEngine: PrintDocument
	{
		public string EHeading;
		public Font PrintFont = new Font("Arial", 10);
		public Brush PrintBrush = Brushes.Black;

		private PrintElement _header;
		private ArrayList _printObjects = new ArrayList();
		private ArrayList _printElements;
		private int _printIndex;
		private int _pageNum;

		/// <summary>
		/// Build the header printed at the top of every page from EHeading.
		/// </summary>
		public void CreateHeader()
		{
			_header = new PrintElement();
			_header.AddHeader(EHeading);
			_header.AddData("Page", "[pagenum]");
			_header.AddHorizontalRule();
			_header.AddBlankLine();
		}

		public void AddPrintObject(IPrintable printObject)
		{
			_printObjects.Add(printObject);
		}

		/// <summary>
		/// Fill in the tokens that only the page being drawn knows.
		/// </summary>
		public string ReplaceTokens(string buf)
		{
			return buf.Replace("[pagenum]", _pageNum.ToString());
		}

		public void ShowPreview()
		{
			PrintPreviewDialog dialog = new PrintPreviewDialog();
			dialog.Document = this;
			dialog.ShowDialog();
		}

		public void ShowPrintDialog()
		{
			PrintDialog dialog = new PrintDialog();
			dialog.Document = this;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				Print();
			}
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// Elements are rebuilt and counters reset at each print start, so a preview followed
			// by a print both begin at page one and reflect later changes to the objects.
			_printElements = new ArrayList();
			foreach (IPrintable printObject in _printObjects)
			{
				PrintElement element = new PrintElement();
				printObject.Print(element);
				_printElements.Add(element);
			}
			_printIndex = 0;
			_pageNum = 0;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			// The counter rises before the header draws, so the first page shows 1.
			_pageNum += 1;
			Rectangle bounds = e.MarginBounds;
			_header.Draw(this, bounds.Top, e.Graphics, bounds);
			float yPos = bounds.Top + _header.CalculateHeight(this, e.Graphics);
			while (_printIndex < _printElements.Count)
			{
				PrintElement element = (PrintElement)_printElements[_printIndex];
				float height = element.CalculateHeight(this, e.Graphics);
				// Elements are never split: one that would cross the bottom margin waits whole for
				// the next page.
				if (yPos + height > bounds.Bottom)
				{
					break;
				}
				element.Draw(this, yPos, e.Graphics, bounds);
				yPos += height;
				_printIndex += 1;
			}
			e.HasMorePages = _printIndex < _printElements.Count;
		}
	}
}
