/*
 * Previews a PrintDocument in the _preview control and drives it from a tool bar: zoom, page
 * navigation, printing and page setup. The constructor keeps the owning form and hooks one handler
 * to both the start page and the page count events, so the page box and the "of N" label follow
 * either change. Rendering starts in the Shown handler, and Cancel is visible only while
 * RefreshPreview runs. Page setup goes through the main window when the owner is one, and then the
 * pages are rendered anew.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.CoolPrintPreview
{
    /// <summary>
    /// Print preview of a document: print, page setup, zoom and page navigation.
    /// </summary>
    internal partial class CoolPrintPreviewDialog : Form
    {
        /// <summary>
        /// Owner form; page setup only reaches the main window when this is a MainForm.
        /// </summary>
        private Form _parent;

        internal CoolPrintPreviewDialog(Form parent)
        {
            _parent = parent;
            InitializeComponent();
            _preview.StartPageChanged += _preview_StartPageChanged;
            _preview.PageCountChanged += _preview_StartPageChanged;
        }

        internal PrintDocument Document
        {
            get { return _preview.Document; }
            set { _preview.Document = value; }
        }

        private void CoolPrintPreviewDialog_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
            _btnCancel.Visible = false;
        }

        private void CoolPrintPreviewDialog_Shown(object sender, EventArgs e)
        {
            // the pages are rendered once the dialog shows, so that Cancel can stop a long document
            _btnCancel.Visible = true;
            _preview.RefreshPreview();
            _btnCancel.Visible = false;
        }

        private void _preview_StartPageChanged(object sender, EventArgs e)
        {
            // The box is 1-based: StartPage 2 of 5 pages shows 3, and with no pages it shows 0.
            _txtStartPage.Text = (_preview.PageCount > 0 ? _preview.StartPage + 1 : 0).ToString();
            _lblPageCount.Text = Program.LangResx.GetString("cool_msgPageOf", Program.Options.LangCulture).Replace("{PAGES}", _preview.PageCount.ToString());
        }

        private void _btnPrint_Click(object sender, EventArgs e)
        {
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = Document;
                dlg.AllowSomePages = true;
                dlg.UseEXDialog = true;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The PrintDialog works on the same Document's printer settings, so a page
                    // range chosen there (AllowSomePages) is what gets printed.
                    Document.Print();
                }
            }
        }

        private void _btnPageSetup_Click(object sender, EventArgs e)
        {
            // the main window's page setup, applied to the previewed file, then the pages anew
            MainForm mainForm = _parent as MainForm;
            if (mainForm != null)
            {
                mainForm.mnuFilePrintSetup_Click(sender, e);
                FileWindow fileWindow = mainForm.GetActiveFileWindow();
                if (fileWindow != null)
                {
                    fileWindow.PrintPreview(true);
                }
            }
            // Runs whether or not the owner is a MainForm, so the pages show any changed settings.
            _preview.RefreshPreview();
        }

        private void _btnZoom_ButtonClick(object sender, EventArgs e)
        {
            // Any mode other than ActualSize switches to ActualSize; only ActualSize switches to
            // FullPage.
            _preview.ZoomMode = (_preview.ZoomMode == ZoomMode.ActualSize) ? ZoomMode.FullPage : ZoomMode.ActualSize;
        }

        private void _btnZoom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // the items are named after a zoom mode or a zoom in percent (_item75: 75 %)
            string zoom = e.ClickedItem.Name.Substring("_item".Length);
            int percent;
            // "_item150" gives 1.5; a suffix that is no number must be a ZoomMode name, as
            // Enum.Parse throws on any other text.
            if (int.TryParse(zoom, out percent))
            {
                _preview.Zoom = percent / 100d;
            }
            else
            {
                _preview.ZoomMode = (ZoomMode)Enum.Parse(typeof(ZoomMode), zoom);
            }
        }

        private void _btnFirst_Click(object sender, EventArgs e)
        {
            _preview.StartPage = 0;
        }

        private void _btnPrev_Click(object sender, EventArgs e)
        {
            _preview.StartPage--;
        }

        private void _btnNext_Click(object sender, EventArgs e)
        {
            _preview.StartPage++;
        }

        private void _btnLast_Click(object sender, EventArgs e)
        {
            _preview.StartPage = _preview.PageCount - 1;
        }

        private void _txtStartPage_KeyDown(object sender, KeyEventArgs e)
        {
            int page;
            // Only Enter with a whole number acts; the typed page is 1-based, so 3 becomes
            // StartPage 2.
            if (e.KeyCode == Keys.Enter && int.TryParse(_txtStartPage.Text, out page))
            {
                _preview.StartPage = page - 1;
            }
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            _preview.Cancel();
        }

        private void _btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
