/*
 * Lets the user build an ordered list of interpolation grids from single grid files and binary
 * grid sets, then writes them as one merged grid set. The add and import handlers read each file,
 * show one row per grid in lvGrids, and insert rows by ascending cell size and then area, unless
 * the user keeps a set's own order; each row's Name holds the path its grid is read from. Row
 * order is the priority: the move and delete buttons edit it, and RenumberRows rewrites the
 * priority column after each change. On Execute, CheckFormInputs validates the list and output
 * fields, then btnOk_Click rereads every row's file in list order, adds the grids to a new set and
 * writes it. Cell size and extents are kept only as display text, which the sort and the check
 * parse back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using dortavel.geodesy.transint.transformation;

namespace dortavel.geodesy.geosuite.transformer.grid
{
	/// <summary>
	/// Represents the window for merging several interpolation grid files into one grid set.
	/// </summary>
	public partial class MergeWindow : Form
	{
		#region *** Constructor ***

		/// <summary>
		/// Creates a new instance of the MergeWindow class.
		/// </summary>
		public MergeWindow()
		{
			// Builds the controls and wires the click, selection, double-click and load handlers
			// declared in the designer part.
			InitializeComponent();
		}

		#endregion

		#region *** Event handling ***

		/// <summary>
		/// Handles the event in which the Browse button for the output file has been clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void btnOutput_Click(object sender, EventArgs e)
		{
			// A new dialog is built on each click and seeded from txtOutput, so it opens at the
			// folder and name of the current output path.
			SaveFileDialog dlg = new SaveFileDialog();
			try
			{
				// Path.GetDirectoryName throws for an empty or malformed path; the empty catch
				// then leaves the dialog's default folder.
				dlg.InitialDirectory = Path.GetDirectoryName(txtOutput.Text);
			}
			catch (Exception) { }
			dlg.Title = MainForm.LangResx.GetString("merg_msgOutputFile", MainForm.LangCulture);
			dlg.Filter = MainForm.LangResx.GetString("merg_msgOutputFileFilter", MainForm.LangCulture);
			try
			{
				dlg.FileName = Path.GetFileNameWithoutExtension(txtOutput.Text);
			}
			catch (Exception)
			{
				// If the current text is not a usable path, the dialog starts with a blank name.
				dlg.FileName = "";
			}
			dlg.RestoreDirectory = true;
			// btnOk_Click writes to this path with no existence check of its own, so this prompt
			// is where an existing file is confirmed.
			dlg.OverwritePrompt = true;

			// Only OK replaces the text box; Cancel keeps the previous path.
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtOutput.Text = dlg.FileName;
		}

		/// <summary>
		/// Handles the event in which the Add button for grid files has been clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void btnFileAdd_Click(object sender, EventArgs e)
		{

			// openDlg is a shared designer field that btnOpen_Click also configures, so Title,
			// Filter and Multiselect are reset here on every click, and its last FileName supplies
			// the starting folder for both buttons.
			openDlg.Title = MainForm.LangResx.GetString("merg_msgFileAdd", MainForm.LangCulture);
			openDlg.Filter = MainForm.LangResx.GetString("merg_msgFileAddFilter", MainForm.LangCulture);
			openDlg.Multiselect = true;
			try
			{
				// On first use FileName is empty, GetDirectoryName throws and the catch keeps the
				// default folder.
				openDlg.InitialDirectory = Path.GetDirectoryName(openDlg.FileName);
			}
			catch (Exception) { }
			// Clears the previous selection so it is not offered again as the file name.
			openDlg.FileName = null;
			openDlg.RestoreDirectory = true;

			if (openDlg.ShowDialog(this) == DialogResult.OK)
			{
				// Layout stays suspended while rows are inserted; every return path below calls
				// ResumeLayout first.
				lvGrids.SuspendLayout();
				foreach (string filename in openDlg.FileNames)
				{
					// Each row's Name holds the full path, so this skips a file that is already
					// listed (IndexOfKey ignores case). The same Name is used later as the path to
					// read and check.
					if (lvGrids.Items.IndexOfKey(filename.ToLowerInvariant()) == -1 && File.Exists(filename))
					{
						// The loop exists so the Retry answer in the error box below can re-read
						// the same file; every other path reaches the break at its end or returns.
						while (true)
						{
							try
							{
								// read grid

								InterpolationGridSet grid = new InterpolationGridSet();

								// The file is first tried as a binary grid set; any exception from
								// here, including the rethrow from a failed sub-grid, drops to the
								// outer catch, which tries it as a single grid.
								grid.ReadFromBinaryFile(filename);
								// only when add one filename at a time
								if (openDlg.FileNames.Length == 1)
								{
									// Only a one-file selection copies the set's name, description
									// and path into the output fields, so the output path then
									// defaults to the file just read.
									txtName.Text = grid.GridName;
									txtDescr.Text = grid.GridDescription;
									txtOutput.Text = filename;
								}

								bool sortByArea = false;

								// Only sets with two or more sub-grids prompt; a set with one
								// sub-grid is appended without sorting.
								if (grid.SubItemsCount > 1)
								{
									// Yes keeps the set's own order by appending, No inserts each
									// sub-grid at its sorted place, and Cancel ends the whole add,
									// skipping any selected files not yet processed.
									switch (MessageBox.Show(MainForm.LangResx.GetString("merg_msgImportSort", MainForm.LangCulture).Replace("{FILE}", Path.GetFileName(filename)).Replace("\\n","\n"), MainForm.LangResx.GetString("merg_MergeWindow", MainForm.LangCulture), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
									{
										case DialogResult.Yes :
											sortByArea = false;
											break;
										case DialogResult.No:
											sortByArea = true;
											break;
										default :
											lvGrids.ResumeLayout();
											return;
									}
								}

								for (int i = 0; i <= grid.SubItemsCount - 1; i++)
								{
									try
									{
										InterpolationGridItem subgrid = grid.GetSubItem(i);

										ListViewItem item = new ListViewItem("");
										// The key is the sub-grid's own FileName, not the set
										// file's path, so btnOk_Click reads these paths and the
										// duplicate check above compares against them.
										item.Name = subgrid.FileName;

										item.SubItems.Add(Path.GetFileName(subgrid.FileName));
										item.SubItems.Add(subgrid.GridName);
										item.SubItems.Add(subgrid.GridDefinitionDate.ToString("dd.MM.yyyy"));

										// Format "llx / lly m - urx / ury m"; the sort scans and
										// CheckFormInputs split this text on whitespace and read
										// tokens 0, 2, 5 and 7. Example: "100 / 200 m - 400 / 600
										// m" gives area (400 - 100) * (600 - 200) = 120000.
										string ext = subgrid.LowerLeftCorner[0].ToString() + " / " + subgrid.LowerLeftCorner[1].ToString() + " m - " + subgrid.UpperRightCorner[0].ToString() + " / " + subgrid.UpperRightCorner[1].ToString() + " m";
										item.SubItems.Add(ext);

										// The trailing " m" is stripped with TrimEnd before
										// double.Parse wherever this column is read back.
										item.SubItems.Add(subgrid.CellSize.ToString() + " m");

										if (sortByArea)
										{
											// calculate area of grid
											double area = (subgrid.UpperRightCorner[0] - subgrid.LowerLeftCorner[0]) * (subgrid.UpperRightCorner[1] - subgrid.LowerLeftCorner[1]);

											// define InterpolationGridSetSorting
											int insertBefore = lvGrids.Items.Count;
											// The new row goes before the first existing row with
											// a larger cell size, or the same cell size and a
											// larger area; equal rows stay ahead of it, and with
											// no match it is appended. Example: rows of 10 m and
											// 50 m and a new 25 m grid give insertBefore = 1.
											for (int ii = 0; ii < lvGrids.Items.Count; ii++)
											{
												// ToString and double.Parse both use the current
												// culture, so the displayed number parses back to
												// the value written.
												double size = double.Parse(lvGrids.Items[ii].SubItems[5].Text.TrimEnd(new char[] { 'm', ' ' }));
												string[] exts = lvGrids.Items[ii].SubItems[4].Text.Split(new char[] { });
												double existArea = (double.Parse(exts[5]) - double.Parse(exts[0])) * (double.Parse(exts[7]) - double.Parse(exts[2]));

												if (subgrid.CellSize < size || (subgrid.CellSize == size && area < existArea))
												{
													insertBefore = ii;
													break;
												}
											}

											lvGrids.Items.Insert(insertBefore, item);
										}
										else
											lvGrids.Items.Add(item);

										subgrid = null; // clean up
									}
									catch (Exception ex)
									{
										// Clears every row in the list, then rethrows so the whole
										// file is retried as a single grid.
										lvGrids.Items.Clear();
										grid = null; // clean up
										throw ex;
									}
								}
								grid = null; // clean up
								RenumberRows();
							}
							catch (Exception)
							{

								// read grid

								InterpolationGridItem grid = new InterpolationGridItem();

								try
								{
									// Second attempt: the file is read as a single grid, and its
									// row is always placed in sorted order without asking.
									grid.ReadFromFile(filename);

									ListViewItem item = new ListViewItem("");

									// For a single grid the key is the chosen path itself.
									item.Name = filename;
									item.SubItems.Add(Path.GetFileName(filename));
									item.SubItems.Add(grid.GridName);
									item.SubItems.Add(grid.GridDefinitionDate.ToString("dd.MM.yyyy"));

									string ext = grid.LowerLeftCorner[0].ToString() + " / " + grid.LowerLeftCorner[1].ToString() + " m - " + grid.UpperRightCorner[0].ToString() + " / " + grid.UpperRightCorner[1].ToString() + " m";
									item.SubItems.Add(ext);

									item.SubItems.Add(grid.CellSize.ToString() + " m");

									// calculate area of grid
									double area = (grid.UpperRightCorner[0] - grid.LowerLeftCorner[0]) * (grid.UpperRightCorner[1] - grid.LowerLeftCorner[1]);

									// define InterpolationGridSetSorting
									int insertBefore = lvGrids.Items.Count;
									// Same ordering rule as for sorted set sub-grids: smaller cell
									// size first, then smaller area.
									for (int i = 0; i < lvGrids.Items.Count; i++)
									{
										double size = double.Parse(lvGrids.Items[i].SubItems[5].Text.TrimEnd(new char[] { 'm', ' ' }));
										string[] exts = lvGrids.Items[i].SubItems[4].Text.Split(new char[] { });
										double existArea = (double.Parse(exts[5]) - double.Parse(exts[0])) * (double.Parse(exts[7]) - double.Parse(exts[2]));

										if (grid.CellSize < size || (grid.CellSize == size && area < existArea))
										{
											insertBefore = i;
											break;
										}
									}

									lvGrids.Items.Insert(insertBefore, item);


									grid = null; // clean up
								}
								catch (Exception)
								{
									// The default button is Ignore, which falls through to the
									// break below and moves on to the next file.
									DialogResult ret = MessageBox.Show(MainForm.LangResx.GetString("merg_msgFileAddError", MainForm.LangCulture).Replace("\\n", "\n").Replace("{FILE}", filename), MainForm.LangResx.GetString("merg_msgFileAddTitle", MainForm.LangCulture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3);
									if (ret == DialogResult.Retry)
									{
										// Restarts the while loop, reading the same file again
										// from the set attempt.
										continue;
									}
									else if (ret == DialogResult.Abort)
									{
										lvGrids.ResumeLayout();
										// Abort ends the whole add; rows added so far stay, and
										// files not yet processed are skipped.
										return;
									}
								}
							}
							break;
						}
					}
				}

				// Rewrites the priority column as 1..n after all inserts.
				RenumberRows();

				lvGrids.ResumeLayout();
			}
		}

		/// <summary>
		/// Handles the event in which the Delete button for grid files has been clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void btnFileDel_Click(object sender, EventArgs e)
		{
			// Nothing happens when no row is selected.
			if (lvGrids.SelectedIndices.Count > 0)
			{
				// The first selected index is kept to choose the new selection after removal.
				int selIndex = lvGrids.SelectedIndices[0];

				// Walking backwards removes the last selected item first, so the earlier entries
				// of SelectedItems keep their positions during the loop.
				for (int i = lvGrids.SelectedIndices.Count - 1; i >= 0; i--)
				{
					if (lvGrids.Items.IndexOfKey(lvGrids.SelectedItems[i].Name) > -1)
					{
						try
						{
							lvGrids.Items.RemoveByKey(lvGrids.SelectedItems[i].Name);
						}
						catch (Exception) { }
					}
				}

				// Selects the row above the first removed one, or the top row. Example: rows 0 to
				// 4 with 2 and 3 selected leave three rows, selIndex is 2 and row 1 becomes
				// selected.
				if (lvGrids.Items.Count >= selIndex && selIndex > 0)
					lvGrids.Items[selIndex - 1].Selected = true;
				else if (lvGrids.Items.Count > 0)
					lvGrids.Items[0].Selected = true;

				RenumberRows();
			}
		}

		/// <summary>
		/// Renumbers the rows of the grid list.
		/// </summary>
		private void RenumberRows()
		{
			// re-number
			for (int r = 0; r < lvGrids.Items.Count; r++)
				lvGrids.Items[r].Text = (r + 1).ToString();
		}

		private void lvGrids_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnFileDel.Enabled = lvGrids.SelectedIndices.Count > 0;
			// Up stays disabled while the top row is selected and Down while the last row is,
			// which keeps Index - 1 and Index + 1 in range in the move handlers.
			btnMoveUp.Enabled = lvGrids.SelectedIndices.Count > 0 && lvGrids.SelectedIndices.IndexOf(0) == -1;
			btnMoveDown.Enabled = lvGrids.SelectedIndices.Count > 0 && lvGrids.SelectedIndices.IndexOf(lvGrids.Items.Count - 1) == -1;
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			lvGrids.SuspendLayout();
			// Ascending order moves a block of adjacent selected rows up as one: with rows 2 and 3
			// selected, row 2 moves to 1, then row 3 to 2.
			for (int i = 0; i < lvGrids.SelectedIndices.Count; i++)
			{
				ListViewItem insertItem = lvGrids.SelectedItems[i];
				ListViewItem switchItem = lvGrids.Items[insertItem.Index - 1];
				insertItem.Remove();
				// switchItem sits above, so removing insertItem leaves its index unchanged and
				// inserting at that index puts insertItem just before it.
				lvGrids.Items.Insert(switchItem.Index, insertItem);
			}
			RenumberRows();
			lvGrids.ResumeLayout();
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			lvGrids.SuspendLayout();
			// Descending order moves a block of adjacent selected rows down as one, lowest first.
			for (int i = lvGrids.SelectedIndices.Count - 1; i >= 0; i--)
			{
				ListViewItem insertItem = lvGrids.SelectedItems[i];
				ListViewItem switchItem = lvGrids.Items[insertItem.Index + 1];
				insertItem.Remove();
				// Removing insertItem shifts switchItem up by one, so +1 lands after it. Example:
				// item at 2 and switchItem at 3; after removal switchItem is at 2, and the item is
				// inserted at 3.
				lvGrids.Items.Insert(switchItem.Index + 1, insertItem);
			}
			RenumberRows();
			lvGrids.ResumeLayout();
		}


		/// <summary>
		/// Handles the event in which the window has been loaded.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void MergeWindow_Load(object sender, EventArgs e)
		{
			MainForm.UpdateUI(this);
		}

		/// <summary>
		/// Handles the event in which the OK button has been clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The event arguments.</param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// check input parameters
			if (CheckFormInputs())
			{
				this.Cursor = Cursors.WaitCursor;
				// DoEvents lets the wait cursor paint before the blocking reads and write.
				Application.DoEvents();

				try
				{
					// Rows are added in list order, so the priority column decides the order of
					// AddGridItem calls on the merged set.
					InterpolationGridSet grid = new InterpolationGridSet(txtName.Text, txtDescr.Text);

					for (int i = 0; i < lvGrids.Items.Count; i++)
					{
						try
						{
							InterpolationGridItem subgrid = new InterpolationGridItem();
							try
							{
								// Each row is first read as a single grid, then as a binary set
								// whose sub-grids are all added; the add handler tries the two
								// forms in the opposite order.
								subgrid.ReadFromFile(lvGrids.Items[i].Name);
								grid.AddGridItem(ref subgrid);
							}
							catch (Exception)
							{
								InterpolationGridSet subgridset = new InterpolationGridSet();
								subgridset.ReadFromBinaryFile(lvGrids.Items[i].Name);
								for (int j = 0; j < subgridset.SubItemsCount; j++)
								{
									InterpolationGridItem set2subgrid = subgridset.GetSubItem(j);
									grid.AddGridItem(ref set2subgrid);
								}
							}
						}
						catch (Exception)
						{

							// When both reads fail, the merge stops before anything is written;
							// the cursor is reset here because this return skips the reset at the
							// end.
							MessageBox.Show(this, MainForm.LangResx.GetString("merg_msgFileAddError", MainForm.LangCulture).Replace("{FILE}", lvGrids.Items[i].SubItems[1].Text).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							this.Cursor = Cursors.Default;

							return;
						}
					}

					grid.WriteToGeosuiteGrid(txtOutput.Text);
					grid = null; // clean up
					// btnOk has no DialogResult of its own, so only this assignment closes the
					// modal window, and only after a successful write.
					this.DialogResult = DialogResult.OK;
				}
				catch (Exception)
				{
					// Any other exception, such as a failed write, leaves DialogResult unset, so
					// the window stays open and no success message follows.
					MessageBox.Show(this, MainForm.LangResx.GetString("merg_msgGridWriteError", MainForm.LangCulture).Replace("{FILE}", txtOutput.Text).Replace("\\n","\n"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}

				this.Cursor = Cursors.Default;

				if (this.DialogResult == DialogResult.OK)
					MessageBox.Show(MainForm.LangResx.GetString("merg_msgGridWriteSuccess", MainForm.LangCulture).Replace("{FILE}", txtOutput.Text), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Returns true if all mandatory fields in the form have valid inputs else false.
		/// </summary>
		/// <returns>True if all mandatory fields in the form have valid inputs else false.</returns>
		private bool CheckFormInputs()
		{
			// A merge needs at least two rows.
			if (lvGrids.Items.Count <= 1)
			{
				MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", grpInput.Text.TrimEnd(new char[]{':'})).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				for(int i=0; i < lvGrids.Items.Count; i++) {
					// For each missing file, Yes goes on with the checks and No cancels the
					// execute.
					if (!File.Exists(lvGrids.Items[i].Name))
					{
						if (MessageBox.Show(this, MainForm.LangResx.GetString("merg_msgGridFileError", MainForm.LangCulture).Replace("{FILE}", lvGrids.Items[i].SubItems[1].Text).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
							return false;
					}
				}

				// Seeds of 0 and double.MaxValue mean the first row cannot trigger the warning
				// when its cell size is positive.
				double size = 0;
				double area = double.MaxValue;
				bool showWarning = false;

				for (int i = 0; i < lvGrids.Items.Count; i++)
				{
					double thisSize = double.Parse(lvGrids.Items[i].SubItems[5].Text.TrimEnd(new char[] { 'm', ' ' }));
					string[] exts = lvGrids.Items[i].SubItems[4].Text.Split(new char[] { });
					double thisArea = (double.Parse(exts[5]) - double.Parse(exts[0])) * (double.Parse(exts[7]) - double.Parse(exts[2]));

					// Stops at the first row that breaks the ascending cell size, then area, order
					// the sorted inserts build. Example: a 10 m row followed by a 5 m row warns
					// because 5 < 10.
					if (thisSize < size || (thisSize == size && thisArea < area))
					{
						showWarning = true;
						break;
					}

					size = thisSize;
					area = thisArea;
				}

				if (showWarning)
				{
					// OK accepts the current order; any other answer cancels the execute.
					if (MessageBox.Show(this, MainForm.LangResx.GetString("merg_msgGridPriorityWarning", MainForm.LangCulture).Replace("\\n", "\n"), colGridPriority.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
						return false;
				}

				// The grid name must be non-blank after trimming; a blank description only asks,
				// and Yes accepts it.
				if (txtName.Text.Trim() == "")
				{
					MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblName.Text.TrimEnd(new char[]{':'})).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				else
				{
					if (txtDescr.Text.Trim() == "")
					{
						if (MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputDescrMissing", MainForm.LangCulture).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
							return false;
					}

					// Unlike the name, the output path is compared to "" untrimmed, so whitespace
					// alone passes this check.
					if (txtOutput.Text == "")
					{
						MessageBox.Show(this, MainForm.LangResx.GetString("main_msgInputMissingError", MainForm.LangCulture).Replace("{NAME}", lblOutput.Text.TrimEnd(new char[]{':'})).Replace("\\n","\n"), MainForm.LangResx.GetString("para_msgInputError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
					else
					{
						return true;
					}
				}
			}
		}

		/// <summary>
		/// Replaces the whole list with the sub-grids of one set file and takes its name,
		/// description and path; the button is hidden in the designer.
		/// </summary>
		private void btnOpen_Click(object sender, EventArgs e)
		{

			openDlg.Title = MainForm.LangResx.GetString("merg_msgFileImport", MainForm.LangCulture);
			openDlg.Filter = MainForm.LangResx.GetString("merg_msgFileImportFilter", MainForm.LangCulture);
			openDlg.Multiselect = false;
			try
			{
				openDlg.InitialDirectory = Path.GetDirectoryName(openDlg.FileName);
			}
			catch (Exception) { }
			openDlg.FileName = null;
			openDlg.RestoreDirectory = true;

			if (openDlg.ShowDialog(this) == DialogResult.OK)
			{
				string filename = openDlg.FileName;

				try
				{
					// read grid

					InterpolationGridSet grid = new InterpolationGridSet();

					// If this read throws, the list and text boxes are left as they were.
					grid.ReadFromBinaryFile(filename);

					txtName.Text = grid.GridName;
					txtDescr.Text = grid.GridDescription;
					txtOutput.Text = filename;
					// The fields are overwritten and the list cleared before any sub-grid is
					// added, so a later sub-grid failure leaves an empty list under the new
					// fields.
					lvGrids.Items.Clear();

					for (int i = 0; i <= grid.SubItemsCount - 1; i++)
					{
						try
						{
							InterpolationGridItem subgrid = grid.GetSubItem(i);

							ListViewItem item = new ListViewItem("");
							item.Name = subgrid.FileName;

							item.SubItems.Add(Path.GetFileName(subgrid.FileName));
							item.SubItems.Add(subgrid.GridName);
							item.SubItems.Add(subgrid.GridDefinitionDate.ToString("dd.MM.yyyy"));

							string ext = subgrid.LowerLeftCorner[0].ToString() + " / " + subgrid.LowerLeftCorner[1].ToString() + " m - " + subgrid.UpperRightCorner[0].ToString() + " / " + subgrid.UpperRightCorner[1].ToString() + " m";
							item.SubItems.Add(ext);

							item.SubItems.Add(subgrid.CellSize.ToString() + " m");

							// calculate area of grid
							double area = (subgrid.UpperRightCorner[0] - subgrid.LowerLeftCorner[0]) * (subgrid.UpperRightCorner[1] - subgrid.LowerLeftCorner[1]);

							// define InterpolationGridSetSorting
							int insertBefore = lvGrids.Items.Count;
							// Unlike the add handler, import always inserts in sorted order
							// without asking.
							for (int ii = 0; ii < lvGrids.Items.Count; ii++)
							{
								double size = double.Parse(lvGrids.Items[ii].SubItems[5].Text.TrimEnd(new char[] { 'm', ' ' }));
								string[] exts = lvGrids.Items[ii].SubItems[4].Text.Split(new char[] { });
								double existArea = (double.Parse(exts[5]) - double.Parse(exts[0])) * (double.Parse(exts[7]) - double.Parse(exts[2]));

								if (subgrid.CellSize < size || (subgrid.CellSize == size && area < existArea))
								{
									insertBefore = ii;
									break;
								}
							}

							lvGrids.Items.Insert(insertBefore, item);

							subgrid = null; // clean up
						}
						catch (Exception ex)
						{
							lvGrids.Items.Clear();
							grid = null; // clean up
							throw ex;
						}
					}

					grid = null; // clean up
					RenumberRows();
				}
				catch (Exception)
				{
					// The message names the set file; rows and fields stay as the failure left
					// them.
					MessageBox.Show(MainForm.LangResx.GetString("merg_msgFileAddError", MainForm.LangCulture).Replace("\\n", "\n").Replace("{FILE}", filename), MainForm.LangResx.GetString("merg_msgFileAddTitle", MainForm.LangCulture), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3);
				}
			}
		}

		private void txtOutput_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking the path box opens the same save dialog as the browse button.
			btnOutput_Click(sender, e);
		}
		#endregion
	}
}
