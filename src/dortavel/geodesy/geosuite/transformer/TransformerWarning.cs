using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// The messages are fixed English text with no resource lookup. The name is inserted verbatim,
	/// so action "Save" gives "Action Save is not defined."
	/// </summary>
	public static class TransformerWarning
	{
		#region Public Utilities

		/// <summary>
		/// User warning generated with a Windows form window as parent.
		/// </summary>
		/// <param name="form">the parent</param>
		/// <param name="action">the action name in error</param>
		/// <returns>dialoge value</returns>
		public static DialogResult ShowMessageBoxUndefinedAction(Form form, string action)
		{
			// Passing form as owner lets the box be centred over it when the form is visible or
			// can take focus.
			return Output.ShowMessageBox(form, "Action " + action + " is not defined.",
				"Application warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// User warning generated with a Windows form window as parent.
		/// </summary>
		/// <param name="form">the parent</param>
		/// <param name="controller">the controller name in error</param>
		/// <returns>dialoge value</returns>
		public static DialogResult ShowMessageBoxUndefinedEventController(Form form, string controller)
		{
			return Output.ShowMessageBox(form, "Event controller " + controller + " is not defined.",
				"Application warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

		}
		#endregion
	}
}
