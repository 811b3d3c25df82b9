using System;
using System.Windows.Forms;

namespace AlreTia
{
	/// <summary>
	/// es wird der Text gespeichert wenn die Textbox den focus bekommt (gotFocus)
	/// </summary>
	public class domainUpDownRevert : DomainUpDown
	{
		string _oldname; // hält den alten Namen, damit der Text wieder zurückgesetzt werden kann
		public domainUpDownRevert()
		{
			Enter += SaveText;
		}
		/// <summary>
		/// Hides the base method with new rather than overriding it, so it only runs when called
		/// through this type.
		/// </summary>
		public new void OnLeave(EventArgs e)
		{
			base.OnLeave(e);

		}
		private void SaveText(object sender, EventArgs e)
		{
			// Captured on Enter, so Revert restores the text from before the current edit.
			_oldname = this.Text;
		}
		public void Revert()
		{
			this.Text = _oldname;
		}

		/// <summary>
		/// der beim Betreten des Textfeldes gespeicherte Name
		/// </summary>
		public string OldName
		{
			get { return _oldname; }
		}
	}
}
