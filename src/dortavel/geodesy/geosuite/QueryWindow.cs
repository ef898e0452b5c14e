/*
 * Lets the user pick a line type of the active file window, write a selection expression and an
 * update expression, then preview or apply them against that file, and keep named favorites of
 * such queries. Favorites live in a Hashtable keyed by name; the constructor loads it from
 * queries.dat under the user's application data folder and FormClosing writes it back. Line types
 * come from _fileLineTypes, which maps keys to display texts. The combo box shows the display
 * texts, while favorites and settings store the keys, so several handlers search the dictionary by
 * value to get the key back. CheckFormInputs is the one path to the file window's SelectRows and
 * serves preview, adding a favorite and execution alike.
 */
#region Using Directives
using System;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using dortavel.geodesy.drawing;
using System.IO;
using dortavel.geodesy.geosuite.Properties;
#endregion

namespace dortavel.geodesy.geosuite {
	public partial class QueryWindow : Form {
		/// <summary>
		/// _parent is asked for the currently active file window; _fileWindow is the window the
		/// queries run against and is replaced in QueryWindow_Activated when another one becomes
		/// active.
		/// </summary>
		private MainForm _parent = null;
		private FileWindow _fileWindow = null;

		/// <summary>
		/// Keys are the line type identifiers that get stored in settings and favorites; values are
		/// the texts shown in cboLineTypes.
		/// </summary>
		private Dictionary<string, string> _fileLineTypes = new Dictionary<string, string>();
		/// <summary>
		/// Replaced in the constructor by the table read from queries.dat.
		/// </summary>
		private Hashtable _favorites = new Hashtable();

		/// <summary>
		/// Chooses what CheckFormInputs reports after SelectRows: a preview list for Preview, a
		/// count message for Execution, nothing for AddFavorite. Only Execution passes false as the
		/// fourth SelectRows argument.
		/// </summary>
		private enum CheckFormInputsType {
			Execution,
			AddFavorite,
			Preview
		}
		/// <summary>
		/// Marked serializable because instances are stored in the Hashtable that is written to
		/// queries.dat. LineTypeName holds a key of _fileLineTypes, not the display text.
		/// </summary>
		[Serializable]
		public class Favorite {
			private string _name;
			private string _lineType;
			private string _select;
			private string _update;

			public string Name { get { return _name; } }
			public string LineTypeName { get { return _lineType; } }
			public string SelectionCommand { get { return _select; } }
			public string UpdateCommand { get { return _update; } }

			private Favorite() { }
			public Favorite(string name, string lineType, string select, string update) {
				_name = name;
				_lineType = lineType;
				_select = select;
				_update = update;
			}
		}
		/// <summary>
		/// Hashtable.Add throws on a duplicate name, so tsFavAdd_Click removes an existing favorite
		/// first, once the user has confirmed the replacement.
		/// </summary>
		private void AddFavorite(Favorite favorite) {
			_favorites.Add(favorite.Name, favorite);
		}
		/// <summary>
		/// The return value tells tsFavDel_Click whether a list entry should be dropped as well.
		/// </summary>
		private bool RemoveFavorite(string name) {
			if (_favorites.ContainsKey(name)) {
				_favorites.Remove(name);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Hashtable value order is unspecified; tsFavList is sorted, so the display order does not
		/// depend on it. A null table yields null, which UpdateFavoritesList checks for.
		/// </summary>
		private Favorite[] GetFavorites() {
			if (_favorites != null) {
				Favorite[] ret = new Favorite[_favorites.Count];
				_favorites.Values.CopyTo(ret, 0);
				return ret;
			}
			return null;
		}
		/// <summary>
		/// The Hashtable indexer yields null for an unknown name, so callers test the result for
		/// null.
		/// </summary>
		private Favorite GetFavoriteByName(string name) {
			return (Favorite)_favorites[name];
		}
		#region Constructors
		/// <summary>
		/// The favorites path must stay identical to the one used in MainForm_FormClosing.
		/// </summary>
		public QueryWindow(MainForm parent, FileWindow fileWin) {
			InitializeComponent();

			_parent = parent;
			_fileWindow = fileWin;
			_favorites = Serialization.GetSettingFromFile<Hashtable>(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
				"dortavel"+Path.DirectorySeparatorChar+"GeoSuite" + Path.DirectorySeparatorChar + "queries.dat");
		}
		#endregion

		/// <summary>
		/// With no active file window, every top-level control is disabled; controls inside the
		/// group boxes follow their parent. When a different window has become active, it is
		/// adopted and all options are rebuilt; if it is the same window, the user's edits are left
		/// as they are.
		/// </summary>
		private void QueryWindow_Activated(object sender, EventArgs e) {
			if (_parent.GetActiveFileWindow() == null) {
				foreach (Control item in this.Controls) {
					item.Enabled = false;
				}
			} else {
				foreach (Control item in this.Controls) {
					item.Enabled = true;
				}

				if (_parent.GetActiveFileWindow() != _fileWindow) {
					_fileWindow = _parent.GetActiveFileWindow();
					UpdateOptionsToCurrentFile();
				}
			}
		}

		private void QueryWindow_Load(object sender, EventArgs e) {

			MainForm.UpdateUI(this);

			// Turns the two-character sequence backslash-n in the label texts into a real line
			// break.
			this.lblSelectInfo.Text = this.lblSelectInfo.Text.Replace("\\n", "\n");
			this.lblUpdateInfo.Text = this.lblUpdateInfo.Text.Replace("\\n", "\n");

			UpdateFavoritesList();
			UpdateOptionsToCurrentFile();
		}

		/// <summary>
		/// The operator submenus are rebuilt here, while the column submenus are rebuilt in
		/// cboLineTypes_SelectedIndexChanged, which setting SelectedItem below can fire. The last
		/// used line type and both expression texts are read back from settings on each call, so
		/// any unsaved text in the boxes is overwritten.
		/// </summary>
		private void UpdateOptionsToCurrentFile() {

			cboLineTypes.Items.Clear();
			this.ctxtMnuSelectConst.DropDownItems.Clear();
			this.ctxtMnuSelectComp.DropDownItems.Clear();
			this.ctxtMnuSelectLogical.DropDownItems.Clear();

			_fileLineTypes = _fileWindow.GetGridFileLineTypes();

			cboLineTypes.Items.AddRange(_fileLineTypes.Values.ToArray<string>());
			cboLineTypes.SelectedItem = _fileWindow.GetSelectedRowTypeDescr();
			this.ctxtMnuUpdateConst.DropDownItems.Clear();
			this.ctxtMnuUpdateComp.DropDownItems.Clear();
			this.ctxtMnuUpdateLogical.DropDownItems.Clear();

			// The same comparison and arithmetic items serve both boxes, but the update box gets a
			// shorter logical list, set up below.
			String[] ops = new String[] { "+", "-", "*", "/", "^", "%", ">", "<", ">=", "<=", "==", "!=" };
			String[] logops = new String[] { "AND", "OR", "NOT", "\"\"" };
			String[] cons = new String[] { "True", "False", "NULL" };
			for (int i = 0; i < cons.Length; i++) {
				this.ctxtMnuSelectConst.DropDownItems.Add(new ToolStripMenuItem(cons[i], null, ctxtMnuSelOp_Click));
			}
			for (int i = 0; i < ops.Length; i++) {
				this.ctxtMnuSelectComp.DropDownItems.Add(new ToolStripMenuItem(ops[i], null, ctxtMnuSelOp_Click));
			}
			for (int i = 0; i < logops.Length; i++) {
				this.ctxtMnuSelectLogical.DropDownItems.Add(new ToolStripMenuItem(logops[i], null, ctxtMnuSelOp_Click));
			}
			logops = new String[] { "&&", "\"\"" };
			for (int i = 0; i < cons.Length; i++) {
				this.ctxtMnuUpdateConst.DropDownItems.Add(new ToolStripMenuItem(cons[i], null, ctxtMnuUpdOp_Click));
			}
			for (int i = 0; i < ops.Length; i++) {
				this.ctxtMnuUpdateComp.DropDownItems.Add(new ToolStripMenuItem(ops[i], null, ctxtMnuUpdOp_Click));
			}
			for (int i = 0; i < logops.Length; i++) {
				this.ctxtMnuUpdateLogical.DropDownItems.Add(new ToolStripMenuItem(logops[i], null, ctxtMnuUpdOp_Click));
			}

			// Settings store the key, so it is mapped to its display text. For example, a stored
			// key K1 with the entry K1 → Road selects Road; a key missing from this file leaves
			// the current selection as it is.
			if (Settings.Default.LastQueryLineType != null &&
				_fileLineTypes.ContainsKey(Settings.Default.LastQueryLineType)) {
				this.cboLineTypes.SelectedItem = _fileLineTypes[Settings.Default.LastQueryLineType];
			}
			this.rtxtSelect.Text = Settings.Default.LastQuerySelect;
			this.rtxtUpdate.Text = Settings.Default.LastQuestUpdate;
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				Serialization.SetSettingToFile<Hashtable>(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
					"dortavel" + Path.DirectorySeparatorChar + "GeoSuite" + Path.DirectorySeparatorChar + "queries.dat", _favorites);
			} catch (Exception) { }
		}

		private void UpdateFavoritesList() {
			tsFavList.Items.Clear();

			Favorite[] fav = GetFavorites();
			if (fav != null) {
				foreach (Favorite item in fav) {
					tsFavList.Items.Add(item.Name);
				}
			}
		}
		#region Select Context Menu
		/// <summary>
		/// Replaces the current selection with the item's text. For the empty quote pair, the caret
		/// is moved back one place so it lands between the quotes: inserted at 10, the caret sits
		/// at 12 and moves to 11.
		/// </summary>
		private void ctxtMnuSelOp_Click(object sender, EventArgs e) {
			rtxtSelect.SelectedText = ((ToolStripMenuItem)sender).Text;
			if (((ToolStripMenuItem)sender).Text == "\"\"") {
				rtxtSelect.SelectionStart = rtxtSelect.SelectionStart - 1;
			}
		}
		#endregion
		#region Update Context Menu
		/// <summary>
		/// Same as ctxtMnuSelOp_Click, but for the update box.
		/// </summary>
		private void ctxtMnuUpdOp_Click(object sender, EventArgs e) {
			rtxtUpdate.SelectedText = ((ToolStripMenuItem)sender).Text;
			if (((ToolStripMenuItem)sender).Text == "\"\"") {
				rtxtUpdate.SelectionStart = rtxtUpdate.SelectionStart - 1;
			}
		}
		#endregion

		private void cboLineTypes_SelectedIndexChanged(object sender, EventArgs e) {
			if (cboLineTypes.SelectedItem != null) {
				// Tag holds the last line type handled, so selecting the same text again leaves
				// the column submenus as they are.
				if (cboLineTypes.Tag == null || cboLineTypes.SelectedItem.ToString() != cboLineTypes.Tag.ToString()) {

					cboLineTypes.Tag = cboLineTypes.SelectedItem;

					// neue Attributvariablen an Field-Explorer uebergeben
					String lineTypeName = cboLineTypes.SelectedItem.ToString();
					Dictionary<string, string> attributes = _fileWindow.GetLineAttributes(lineTypeName);
					this.ctxtMnuSelectCol.DropDownItems.Clear();
					this.ctxtMnuUpdateCol.DropDownItems.Clear();
					// Items are numbered from 1 and shown as "1 - description". The attribute key
					// is passed as the item's Name, which the column click handlers insert.
					if (attributes.Count > 0) {
						int i = 1;
						foreach (string item in attributes.Keys) {
							this.ctxtMnuSelectCol.DropDownItems.Add(new ToolStripMenuItem(i.ToString() + " - " + attributes[item],
								null, ctxtMnuSelCol_Click, item));
							this.ctxtMnuUpdateCol.DropDownItems.Add(new ToolStripMenuItem(i.ToString() + " - " + attributes[item],
								null, ctxtMnuUpdCol_Click, item));
							i++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts the attribute key in square brackets at the caret.
		/// </summary>
		private void ctxtMnuSelCol_Click(object sender, EventArgs e) {
			rtxtSelect.SelectedText = "[" + ((ToolStripMenuItem)sender).Name + "]";
		}
		private void ctxtMnuUpdCol_Click(object sender, EventArgs e) {
			rtxtUpdate.SelectedText = "[" + ((ToolStripMenuItem)sender).Name + "]";
		}

		private void btnCheck_Click(object sender, EventArgs e) {
			this.CheckFormInputs(CheckFormInputsType.Preview);
		}
		/// <summary>
		/// Checks line type, selection and update text in that order; the first missing one gets a
		/// warning and the focus, and false is returned. Otherwise SelectRows runs, and true is
		/// returned unless it throws.
		/// </summary>
		private bool CheckFormInputs(CheckFormInputsType checkType) {
			if (cboLineTypes.SelectedIndex == -1) {
				MessageBox.Show(this,
				Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", this.grpLineType.Text).Replace("\\n", "\n"),
					Program.LangResx.GetString("para_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cboLineTypes.Focus();
				return false;
			}
			if (this.rtxtSelect.Text == "") {
				MessageBox.Show(this,
				Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", this.grpSelect.Text).Replace("\\n", "\n"),
					Program.LangResx.GetString("para_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				rtxtSelect.Focus();
				return false;
			}
			if (this.rtxtUpdate.Text == "") {
				MessageBox.Show(this,
				Program.LangResx.GetString("ilir_msgInputMissingError", Program.Options.LangCulture).Replace("{NAME}", this.grpUpdate.Text).Replace("\\n", "\n"),
					Program.LangResx.GetString("para_msgInputError", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				rtxtUpdate.Focus();
				return false;
			}

			string select = this.rtxtSelect.Text;
			try {
				List<KeyValuePair<string, object>>[] oldValues = null;
				Cursor = Cursors.WaitCursor;
				int[] rowIndexes = this._fileWindow.SelectRows(this.cboLineTypes.SelectedItem.ToString(), ref select,
					this.rtxtUpdate.Text, checkType != CheckFormInputsType.Execution, out oldValues);
				// This line is skipped when SelectRows throws, so the catch block restores the
				// cursor as well.
				Cursor = Cursors.Default;
				if (checkType == CheckFormInputsType.Preview) {
					if (rowIndexes.Length > 0) {
						string[][] info = new string[rowIndexes.Length][];
						for (int i = 0; i < info.Length; i++) {

							info[i] = new string[2];
							info[i][0] = (rowIndexes[i] + 1).ToString();
							info[i][1] = "";
							for (int j = 0; j < oldValues[i].Count; j++) {
								info[i][1] += oldValues[i][j].Key + " = " + oldValues[i][j].Value.ToString() + "\n";
							}
						}
						ListViewBox lv = new ListViewBox();
						lv.ShowDialog(Program.LangResx.GetString("quer_msgCheckChanges", Program.Options.LangCulture),
							Program.LangResx.GetString("quer_msgCheckChangesOk", Program.Options.LangCulture)
							.Replace("\\n", "\n").Replace("{NUM}", rowIndexes.Length.ToString()),
							new string[] {
								Program.LangResx.GetString("quer_colCheckLine", Program.Options.LangCulture),
								Program.LangResx.GetString("quer_colCheckAttr", Program.Options.LangCulture) }, info);

					} else {
						MessageBox.Show(Program.LangResx.GetString("quer_msgCheckChangesSelEmpty", Program.Options.LangCulture),
							Program.LangResx.GetString("quer_msgCheckChanges", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				} else if (checkType == CheckFormInputsType.Execution) {
					MessageBox.Show(
							Program.LangResx.GetString("quer_msgExecuteOk", Program.Options.LangCulture).Replace("{NUM}", rowIndexes.Length.ToString()),
						Program.LangResx.GetString("quer_msgCheckChanges", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return true;
			} catch (Exception ex) {
				Cursor = Cursors.Default;
				MessageBox.Show(ex.Message.Replace("\\n", "\n"), Program.LangResx.GetString("warn_msgError", Program.Options.LangCulture),
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}

		/// <summary>
		/// The loop repeats until the user gives an unused name or confirms replacing an existing
		/// one. Cancelling the input box returns without adding anything.
		/// </summary>
		private void tsFavAdd_Click(object sender, EventArgs e) {
			if (this.CheckFormInputs(CheckFormInputsType.AddFavorite)) {
				InputBox ib = new InputBox();
				string favName;
				while (true) {
					if (ib.ShowDialog(Program.LangResx.GetString("quer_msgFavInput", Program.Options.LangCulture).Replace("\\n", "\n"),
							Program.LangResx.GetString("quer_msgFavAdd", Program.Options.LangCulture), "", false, false) == DialogResult.OK) {
						favName = ib.InputText;
						if (GetFavoriteByName(favName) != null) {
							if (MessageBox.Show(this, Program.LangResx.GetString("quer_msgFavReplace", Program.Options.LangCulture).Replace("{NAME}", favName),
								Program.LangResx.GetString("quer_msgFavAdd", Program.Options.LangCulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) {
								continue;
							} else {
								this.RemoveFavorite(favName);
							}
						}
						break;
					} else {
						return;
					}
				}
				// line type name
				string lineType = "";
				// Maps the shown text back to its key; if nothing matches, the favorite is stored
				// with an empty line type.
				foreach (KeyValuePair<string, string> item in _fileLineTypes) {
					if (item.Value.CompareTo(cboLineTypes.SelectedItem.ToString()) == 0) {
						lineType = item.Key;
						break;
					}
				}

				this.AddFavorite(new Favorite(favName, lineType, this.rtxtSelect.Text, this.rtxtUpdate.Text));
				if (!tsFavList.Items.Contains(favName)) {
					tsFavList.Items.Add(favName);
				}
				// The combo box is disabled while its selection is set, so
				// tsFavList_SelectedIndexChanged does not load the favorite back into the boxes.
				tsFavList.Enabled = false;
				tsFavList.SelectedItem = favName;
				tsFavList.Enabled = true;
			}
		}

		private void tsFavDel_Click(object sender, EventArgs e) {
			if (tsFavList.SelectedItem != null && this.RemoveFavorite(tsFavList.SelectedItem.ToString())) {
				tsFavList.Items.Remove(tsFavList.SelectedItem);
			}
			// The delete button stays enabled only while favorites remain in the list.
			tsFavDel.Enabled = tsFavList.Items.Count > 0;

		}

		private void tsPlay_Click(object sender, EventArgs e) {
			// Runs whatever is in the boxes now, which selecting a favorite has already filled in.
			btnOk_Click(sender, e);
		}

		/// <summary>
		/// After a successful run, the line type key and both texts are saved for
		/// UpdateOptionsToCurrentFile to restore. Setting DialogResult closes the dialog when it is
		/// shown modally.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			if (this.CheckFormInputs(CheckFormInputsType.Execution)) {

				foreach (KeyValuePair<string, string> item in _fileLineTypes) {
					if (item.Value.CompareTo(cboLineTypes.SelectedItem.ToString()) == 0) {
						Settings.Default.LastQueryLineType = item.Key;
						break;
					}
				}
				Settings.Default.LastQuerySelect = rtxtSelect.Text;
				Settings.Default.LastQuestUpdate = rtxtUpdate.Text;
				Settings.Default.Save();
				DialogResult = DialogResult.OK;
			}
		}

		private void tsFavList_SelectedIndexChanged(object sender, EventArgs e) {
			// Changes made while the combo box is disabled are ignored (see tsFavAdd_Click). If
			// the current file has no line type matching the favorite's key, the line type
			// selection is left unchanged. A name with no matching favorite is removed from the
			// list.
			if (tsFavList.Enabled && tsFavList.SelectedItem != null) {
				Favorite fav = this.GetFavoriteByName(tsFavList.SelectedItem.ToString());
				if (fav != null) {
					foreach (KeyValuePair<string, string> item in _fileLineTypes) {
						if (item.Key.CompareTo(fav.LineTypeName) == 0) {
							cboLineTypes.SelectedItem = item.Value;
							break;
						}
					}
					rtxtSelect.Text = fav.SelectionCommand;
					rtxtUpdate.Text = fav.UpdateCommand;
				} else {
					// löschen
					tsFavList.Items.Remove(tsFavList.SelectedItem);
				}
			}
			// Delete and play are enabled only while a favorite is selected.
			tsFavDel.Enabled = tsFavList.SelectedIndex > -1;
			tsPlay.Enabled = tsFavList.SelectedIndex > -1;
			btnOk.Focus();
		}

		private void btnReset_Click(object sender, EventArgs e) {
			// Selects the first line type in sorted order, which fires
			// cboLineTypes_SelectedIndexChanged.
			cboLineTypes.SelectedIndex = 0;
			rtxtSelect.Clear();
			rtxtUpdate.Clear();
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			// btnCancel also carries DialogResult.Cancel, and the form uses it as its
			// CancelButton.
			Close();
		}
	}
}
