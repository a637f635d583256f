using System;
using System.Windows.Forms;

namespace ZENVAREL.ErrorHandling
{
	/// <summary>
	/// Shows the message of an error that the user can act upon
	/// </summary>
	public class UserErrorUIBinder
	{
		/// <summary>
		/// Shows the error's message in a message box
		/// </summary>
		public virtual void Report(Exception Error)
		{
			MessageBox.Show(Error.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
