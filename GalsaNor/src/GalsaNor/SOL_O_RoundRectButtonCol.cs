/*
 * A round-rectangle button whose border colour can be set, defaulting to gray; the base class
 * receives it through the ColourForBorder override.
 */
using PflCanvas;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace GalsaNor {
	[DesignTimeVisible(true)]
	public class SOL_O_RoundRectButtonCol : SOL_O_RoundRectButton
	{
		protected Color bordercolour = Color.Gray;
		
		private IContainer components;
		
		public SOL_O_RoundRectButtonCol() {
			InitializeComponent();
		}
		
		public Color BorderColour {
			get {
				return bordercolour;
			}
			set {
				bordercolour = value;
			}
		}
		
		protected override Color ColourForBorder() {
			return bordercolour;
		}
		
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
	}
}
