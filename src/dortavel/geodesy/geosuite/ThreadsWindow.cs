/*
 * Shows running file processings in a dockable list, with one row per processor keyed by its Id. A
 * progress bar control is laid over the Progress column and the processed point count sits in the
 * last column. ShowProgressBar creates a row and its bar on the first report for an Id and updates
 * them on later reports; EndOfProcessing writes the final status and disposes that bar, and
 * EndOfAllProcessings closes the window. The context menu pauses, resumes or aborts every
 * processing at once through the parent MainForm, and whether Pause or Resume is visible is the
 * window's only record of the paused state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using WeifenLuo.WinFormsUI.Docking;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace dortavel.geodesy.geosuite
{
    public class ThreadsWindow : DockContent
    {
        internal delegate void EndOfAllProcessingsCallback();

        internal delegate void EndOfProcessingCallback(FileProcessor.FileProcessingEventArgs fileProc);

        internal delegate void ShowProgressBarCallback(FileProcessor.FileProcessingEventArgs fileProc);

        private readonly MainForm _parent;

        /// <summary>
        /// One bar per row; each bar's Tag holds the processor Id, which is how later reports and
        /// EndOfProcessing find it.
        /// </summary>
        private readonly List<ProgressBar> _pBars = new List<ProgressBar>();

        internal ColumnHeader colStatusObjects;
        private IContainer components;
        private ColumnHeader colStatusName;
        private ColumnHeader colStatusProgress;
        private ContextMenuStrip mnuThreads;
        private ToolStripMenuItem mnuThreadsAbort;
        private ToolStripMenuItem mnuThreadsPause;
        private ToolStripMenuItem mnuThreadsResume;
        private ListView lvStatus;

        public ThreadsWindow(MainForm parentForm)
        {
            InitializeComponent();
            _parent = parentForm;
        }

        internal void ShowProgressBar(FileProcessor.FileProcessingEventArgs fileProc)
        {
            // The string indexer looks the row up by its Name, set below to the processor Id, and
            // gives null when no row has that key yet.
            ListViewItem row = lvStatus.Items[fileProc.FileProcessorObject.Id];
            if (row == null)
            {
                row = new ListViewItem(Path.GetFileName(fileProc.InputFile) + "->" + fileProc.FileProcessorObject.Transformers[0]);
                row.Name = fileProc.FileProcessorObject.Id;
                row.SubItems.Add("");
                row.SubItems.Add("0");
                lvStatus.Items.Add(row);

                // crea una barra di progresso dentro la riga della lvStatus
                ProgressBar progressBar = new ProgressBar();
                // Cover the second column only: shift the row rectangle right by the first
                // column's width and take the second column's width, so with designer widths 180
                // and 150 a row starting at X 0 gets a bar from X 180, 150 wide.
                Rectangle allColumns = row.Bounds;
                allColumns.Width = lvStatus.Columns[1].Width;
                allColumns.X += lvStatus.Columns[0].Width;
                progressBar.Parent = lvStatus;
                progressBar.SetBounds(allColumns.X, allColumns.Y, allColumns.Width, allColumns.Height);
                progressBar.Minimum = 0;
                progressBar.Maximum = 100;
                progressBar.Value = 0;
                progressBar.Visible = true;
                progressBar.Tag = fileProc.FileProcessorObject.Id;
                progressBar.Style = ProgressBarStyle.Continuous;
                _pBars.Add(progressBar);
            }
            else
            {
                for (int i = 0; i < _pBars.Count; i++)
                {
                    if (_pBars[i].Tag.ToString() == fileProc.FileProcessorObject.Id)
                    {
                        // A negative percent hides the bar and puts the localized out-of-memory
                        // message in the status cell.
                        if (fileProc.Percent < 0)
                        {
                            _pBars[i].Visible = false;
                            row.SubItems[1].Text = Program.LangResx.GetString("batc_msgProcessOutOfMemory", Program.Options.LangCulture);
                        }
                        else if (fileProc.Percent % 100 > _pBars[i].Value)
                        {
                            // Reached only when the percent, taken modulo 100 to stay in the bar's
                            // range, exceeds the shown value, so the bar never moves back: after
                            // 30, a report of 42 shows 42 while 25 is ignored along with its point
                            // count.
                            if (!_pBars[i].Visible)
                                _pBars[i].Visible = true;
                            _pBars[i].Value = fileProc.Percent % 100;
                            row.SubItems[2].Text = fileProc.ProcessedPoints.ToString("#,##0");
                        }

                        break;
                    }
                }
            }
        }

        internal void EndOfProcessing(FileProcessor.FileProcessingEventArgs fileProc)
        {
            // A report without an input file changes no row but still pumps messages below.
            if (fileProc.InputFile != null)
            {
                ListViewItem row = lvStatus.Items[fileProc.FileProcessorObject.Id];
                if (row != null)
                {
                    // The text comes from the resource key batc_msgProcess followed by the Status
                    // value's name.
                    row.SubItems[1].Text = Program.LangResx.GetString("batc_msgProcess" + fileProc.Status.ToString(), Program.Options.LangCulture);
                    for (int i = 0; i < _pBars.Count; i++)
                    {
                        if (_pBars[i].Tag.ToString() == fileProc.FileProcessorObject.Id)
                        {
                            // Disposing the bar removes it from the list view, leaving only the
                            // status text visible in that row.
                            _pBars[i].Dispose();
                            break;
                        }
                    }
                }
            }
            Application.DoEvents();
        }


        internal void EndOfAllProcessings()
        {
            // Reset the menu to its not-paused state before closing, as the Resume and Abort
            // handlers also do.
            mnuThreadsResume.Visible = false;
            mnuThreadsPause.Visible = true;
            Close();
        }

        private void ThreadsWindow_Load(object sender, EventArgs e)
        {
            MainForm.UpdateUI(this);
        }

        private void mnuThreadsAbort_Click(object sender, EventArgs e)
        {
            if (_parent.ActiveProcessings.Count > 0)
            {
                // Suspend first so nothing advances while the question is open; Yes aborts
                // everything, any other answer resumes, and No is the default button.
                _parent.SuspendAllProcessings();

                if (MessageBox.Show(Program.LangResx.GetString("batc_msgExecCancel", Program.Options.LangCulture), Program.LangResx.GetString("batc_btnCancel", Program.Options.LangCulture),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    _parent.AbortAllProcessings();
                else
                    _parent.ResumeAllProcessings();
            }
            mnuThreadsResume.Visible = false;
            mnuThreadsPause.Visible = true;
        }

        private void mnuThreads_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A visible Resume means processings are paused, so Pause is offered only when
            // something runs and is not already paused.
            mnuThreadsPause.Enabled = _parent.ActiveProcessings.Count > 0 && !mnuThreadsResume.Visible;
            mnuThreadsAbort.Enabled = _parent.ActiveProcessings.Count > 0;
        }

        private void mnuThreadsPause_Click(object sender, EventArgs e)
        {
            _parent.SuspendAllProcessings();
            mnuThreadsResume.Visible = true;
            mnuThreadsPause.Visible = false;
        }

        private void mnuThreadsResume_Click(object sender, EventArgs e)
        {
            _parent.ResumeAllProcessings();
            mnuThreadsResume.Visible = false;
            mnuThreadsPause.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the first two column widths position the progress bars, the menu is
        /// attached to the list, and Resume starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreadsWindow));
            this.lvStatus = new System.Windows.Forms.ListView();
            this.colStatusName = new System.Windows.Forms.ColumnHeader();
            this.colStatusProgress = new System.Windows.Forms.ColumnHeader();
            this.colStatusObjects = new System.Windows.Forms.ColumnHeader();
            this.mnuThreads = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuThreadsPause = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuThreadsResume = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuThreadsAbort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuThreads.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvStatus
            // 
            this.lvStatus.AllowDrop = true;
            this.lvStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStatusName,
            this.colStatusProgress,
            this.colStatusObjects});
            this.lvStatus.ContextMenuStrip = this.mnuThreads;
            this.lvStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStatus.FullRowSelect = true;
            this.lvStatus.Location = new System.Drawing.Point(0, 0);
            this.lvStatus.Name = "lvStatus";
            this.lvStatus.Size = new System.Drawing.Size(530, 365);
            this.lvStatus.TabIndex = 26;
            this.lvStatus.UseCompatibleStateImageBehavior = false;
            this.lvStatus.View = System.Windows.Forms.View.Details;
            // 
            // colStatusName
            // 
            this.colStatusName.Tag = "colStatusName";
            this.colStatusName.Text = "Task";
            this.colStatusName.Width = 180;
            // 
            // colStatusProgress
            // 
            this.colStatusProgress.Tag = "colStatusProgress";
            this.colStatusProgress.Text = "Progress";
            this.colStatusProgress.Width = 150;
            // 
            // colStatusObjects
            // 
            this.colStatusObjects.Tag = "colStatusObjects";
            this.colStatusObjects.Text = "Points/vertexes";
            this.colStatusObjects.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colStatusObjects.Width = 100;
            // 
            // mnuThreads
            // 
            this.mnuThreads.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuThreadsPause,
            this.mnuThreadsResume,
            this.mnuThreadsAbort});
            this.mnuThreads.Name = "mnuThreads";
            this.mnuThreads.Size = new System.Drawing.Size(124, 70);
            this.mnuThreads.Opening += new System.ComponentModel.CancelEventHandler(this.mnuThreads_Opening);
            // 
            // mnuThreadsPause
            // 
            this.mnuThreadsPause.Image = global::dortavel.geodesy.geosuite.Properties.Resources.control_pause;
            this.mnuThreadsPause.Name = "mnuThreadsPause";
            this.mnuThreadsPause.Size = new System.Drawing.Size(123, 22);
            this.mnuThreadsPause.Text = "Pause";
            this.mnuThreadsPause.Click += new System.EventHandler(this.mnuThreadsPause_Click);
            // 
            // mnuThreadsResume
            // 
            this.mnuThreadsResume.Image = global::dortavel.geodesy.geosuite.Properties.Resources.control_play;
            this.mnuThreadsResume.Name = "mnuThreadsResume";
            this.mnuThreadsResume.Size = new System.Drawing.Size(123, 22);
            this.mnuThreadsResume.Text = "Resume";
            this.mnuThreadsResume.Visible = false;
            this.mnuThreadsResume.Click += new System.EventHandler(this.mnuThreadsResume_Click);
            // 
            // mnuThreadsAbort
            // 
            this.mnuThreadsAbort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.control_stop;
            this.mnuThreadsAbort.Name = "mnuThreadsAbort";
            this.mnuThreadsAbort.Size = new System.Drawing.Size(123, 22);
            this.mnuThreadsAbort.Text = "&Abort";
            this.mnuThreadsAbort.Click += new System.EventHandler(this.mnuThreadsAbort_Click);
            // 
            // ThreadsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 365);
            this.Controls.Add(this.lvStatus);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ThreadsWindow";
            this.Text = "ThreadsWindow";
            this.Load += new System.EventHandler(this.ThreadsWindow_Load);
            this.mnuThreads.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
