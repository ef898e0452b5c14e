/*
 * Keeps the list of warning, error and information messages for the open files and shows them in a
 * dockable, sortable list view. Every change goes into the _messages list first. RefreshDisplay
 * then clears the view and its counters and rebuilds them through DisplayMessages, which filters
 * by scope and by the three importance toggles. The toolbar buttons and context menu items all
 * lead to the same handlers. Edits to the documents reach the stored messages through
 * ReplaceFilename, RemoveMessagesByFile and ShiftMessageLines. Column widths, the scope choice and
 * the sort state live in fields and application settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.geosuite
{
	public partial class WarningWindow : DockContent
	{
		/// <summary>
		/// Supplies the dock panel and the file windows, which are used to find the active document
		/// and to jump to a message's file.
		/// </summary>
		private MainForm _parent;
		/// <summary>
		/// The master list of messages, filtered views included. RemoveMessage and
		/// RemoveMessagesByFile swap in a new list, so a reference taken earlier through
		/// WarningMessages may go stale.
		/// </summary>
		private List<WarningMessage> _messages = new List<WarningMessage>();
		/// <summary>
		/// Message types that already have an entry under "Clear by type". It is rebuilt on each
		/// RefreshDisplay, so types that are no longer shown drop out.
		/// </summary>
		private List<MessageType> _messageTypes = new List<MessageType>();
		/// <summary>
		/// These counters count every message in the current scope, hidden importance levels
		/// included, so the toolbar totals don't change when a filter button is toggled.
		/// </summary>
		private int _errorsCount;
		private int _warningsCount;
		private int _informationsCount;
        private ImageList imlIcons;
        private ToolStrip tsFilter;
        private ToolStripButton tsErrors;
        private ToolStripSeparator tsSep1;
        private ToolStripButton tsWarnings;
        private ToolStripSeparator tsSep2;
        private ToolStripButton tsMessages;
        private ToolStripSeparator tsSep3;
        private ToolStripComboBox tsCboGroup;
        private ContextMenuStrip mnuCtxt;
        private ToolStripMenuItem mnuCtxtCopy;
        private ToolStripMenuItem mnuCtxtClearAll;
        private ToolStripSeparator mnuCtxtSep0;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem mnuCtxtPrevious;
        private ToolStripMenuItem mnuCtxtNext;
        private ToolStripMenuItem mnuCtxtClearSel;
        private ToolStripMenuItem mnuCtxtSort;
        private ToolStripMenuItem mnuCtxtSortCat;
        private ToolStripMenuItem mnuCtxtSortDefault;
        private ToolStripMenuItem mnuCtxtSortDescr;
        private ToolStripMenuItem mnuCtxtSortContext;
        private ToolStripMenuItem mnuCtxtSortFile;
        private ToolStripMenuItem mnuCtxtSortLine;
        private ToolStripSeparator mnuCtxtSep2;
        private ToolStripMenuItem mnuCtxtClearType;
        private ToolStripMenuItem mnuCtxtSortType;
        private BrightIdeasSoftware.FastObjectListView flvMessages;
        private BrightIdeasSoftware.OLVColumn colMsgCat;
        private BrightIdeasSoftware.OLVColumn colMsgId;
        private BrightIdeasSoftware.OLVColumn colMsgType;
        private BrightIdeasSoftware.OLVColumn colMsgDescr;
        private BrightIdeasSoftware.OLVColumn colMsgSource;
        private BrightIdeasSoftware.OLVColumn colMsgFile;
        private BrightIdeasSoftware.OLVColumn colMsgLine;
        private ToolStripSeparator tsSep4;
        private ToolStripButton tsPrev;
        private ToolStripButton tsNext;
        private ToolStripSeparator tsSep5;
        private ToolStripButton tsClearSel;
        private ToolStripButton tsClearAll;
        private ToolStripButton tsCopy;
        private ToolStripSeparator tsSep6;
        private ToolStripMenuItem mnuCtxtSelectAll;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripButton tsSelectAll;
        private ToolStripSeparator tsSep7;
        /// <summary>
        /// Starts at column 1 (the Id column), which matches the "Default order" menu item that the
        /// designer checks at start.
        /// </summary>
        private int sortColumn = 1;
        private SortOrder sortOrder = SortOrder.Ascending;

		/// <summary>
		/// 0 is "Current file" and 1 is "All files", following the order of the combo box items.
		/// </summary>
		internal int MessagesDisplayMode { get { return tsCboGroup.SelectedIndex; } }
		internal List<WarningMessage> WarningMessages { get { return _messages; } }

		public WarningWindow(MainForm parentForm)
		{
			InitializeComponent();
			this._parent = parentForm;
		}

		#region Form Methods

		private void WarningWindow_Load(object sender, EventArgs e)
		{
			// Disabling the combo makes tsCboGroup_SelectedIndexChanged skip its refresh while the
			// saved setting is applied. The setting is still written back.
			tsCboGroup.Enabled = false;
			tsCboGroup.SelectedIndex = Properties.Settings.Default.WarningsDisplayMode;
			tsCboGroup.Enabled = true;
			// Gets the columns size.
			if (Properties.Settings.Default.WarningsColWith != null)
            {
                // Applies one saved width per column in the order flvMessages_ColumnWidthChanged
                // wrote them. The saved list is kept aside, as each width set here makes that
                // handler store a new list.
                StringCollection savedWidths = Properties.Settings.Default.WarningsColWith;
                for (int c = 0; c < savedWidths.Count; c++)
                {
                    // int.Parse throws on a non-numeric entry, and Columns[c] throws if more
                    // widths were saved than there are columns.
                    flvMessages.Columns[c].Width = int.Parse(savedWidths[c]);
                }
            }
            // Installs the delegates that turn each WarningMessage into the icon and cell texts,
            // so rows can't render before Load has run.
            InitializeFastListView();
		}

		private void WarningWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close only hides the form, so the instance and its messages stay alive for
			// later Show calls. Other close reasons, such as the application exiting, go ahead.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
		#endregion Form Methods

		#region Messages Management
		internal void RefreshDisplay()
		{
			// Remembers the first selected row index so a similar position can be reselected once
			// the view has been rebuilt.
			int selectedIndex = -1;
			if (flvMessages.SelectedIndices.Count > 0)
				selectedIndex = flvMessages.SelectedIndices[0];

			flvMessages.ClearObjects();
			_warningsCount = 0;
			_errorsCount = 0;
			_informationsCount = 0;

			_messageTypes.Clear();
			mnuCtxtClearType.DropDownItems.Clear();

			if (_messages != null && _messages.Count > 0)
			{
				DisplayMessages(_messages.ToArray());
				if (flvMessages.SelectedIndices.Count == 0 && selectedIndex > -1)
				{
					// Example: row 5 was selected. After the rebuild, 6 or more rows reselect row
					// 5. Exactly 5 rows selects row 4, the new last row. Fewer rows leave nothing
					// selected.
					if (flvMessages.Items.Count >= selectedIndex + 1)
					{
						flvMessages.Items[selectedIndex].Selected = true;
					}
					else if (flvMessages.Items.Count == selectedIndex && selectedIndex > 0) // = Count
					{
						flvMessages.Items[selectedIndex - 1].Selected = true;
					}
				}
			}
			else
				UpdateCounts();
		}

		/// <summary>
		/// Linear search for the first message whose file, text, type and FileObjectId all match.
		/// Returns null when there is none.
		/// </summary>
		private WarningMessage GetMessage(MessageType type, string message, string file, int line)
		{
			for (int c = 0; c < _messages.Count; c++)
			{
				if (_messages[c].File == file
					&& _messages[c].Message == message
					&& _messages[c].Type == type
					&& _messages[c].FileObjectId == line)
				{
					return _messages[c];
				}
			}
			return null;
		}

		internal void AddMessage(WarningMessage warning)
		{
			AddMessage(warning, true);
		}

		/// <summary>
		/// A null warning is ignored. With display set, only this message is appended to the view
		/// and the counters go up by one, with no full rebuild.
		/// </summary>
		internal void AddMessage(WarningMessage warning, bool display)
		{
			if (warning != null)
			{
				_messages.Add(warning);
				if (display)
					this.DisplayMessages(new WarningMessage[] { warning });
			}
		}

		internal void AddMessages(WarningMessage[] warnings)
		{
			AddMessages(warnings, false, true);
		}

		/// <summary>
		/// Any warning whose File differs from linkedWindowName is copied with linkedWindowName as
		/// its file, so the caller's objects keep their own File values. Afterwards the view is
		/// rebuilt and the window is docked at the bottom if it was hidden.
		/// </summary>
		internal void AddMessages(WarningMessage[] warnings, string linkedWindowName)
		{
			if (warnings != null)
			{
				foreach (WarningMessage warning in warnings)
				{
					if (warning.File != linkedWindowName)
					{
						this.AddMessage(new WarningMessage(warning.Type, warning.Message, linkedWindowName, warning.Source, warning.SourceDetail, warning.Importance, warning.FileObjectId, warning.FileObjectIds), false);
					}
					else
					{
						this.AddMessage(warning, false);
					}
				}
				this.RefreshDisplay();

				if (this.DockHandler.IsHidden)
					this.Show(_parent.dockPanel, DockState.DockBottom);
			}
		}

		/// <summary>
		/// reset empties the list even when warnings is null, but the view only changes when
		/// warnings is non-null and display is true. Otherwise a later RefreshDisplay is needed.
		/// </summary>
		internal void AddMessages(WarningMessage[] warnings, bool reset, bool display)
		{
			if (reset) _messages.Clear();
			if (warnings != null)
			{
				foreach (WarningMessage warning in warnings)
				{
					this.AddMessage(warning, false);
				}

				if (display)
				{
					this.RefreshDisplay();

					if (this.DockHandler.IsHidden)
						this.Show(_parent.dockPanel, DockState.DockBottom);
				}
			}
		}

        internal void DisplayMessages(WarningMessage[] warnings)
        {
            this.flvMessages.BeginUpdate();

            // Decides the scope: in "Current file" mode only messages whose File equals the active
            // window's name or filename count. With no active window, nothing counts.
            FileWindow activeWindow = _parent.GetActiveFileWindow();

            ArrayList messagesList = new ArrayList();

            foreach (WarningMessage warning in warnings)
            {
                // Prevents distinct display of relative file / searched file
                if (MessagesDisplayMode == 1
                    || (activeWindow != null && (warning.File == activeWindow.WindowName || warning.File == activeWindow.Filename)))
                {
                    // Prevents unmatching number of messages
                    if (warning.Importance == MessageImportance.Error)
                    {
                        _errorsCount++;
                    }
                    else if (warning.Importance == MessageImportance.Warning)
                    {
                        _warningsCount++;
                    }
                    else _informationsCount++;

                    // Displays only visible messages
                    if (
                        (warning.Importance == MessageImportance.Error && tsErrors.Checked)
                            || (warning.Importance == MessageImportance.Warning && tsWarnings.Checked)
                            || (warning.Importance == MessageImportance.Information && tsMessages.Checked))
                    {
                        // Rows that pass the filter are collected and added in one AddObjects call
                        // between BeginUpdate and EndUpdate, instead of being added row by row.
                        messagesList.Add(warning);

                        if (!_messageTypes.Contains(warning.Type))
                        {// Adds dynamic submenu
                            _messageTypes.Add(warning.Type);
                            // Each submenu item keeps its MessageType in Tag, which
                            // mnuCtxtClearTypeSubitem_Click reads back to know what to remove.
                            ToolStripMenuItem item = new ToolStripMenuItem(warning.ToString(warning.Type, Program.Options.LangCulture));
                            item.Tag = warning.Type;
                            item.Click += new EventHandler(mnuCtxtClearTypeSubitem_Click);
                            mnuCtxtClearType.DropDownItems.Add(item);
                        }
                    }
                }
            }

            this.flvMessages.AddObjects(messagesList);

            this.UpdateCounts();
            this.flvMessages.EndUpdate();

            // Any error in scope brings up the parent's warnings window if it is hidden, even when
            // the Errors filter is turned off.
            if (_errorsCount > 0
                && _parent.WarningsWindow.DockHandler.IsHidden)
                _parent.WarningsWindow.Show();

            tsSelectAll.Enabled = flvMessages.Items.Count > 0;
        }

		internal void SetMessagesDisplayMode(int displayMode)
		{
			tsCboGroup.SelectedIndex = displayMode;
		}

		private void InitializeFastListView()
		{
			// The returned numbers are indices into imlIcons: 0 is btnWarning.gif, 1 is
			// btnError.gif and 2 is btnInfo2.gif for everything else.
			colMsgCat.ImageGetter = delegate(object w)
			{
				if (w == null) return null;
				switch (((WarningMessage)w).Importance)
				{
					case MessageImportance.Warning:
						return 0;
					case MessageImportance.Error:
						return 1;
					default:
						return 2;
				}
			};

			colMsgId.AspectGetter = delegate(object w)
			{
				// The Id is the 1-based position in _messages, so IDs renumber after removals. A
				// message missing from the list shows 0.
				return 1 + _messages.IndexOf((WarningMessage)w);
			};

			colMsgType.AspectGetter = delegate(object w)
			{
				return ((WarningMessage)w).ToString(((WarningMessage)w).Type, Program.Options.LangCulture);
			};

			colMsgDescr.AspectGetter = delegate(object w)
			{
				return ((WarningMessage)w).Message;
			};

			colMsgSource.AspectGetter = delegate(object w)
			{
				// The source is shown as its localized name, followed by the detail in parentheses
				// when there is one, e.g. "Name (detail)".
				string source = ((WarningMessage)w).ToString(((WarningMessage)w).Source, Program.Options.LangCulture);
				if (((WarningMessage)w).SourceDetail != null)
					source += " (" + ((WarningMessage)w).SourceDetail + ")";
				return source;
			};

			colMsgFile.AspectGetter = delegate(object w)
			{
				// Existing paths are shortened to their file name. Unsaved window names are shown
				// unchanged.
				return (File.Exists(((WarningMessage)w).File)) ? Path.GetFileName(((WarningMessage)w).File) : ((WarningMessage)w).File;
			};

			colMsgLine.AspectGetter = delegate(object w)
			{
				return (((WarningMessage)w).FileObjectId > -1) ? (((WarningMessage)w).FileObjectId + 1) : (int?)null;
			};
		}

		private void mnuCtxtClearTypeSubitem_Click(object sender, EventArgs e)
		{
			MessageType type = (MessageType)((ToolStripMenuItem)sender).Tag;
			// Walks backward so the indices still to be visited stay valid as RemoveMessage
			// shrinks the list. The first pass, at c == Count, is skipped by the guard.
			for (int c = _messages.Count; c >= 0; c--)
			{
				if (c < _messages.Count 
                    && _messages[c].Type.ToString() == type.ToString()) // Fails without ToString()
				{
					this.RemoveMessage(_messages[c]);
				}
			}
			this.RefreshDisplay();
		}

		/// <summary>
		/// Copies the list, removes the first entry equal to warning and swaps in the copy. The
		/// view is not touched until RefreshDisplay.
		/// </summary>
		private void RemoveMessage(WarningMessage warning)
		{
			List<WarningMessage> tmpList = new List<WarningMessage>();
			tmpList.AddRange(_messages);
			tmpList.Remove(warning);
			_messages = tmpList;
		}

		internal void RemoveMessagesByFile(string file, bool updateDisplay)
		{
			List<WarningMessage> tmpList = new List<WarningMessage>();
			tmpList.AddRange(_messages);
			// The loop walks the old list while removing from the copy, so the collection being
			// enumerated is never modified, which would throw.
			foreach (WarningMessage warning in _messages)
			{
				if (warning.File == file)
				{
					tmpList.Remove(warning);
				}
			}
			_messages = tmpList;
			if (updateDisplay)
			{
				this.RefreshDisplay();
			}
		}

		/// <summary>
		/// Renames in place, so every message that pointed at oldname follows the file to its new
		/// name.
		/// </summary>
		internal void ReplaceFilename(string oldname, string newname, bool updateDisplay)
		{
			for (int c = 0; c < _messages.Count; c++)
			{
				if (_messages[c].File == oldname)
					_messages[c].File = newname;
			}
			if (updateDisplay)
				this.RefreshDisplay();
		}

		internal void ShiftMessageLines(string windowFileOrName, int fileLine, int sign, bool updateDisplay)
		{
			for (int c = _messages.Count - 1; c >= 0; c--)
			{
				if (c < _messages.Count && _messages[c].File == windowFileOrName)
				{
					if (_messages[c].FileObjectId == fileLine && sign == -1)
					{
						this.RemoveMessage(_messages[c]);
					}
					else if (_messages[c].FileObjectId >= fileLine)
					{
						_messages[c].FileObjectId = _messages[c].FileObjectId + sign;
					}
				}
			}
			if (updateDisplay)
				this.RefreshDisplay();
		}

		#endregion Messages Management

		#region Toolstrip Methods

		private void tsWarnings_TextChanged(object sender, EventArgs e)
		{
			// These handlers only act while the text still holds the {NUMBER} placeholder. After
			// the Replace it no longer does, so setting Text from here doesn't recurse.
			if (tsWarnings.Text.IndexOf("{NUMBER}") > -1)
				tsWarnings.Text = Program.LangResx.GetString("warn_tsWarnings", Program.Options.LangCulture).Replace("{NUMBER}", _warningsCount.ToString());
		}

		private void tsErrors_TextChanged(object sender, EventArgs e)
		{
			if (tsErrors.Text.IndexOf("{NUMBER}") > -1)
				tsErrors.Text = Program.LangResx.GetString("warn_tsErrors", Program.Options.LangCulture).Replace("{NUMBER}", _errorsCount.ToString());
		}

		private void tsMessages_TextChanged(object sender, EventArgs e)
		{
			if (tsMessages.Text.IndexOf("{NUMBER}") > -1)
				tsMessages.Text = Program.LangResx.GetString("warn_tsMessages", Program.Options.LangCulture).Replace("{NUMBER}", _informationsCount.ToString());
		}

		/// <summary>
		/// Each label comes from a localized template in which {NUMBER} is replaced by the matching
		/// counter.
		/// </summary>
		private void UpdateCounts()
		{
			tsErrors.Text = Program.LangResx.GetString("warn_tsErrors", Program.Options.LangCulture).Replace("{NUMBER}", _errorsCount.ToString());
			tsWarnings.Text = Program.LangResx.GetString("warn_tsWarnings", Program.Options.LangCulture).Replace("{NUMBER}", _warningsCount.ToString());
			tsMessages.Text = Program.LangResx.GetString("warn_tsMessages", Program.Options.LangCulture).Replace("{NUMBER}", _informationsCount.ToString());
		}

		private void tsCboGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The mode is saved even when the refresh is skipped during Load.
			if (tsCboGroup.Enabled) this.RefreshDisplay();
			Properties.Settings.Default.WarningsDisplayMode = tsCboGroup.SelectedIndex;
		}

		/// <summary>
		/// With CheckOnClick the button has already flipped Checked when Click fires, so the
		/// rebuild uses the new filter state.
		/// </summary>
		private void tsErrors_Click(object sender, EventArgs e)
		{
			this.RefreshDisplay();
		}

		private void tsWarnings_Click(object sender, EventArgs e)
		{
			this.RefreshDisplay();
		}

		private void tsMessages_Click(object sender, EventArgs e)
		{
			this.RefreshDisplay();
		}

		#endregion ToolStrip Methods

		#region Context Menu

		/// <summary>
		/// Enables items from the current state when the menu opens. Previous needs a single
		/// selection that is not the first row, and Next needs a single selection that is not the
		/// last.
		/// </summary>
		private void mnuCtxt_Opening(object sender, CancelEventArgs e)
		{
            mnuCtxtSelectAll.Enabled = flvMessages.Items.Count > 0;
			mnuCtxtCopy.Enabled = flvMessages.SelectedIndices.Count > 0;
			mnuCtxtClearType.Enabled = _messageTypes.Count > 0;
			mnuCtxtClearSel.Enabled = flvMessages.SelectedIndices.Count > 0;
			mnuCtxtPrevious.Enabled = flvMessages.SelectedIndices.Count == 1 && flvMessages.SelectedIndices[0] > 0;
			mnuCtxtNext.Enabled = flvMessages.SelectedIndices.Count == 1 && flvMessages.SelectedIndices[0] < flvMessages.Items.Count - 1;
		}

		private void mnuCtxtClearAll_Click(object sender, EventArgs e)
		{
			FileWindow activeWindow = _parent.GetActiveFileWindow();
			// "All files" mode, or having no active window, clears everything. Otherwise only
			// messages tied to the active window's name or filename are removed.
			if (tsCboGroup.SelectedIndex == 1 || activeWindow == null)
			{
				_messages.Clear();
			}
			else
			{
				for (int c = _messages.Count - 1; c >= 0; c--)
				{
					if (c <= _messages.Count 
                        && (_messages[c].File == activeWindow.WindowName || _messages[c].File == activeWindow.Filename))
					{
						this.RemoveMessage(_messages[c]);
					}
				}
			}
			this.RefreshDisplay();
		}

		private void mnuCtxtCopy_Click(object sender, EventArgs e)
		{
			string selection = "";
            foreach (int index in this.flvMessages.SelectedIndices)
            {
                ListViewItem item = this.flvMessages.Items[index];

                switch (item.ImageKey)
                {
                    case "btnError.gif":
                        selection = Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture);
                        break;

                    case "btnWarning.gif":
                        selection = Program.LangResx.GetString("warn_msgWarning", Program.Options.LangCulture);
                        break;

                    case "btnInfo2.gif":
                        selection = Program.LangResx.GetString("warn_msgInfo", Program.Options.LangCulture);
                        break;
                }

                // Each selected row becomes one line: a localized importance label chosen by the
                // image key, then the first four cell texts separated by tabs.
                selection += "\t" + item.SubItems[0].Text
                    + "\t" + item.SubItems[1].Text
                    + "\t" + item.SubItems[2].Text
                    + "\t" + item.SubItems[3].Text + "\n";
            }

            if (selection != null)
                Clipboard.SetText(selection);
		}

		/// <summary>
		/// Jumps to a message's location. If the message belongs to a file other than the active
		/// window, that window is looked up and activated, and navigation stops when it is not
		/// open. Any exception quietly ends the navigation.
		/// </summary>
		private void flvMessages_DoubleClick(object sender, EventArgs e)
        {
			FileWindow activeWindow = _parent.GetActiveFileWindow();
			if (activeWindow != null && flvMessages.SelectedIndices.Count == 1)
			{
				try
				{
					WarningMessage warning = (WarningMessage)flvMessages.SelectedObject;
					if (warning.File != activeWindow.ToString())
					{
						activeWindow = _parent.GetFileWindow(warning.File);
						if (activeWindow != null)
							activeWindow.Activate();
						else return;
					}

                    // A message tied to several objects selects all of FileObjectIds. If that
                    // attempt throws, the code falls back to selecting the single FileObjectId.
                    if (warning.FileObjectIds != null
                        && warning.FileObjectIds.Length > 0)
                    {// Multiple selection
                        try
                        {
                            List<int> ints = new List<int>();
                            for (int c = 0; c < warning.FileObjectIds.Length; c++)
                            {
                                ints.Add(warning.FileObjectIds[c]);
                            }
                            activeWindow.SetSelection(ints.ToArray(), true, true, true);
                            return;
                        }
                        catch (Exception) { }
                    }
                    activeWindow.SetSelection(new int[] { warning.FileObjectId }, true, true, true);
				}
				catch (Exception) { }
			}
		}

		private void flvMessages_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete
                && flvMessages.SelectedIndices.Count > 0)
			{
				this.mnuCtxtClearSel_Click(sender, e);
			}
		}

		private void mnuCtxtClearSel_Click(object sender, EventArgs e)
		{
			// GetModelObject maps each selected row to its message. RemoveMessage only changes
			// _messages, so SelectedIndices stays the same until the final RefreshDisplay.
			for (int c = flvMessages.SelectedIndices.Count - 1; c >= 0; c--)
			{
				if (c < flvMessages.SelectedIndices.Count)
				{
					try
					{
						this.RemoveMessage((WarningMessage)flvMessages.GetModelObject(flvMessages.SelectedIndices[c]));
					}
					catch { }
				}
			}
			this.RefreshDisplay();
		}

		private void mnuCtxtPrevious_Click(object sender, EventArgs e)
		{
			if (flvMessages.SelectedIndices.Count == 1)
			{
				// The bounds check relies on the enable rules in mnuCtxt_Opening and
				// flvMessages_SelectedIndexChanged, which keep the first row from reaching this
				// point. The double-click handler is then reused to navigate.
				int current = flvMessages.SelectedIndices[0];
				flvMessages.Items[current].Selected = false;
				flvMessages.Items[current-1].Selected = true;
				this.flvMessages_DoubleClick(sender, e);
			}
		}

		private void mnuCtxtNext_Click(object sender, EventArgs e)
		{
			if (flvMessages.SelectedIndices.Count == 1)
			{
				int current = flvMessages.SelectedIndices[0];
				flvMessages.Items[current].Selected = false;
				flvMessages.Items[current + 1].Selected = true;
				this.flvMessages_DoubleClick(sender, e);
			}
		}

        private void flvMessages_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column again reverses the direction. A new column always starts
            // ascending.
            if (e.Column == sortColumn)
            {
                // Reverse the current sort direction for this column.
                if (sortOrder == SortOrder.Ascending)
                {
                    sortOrder = SortOrder.Descending;
                }
                else
                {
                    sortOrder = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                sortOrder = SortOrder.Ascending;
            }

            // Set the new column that is sorted
            sortColumn = e.Column;
            BrightIdeasSoftware.OLVColumn baseColumn = this.flvMessages.ColumnsInDisplayOrder[e.Column];

            // The Sort by items are in the same order as the columns (Category, Default order,
            // Type, Description, Context, File, Line), so the item at e.Column's position is the
            // one ticked. Example: Default order is position 1, the Id column, which sorts back to
            // insertion order.
            this.flvMessages.Sort(baseColumn, sortOrder);

            // Tick only the sorted column
            for (int c = 0; c < this.mnuCtxtSort.DropDownItems.Count; c++)
            {
                ((ToolStripMenuItem)mnuCtxtSort.DropDownItems[c]).Checked = (c == e.Column);
            }
        }

        private void mnuCtxtSortCol_Click(object sender, EventArgs e)
        {
            // The item's position in the Sort by menu serves as the column index, following the
            // order described in flvMessages_ColumnClick.
            int columnIndex = this.mnuCtxtSort.DropDownItems.IndexOf((ToolStripMenuItem)sender);
            this.flvMessages_ColumnClick(sender, new ColumnClickEventArgs(columnIndex));
        }

		private void flvMessages_SelectedIndexChanged(object sender, EventArgs e)
		{
			// These toolbar enable rules mirror the ones mnuCtxt_Opening applies to the context
			// menu.
			tsCopy.Enabled = flvMessages.SelectedIndices.Count > 0;
			tsClearSel.Enabled = flvMessages.SelectedIndices.Count > 0;
			tsPrev.Enabled = flvMessages.SelectedIndices.Count == 1 && flvMessages.SelectedIndices[0] > 0;
			tsNext.Enabled = flvMessages.SelectedIndices.Count == 1 && flvMessages.SelectedIndices[0] < flvMessages.Items.Count - 1;
		}

		private void flvMessages_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Stores a new collection with every column's width as a string, in column index
			// order. WarningWindow_Load reads it back in that order.
			Properties.Settings.Default.WarningsColWith = new StringCollection();
			for (int c = 0; c < flvMessages.Columns.Count; c++)
			{
				Properties.Settings.Default.WarningsColWith.Add(flvMessages.Columns[c].Width.ToString());
			}
		}

		/// <summary>
		/// This and the toolbar handlers below reuse the context menu handlers, so both entry
		/// points behave the same.
		/// </summary>
		private void tsClearSel_Click(object sender, EventArgs e)
		{
			mnuCtxtClearSel_Click(sender, e);
		}

		private void tsPrev_Click(object sender, EventArgs e)
		{
			mnuCtxtPrevious_Click(sender, e);
		}

		private void tsNext_Click(object sender, EventArgs e)
		{
			mnuCtxtNext_Click(sender, e);
		}

		private void tsClearAll_Click(object sender, EventArgs e)
		{
			this.mnuCtxtClearAll_Click(sender, e);
		}

		private void tsCopy_Click(object sender, EventArgs e)
		{
			mnuCtxtCopy_Click(sender, e);
		}

        private void tsSelectAll_Click(object sender, EventArgs e)
        {
            mnuCtxtSelectAll_Click(sender, e);
        }

        private void mnuCtxtSelectAll_Click(object sender, EventArgs e)
        {
            // Selecting every row fires flvMessages_SelectedIndexChanged, which refreshes the
            // toolbar enable states.
            flvMessages.SelectAll();
        }

        #endregion Context Menu
    }
}
