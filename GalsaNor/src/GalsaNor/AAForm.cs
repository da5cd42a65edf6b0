using System;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// A form that translates itself when it is loaded, like AAUserControl, and that is told when
	/// the soft input panel comes or goes.
	/// </summary>
	public class AAForm : Form
	{
		protected override void OnLoad(EventArgs e)
		{
			AATools.TranslateControls(this);
			AdditionalManualTranslation();
			base.OnLoad(e);
		}

		/// <summary>
		/// CE activates every form it shows; under X without a window manager no activation
		/// comes, so a form shown inactive is told here that it is active.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (Form.ActiveForm != this) OnActivated(e);
		}

		/// <summary>
		/// Translation left to the derived form. Returns true when it has done its part.
		/// </summary>
		protected virtual bool AdditionalManualTranslation()
		{
			return true;
		}

		/// <summary>
		/// Called when the soft input panel is shown (true) or hidden (false); a form that has to
		/// make room for it overrides this.
		/// </summary>
		public virtual void InputPanelControl(bool enable)
		{
		}
	}
}
