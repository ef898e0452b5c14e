/*
 * Gives InputBox's partial UpdateUI hook a body that hands the box itself to MainForm.UpdateUI.
 */
namespace dortavel.geodesy.geosuite {

	public partial class InputBox {

		/// <summary>
		/// Without this body, every call to the partial UpdateUI would do nothing.
		/// </summary>
		partial void UpdateUI() {
			MainForm.UpdateUI(this);
		}

	}

}
