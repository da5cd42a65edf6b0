using System.Drawing;
using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// Flat opaque button of the pickers: a SOL_O_RectButton whose edge lines take Edge_Color
	/// (gray by default), as SOL_O_RoundRectButtonCol takes BorderColour.
	/// </summary>
	[DesignTimeVisible(true)]
	public class SOL_O_PlainButton : SOL_O_RectButton
	{
		protected Color edgecolour = Color.Gray;

		public Color Edge_Color
		{
			get { return edgecolour; }
			set { edgecolour = value; }
		}

		protected override Color ColourForBorder()
		{
			return edgecolour;
		}
	}
}
