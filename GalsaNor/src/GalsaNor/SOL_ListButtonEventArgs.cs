/*
 * Carries the index and text of a SOL_ListButton's new selection to SelectedIndexChanged handlers;
 * both are fixed at construction.
 */
using System;
using PflCanvas;
using System.Windows.Forms;

namespace GalsaNor
{
	public class Sol_ListButtonEventArgs : System.EventArgs
	{
		private int an_int;

		private string a_string = "";

		public Sol_ListButtonEventArgs(int theint, string thestring)
		{
			this.an_int = theint;
			this.a_string = thestring;
		}

		public int NewIndex
		{
			get
			{
				return this.an_int;
			}
		}
		public string NewText
		{
			get
			{
				return this.a_string;
			}
		}
	}
}
