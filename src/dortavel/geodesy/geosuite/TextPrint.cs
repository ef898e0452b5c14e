/*
 * Prints the text of a RichTextBox as a PrintDocument, with configurable headers and footers,
 * optional line numbers and several logical pages per sheet. PreparePrint stores the file name,
 * text box and selection, and can run a silent counting pass first. That pass sets isCountingPages
 * and prints through a PreviewPrintController, so OnPrintPage only measures text and advances the
 * counters. OnBeginPrint resets those counters before every pass, and OnPrintPage then fills one
 * sheet per call from curChar onward until the text or the page range runs out.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.Properties;

namespace dortavel.geodesy.geosuite
{
	internal class TextPrint : PrintDocument
	{
		private string _filename;
		private string _text;
		private RichTextBox _rtb;
		/// <summary>
		/// Start index and length of the selected text, used when the print range is Selection.
		/// </summary>
		private int[] _selection;

		private bool isCountingPages;
		/// <summary>
		/// Index in the printed text where the next logical page begins, advanced by the character
		/// count each page measures.
		/// </summary>
		private int curChar;
		private int curLine;
		private int curPage;
		private int pagesCount;
		/// <summary>
		/// Count of wrapped display lines of the last numbered line that spilled past the previous
		/// page; the next page starts its numbers that many lines lower.
		/// </summary>
		private int lineNumOffset;

		internal int PagesCount
		{
			get { return pagesCount; }
		}

		public TextPrint()
		{
			_filename = "";
			_text = "";
		}

		public void PreparePrint(string filename, ref RichTextBox richTextBox, int[] selection, bool countPages)
		{
			DocumentName = Path.GetFileName(filename) + " - " + Program.GetName();
			_filename = filename;
			_rtb = richTextBox;
			_selection = selection;
			if (countPages)
				pagesCount = CountPages();
		}

		private int CountPages()
		{
			isCountingPages = true;
			// The preview controller renders to images instead of a printer, so the counting pass
			// produces no output; the saved controller is restored so the real print goes to the
			// printer.
			var savedController = PrintController;
			PrintController = new PreviewPrintController();
			Print();
			PrintController = savedController;
			isCountingPages = false;
			// OnPrintPage increments curPage once per logical page, so after the pass it holds the
			// number of pages.
			return curPage;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);

			// Resetting here makes both the counting pass and the real print start from the first
			// character, line and page.
			curPage = 0;
			curLine = 0;
			curChar = 0;
			lineNumOffset = 0;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);

			string text = _rtb.Text;
			int fromPage, toPage;
			switch (e.PageSettings.PrinterSettings.PrintRange)
			{
				case PrintRange.SomePages:
					fromPage = e.PageSettings.PrinterSettings.FromPage;
					toPage = e.PageSettings.PrinterSettings.ToPage;
					break;
				case PrintRange.Selection:
					text = text.Substring(_selection[0], _selection[1]);
					fromPage = 1;
					toPage = pagesCount;
					break;
				default:
					fromPage = 1;
					toPage = pagesCount;
					break;
			}
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.PageUnit = GraphicsUnit.Display;
			// PrintScale is a percentage, so 150 gives a scale of 1.5.
			e.Graphics.PageScale = Settings.Default.PrintScale/100f;
			var printFont = new Font(Settings.Default.PrintFont.FontFamily, Settings.Default.PrintFont.SizeInPoints*e.Graphics.PageScale, Settings.Default.PrintFont.Style);
			var headerFont = new Font("Arial", 9f*e.Graphics.PageScale, FontStyle.Regular);
			int headersWidth = Convert.ToInt32(10*e.Graphics.PageScale);
			// LineLimit keeps partial lines out of the layout box, so the measured character count
			// ends at a whole line.
			var stringFormat = new StringFormat(StringFormatFlags.LineLimit);
			do
			{
				int x = 0;
				int y = 0;
				int width = e.MarginBounds.Width;
				int height = e.MarginBounds.Height;
				int horizontalPages = 1;
				int verticalPages = 1;
				if (Settings.Default.PrintPagesPerSheet > 1)
				{
					// Short side over long side of the margin box, times the print scale: a 650 by
					// 900 box at 100 percent gives about 0.72 as the shrink factor for fonts.
					float scaleFactor = (float) width/height;
					if (scaleFactor > 1) scaleFactor = 1/scaleFactor;
					scaleFactor = Settings.Default.PrintScale*scaleFactor/100;
					printFont = new Font(Settings.Default.PrintFont.FontFamily, Settings.Default.PrintFont.SizeInPoints*scaleFactor, Settings.Default.PrintFont.Style);
					headerFont = new Font(Settings.Default.PrintHeaderFont.FontFamily, Settings.Default.PrintHeaderFont.SizeInPoints*scaleFactor, Settings.Default.PrintHeaderFont.Style);
					headersWidth = Convert.ToInt32(10*scaleFactor);
					// Picks the largest divisor below the page count to build the grid: for 4
					// pages, i is 2, giving 2 by 2; for 2 pages, i is 1, giving 1 across and 2
					// down in portrait, or 2 across in landscape.
					for (int i = Settings.Default.PrintPagesPerSheet - 1; i >= 1; i--)
						if (Settings.Default.PrintPagesPerSheet%i == 0)
						{
							if ((!e.PageSettings.Landscape && i > 1) || (e.PageSettings.Landscape && i == 1))
							{
								horizontalPages = Settings.Default.PrintPagesPerSheet/i;
								verticalPages = i;
							}
							else
							{
								verticalPages = Settings.Default.PrintPagesPerSheet/i;
								horizontalPages = i;
							}
							// Each cell gets the page size minus outer margins and half a margin
							// pair per gutter: a 850 wide page with 100 margins and 2 columns
							// gives (850 - 200 - 100) / 2 = 275.
							width = (e.PageBounds.Width - e.PageSettings.Margins.Left - e.PageSettings.Margins.Right -
							         (horizontalPages - 1)*(e.PageSettings.Margins.Left + e.PageSettings.Margins.Right)/2)/horizontalPages;
							height = (e.PageBounds.Height - e.PageSettings.Margins.Top - e.PageSettings.Margins.Bottom -
							          (verticalPages - 1)*(e.PageSettings.Margins.Top + e.PageSettings.Margins.Bottom)/2)/verticalPages;
							break;
						}
				}
				for (int i = 0; i < Settings.Default.PrintPagesPerSheet; i++)
				{
					curPage++;
					// Once the page count is known, pages past it end the job.
					if (curPage > pagesCount && pagesCount > 0)
					{
						e.HasMorePages = false;
						return;
					}
					// Pages before fromPage are still measured below so curChar advances, but
					// nothing is drawn for them.
					if (curPage >= fromPage && !isCountingPages)
					{
						e.Graphics.DrawLine(new Pen(Brushes.Black, 0.2f), new Point(x, y - headersWidth + 2), new Point(x + width, y - headersWidth + 2));
						string leftHeader = HeaderToString(Settings.Default.PrintHeaderLeft);
						string centerHeader = HeaderToString(Settings.Default.PrintHeaderCenter);
						string rightHeader = HeaderToString(Settings.Default.PrintHeaderRight);
						if (leftHeader != null) e.Graphics.DrawString(leftHeader, headerFont, Brushes.Black, new Point(x, y - headersWidth - printFont.Height));
						if (centerHeader != null)
							e.Graphics.DrawString(centerHeader, headerFont, Brushes.Black, new Point(x + (width - (int)e.Graphics.MeasureString(centerHeader, headerFont).Width)/2, y - headersWidth - printFont.Height));
						if (rightHeader != null)
							e.Graphics.DrawString(rightHeader, headerFont, Brushes.Black, new Point(x + width - (int)e.Graphics.MeasureString(rightHeader, headerFont).Width, y - headersWidth - printFont.Height));
						e.Graphics.DrawLine(new Pen(Brushes.Black, 0.2f), new Point(x, y + height + headersWidth - 2), new Point(x + width, y + height + headersWidth - 2));
						string leftFooter = HeaderToString(Settings.Default.PrintFooterLeft);
						string centerFooter = HeaderToString(Settings.Default.PrintFooterCenter);
						string rightFooter = HeaderToString(Settings.Default.PrintFooterRight);
						if (leftFooter != null) e.Graphics.DrawString(leftFooter, headerFont, Brushes.Black, new Point(x, y + height + headersWidth));
						if (centerFooter != null)
							e.Graphics.DrawString(centerFooter, headerFont, Brushes.Black, new Point(x + (width - (int)e.Graphics.MeasureString(centerFooter, headerFont).Width)/2, y + height + headersWidth));
						if (rightFooter != null)
							e.Graphics.DrawString(rightFooter, headerFont, Brushes.Black, new Point(x + width - (int)e.Graphics.MeasureString(rightFooter, headerFont).Width, y + height + headersWidth));
					}
					var layoutRect = new RectangleF(x, y, width, height);
					int charactersOnPage;
					int linesOnPage;
					// Measuring the rest of the text against the cell gives how many characters
					// and lines fit on this logical page.
					e.Graphics.MeasureString(text.Substring(curChar), printFont, new SizeF(width, height), stringFormat, out charactersOnPage, out linesOnPage);
					if (curPage >= fromPage && !isCountingPages)
					{
						e.Graphics.DrawString(text.Substring(curChar, charactersOnPage), printFont, Brushes.Black, layoutRect, stringFormat);
						if (Settings.Default.PrintLineNum)
						{
							// The split limit keeps at most the lines that can appear on this page
							// plus the spilled-over ones; carriage returns are removed so only
							// newlines separate lines.
							string[] lines = text.Substring(curChar).Replace("\r", "").Split(new[] {'\n'}, linesOnPage + lineNumOffset + 1);
							string lineNumPart = new string('\n', lineNumOffset);
							int lineHeight = 0;
							int firstCharInLine = 0;
							int totalLines = 0;
							totalLines += lineNumOffset;
							for (int j = lineNumOffset; j < lines.Length; j++)
							{
								lineNumPart += @":" + (curLine + 1).ToString();
								// lineHeight receives how many display lines this source line
								// wraps to, so the number is followed by that many newlines and
								// stays aligned with the text.
								e.Graphics.MeasureString(lines[j], printFont, new SizeF(width, height), stringFormat, out firstCharInLine, out lineHeight);
								curLine++;
								lineNumPart += new string('\n', lineHeight);
								totalLines += lineHeight;
								if (totalLines >= linesOnPage) break;
							}
							lineNumOffset = (totalLines - linesOnPage);
							// Drawn right to left from a point left of the cell, so the numbers
							// end at the text margin.
							e.Graphics.DrawString(lineNumPart, printFont, Brushes.Black, new PointF(x - headersWidth, y), new StringFormat(StringFormatFlags.DirectionRightToLeft));
						}
					}
					curChar += charactersOnPage;
					if (curPage >= fromPage)
					{
						// Counting cells from fromPage, every horizontalPages-th cell wraps to the
						// next row; with two columns, page 1 moves right and page 2 starts a new
						// row.
						if (((curPage - fromPage + 1)%horizontalPages == 0))
						{
							x = 0;
							y += height + (e.PageSettings.Margins.Top + e.PageSettings.Margins.Bottom)/2;
						}
						else
							x += width + (e.PageSettings.Margins.Left + e.PageSettings.Margins.Right)/2;
					}
					else
						i--;
					if (curChar >= text.Length || curPage >= toPage) break;
				}
			} while (curPage < fromPage && !isCountingPages);
			// During counting, every call reports more pages while text remains, so the pass runs
			// to the end of the text.
			if (curChar < text.Length && (curPage < toPage || isCountingPages))
				e.HasMorePages = true;
			else
				e.HasMorePages = false;
		}

		private string HeaderToString(string id)
		{
			// Ids of the form #Option followed by one digit select a generated value; a digit
			// without a case gives null and nothing is drawn, while a non-digit eighth character
			// makes Convert.ToInt32 throw.
			if (id.StartsWith("#Option"))
			{
				switch (Convert.ToInt32(id.Substring(7, 1)))
				{
					case 1:
						return Path.GetFileName(_filename);
					case 2:
						return _filename;
					case 3:
						return DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
					case 4:
						return "Page: " + curPage;
					case 5:
						return "Page: " + curPage + "/" + pagesCount;
					default:
						return null;
				}
			}
			// Any other id is printed as literal text.
			return id.ToString();
		}
	}
}
