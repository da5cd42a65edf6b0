using System.ComponentModel;
using System.Windows.Forms;

namespace GalsaNor
{
	/// <summary>
	/// A label whose text is translated with the rest of its AAForm or AAUserControl.
	/// </summary>
	public class AALabel : Label
	{
		public AALabel()
		{
		}

		public AALabel(IContainer container)
		{
			container.Add(this);
		}
	}

	/// <summary>
	/// A check box whose text is translated with the rest of its AAForm or AAUserControl.
	/// </summary>
	public class AACheckBox : CheckBox
	{
		public AACheckBox()
		{
		}

		public AACheckBox(IContainer container)
		{
			container.Add(this);
		}
	}

	/// <summary>
	/// A radio button whose text is translated with the rest of its AAForm or AAUserControl.
	/// </summary>
	public class AARadioButton : RadioButton
	{
		public AARadioButton()
		{
		}

		public AARadioButton(IContainer container)
		{
			container.Add(this);
		}
	}
}
