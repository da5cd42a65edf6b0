using System;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// A user control that translates itself: when it is loaded, the texts of its controls are
	/// looked up by AATools.TranslateControls, then AdditionalManualTranslation does whatever the
	/// table cannot (composed texts, lists).
	/// </summary>
	public class AAUserControl : UserControl
	{
		protected override void OnLoad(EventArgs e)
		{
			AATools.TranslateControls(this);
			AdditionalManualTranslation();
			base.OnLoad(e);
		}

		/// <summary>
		/// Translation left to the derived control. Returns true when it has done its part.
		/// </summary>
		protected virtual bool AdditionalManualTranslation()
		{
			return true;
		}
	}
}
