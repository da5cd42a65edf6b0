using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// A DALNEDOR_RectButton whose caption is two lines, set separately (the upper over the
	/// lower).
	/// </summary>
	[DesignTimeVisible(true)]
	public class DALNEDOR_RectButtonTwoLine : DALNEDOR_RectButton
	{
		private string textupper = "";
		private string textlower = "";

		public string TextUpper
		{
			get { return textupper; }
			set
			{
				textupper = value;
				Text = textupper + "\n" + textlower;
			}
		}

		public string TextLower
		{
			get { return textlower; }
			set
			{
				textlower = value;
				Text = textupper + "\n" + textlower;
			}
		}
	}
}
