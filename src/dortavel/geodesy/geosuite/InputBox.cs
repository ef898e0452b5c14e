using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {

	/// <summary>
	/// Erstellt ein Eingabefenster
	/// </summary>
	public partial class InputBox : Form {

		private bool _emptyAllowed;
		private string[] _keys;
		private bool _listMode;

		/// <summary>
		/// Starts as Cancel, so closing the dialog without pressing either button reports Cancel
		/// through Result.
		/// </summary>
		private DialogResult _result = DialogResult.Cancel;

		/// <summary>
		/// constructor
		/// </summary>
		public InputBox() {
			InitializeComponent();
		}

		/// <summary>
		/// constructor with the texts of the two buttons
		/// </summary>
		public InputBox(string okText, string cancelText) : this() {
			btnOk.Text = okText;
			btnCancel.Text = cancelText;
		}

		/// <summary>
		/// Dialogergebnis
		/// </summary>
		public DialogResult Result {
			get { return _result; }
		}

		/// <summary>
		/// Ok
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e) {
			_result = DialogResult.OK;
			// Setting the form's DialogResult closes the modal dialog; _result keeps the same
			// value for the Result property.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Abbruch
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e) {
			_result = DialogResult.Cancel;
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Inputtext
		/// </summary>
		public string InputText {
			get {
				if (!_listMode) {
					return txtInput.Text;
				}
				// In list mode this is the combo text, which can be typed free text when
				// notInListAllowed was set.
				return cboInput.Text;
			}
		}

		/// <summary>
		/// Einblenden des Dialogs
		/// </summary>
		public DialogResult ShowDialog(string text, string title, string defaultValue = "", bool emptyAllowed = false, bool password = false) {
			Text = title;
			lblInput.Text = text;
			txtInput.Text = defaultValue;
			txtInput.Visible = true;
			cboInput.Visible = false;
			_listMode = false;
			if (password) {
				txtInput.PasswordChar = '*';
			}
			_emptyAllowed = emptyAllowed;
			// Evaluated again here because assigning the default text raised TextChanged before
			// _emptyAllowed held the new value.
			btnOk.Enabled = _emptyAllowed || txtInput.Text != "";
			ShowDialog();
			return _result;
		}

		/// <summary>
		/// Schlüssel
		/// </summary>
		public string InputKey {
			get {
				if (!_listMode) {
					return txtInput.Text;
				}
				// Free text typed outside the list has no key, so the text itself is returned.
				if (cboInput.SelectedIndex < 0) {
					return cboInput.Text;
				}
				// Needs a keysList at least as long as valueList, because the
				// key comes from the same index.
				return _keys[cboInput.SelectedIndex];
			}
		}

		/// <summary>
		/// Einblenden des Dialogs mit Auswahlliste
		/// </summary>
		public DialogResult ShowDialog(string text, string title, string[] valueList, string[] keysList, int defaultValue, bool notInListAllowed) {
			Text = title;
			lblInput.Text = text;
			foreach (string x in valueList) {
				cboInput.Items.Add(x);
			}
			_keys = keysList;
			// Set after the items are added, so defaultValue must be -1 or a valid index into
			// valueList.
			cboInput.SelectedIndex = defaultValue;
			txtInput.Visible = false;
			cboInput.Visible = true;
			_listMode = true;
			if (notInListAllowed) {
				cboInput.DropDownStyle = ComboBoxStyle.DropDown;
			}
			btnOk.Enabled = cboInput.SelectedIndex > -1;
			ShowDialog();
			return _result;
		}

		/// <summary>
		/// Text geändert
		/// </summary>
		private void txtInput_TextChanged(object sender, EventArgs e) {
			btnOk.Enabled = _emptyAllowed || txtInput.Text != "";
		}

		/// <summary>
		/// Listenindex geändert
		/// </summary>
		private void cboInput_SelectedIndexChanged(object sender, EventArgs e) {
			btnOk.Enabled = cboInput.SelectedIndex > -1;
		}

		/// <summary>
		/// Fenster laden
		/// </summary>
		private void InputBox_Load(object sender, System.EventArgs e) {
			UpdateUI();
		}

		/// <summary>
		/// Translates the texts through the main program (InputBox.UpdateUI.cs, built with it).
		/// </summary>
		partial void UpdateUI();

	}

}
