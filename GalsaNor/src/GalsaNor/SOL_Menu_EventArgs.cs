namespace GalsaNor
{
	/// <summary>
	/// The choice made in a SOL_AutoSelector or SOL_List: the same as DalroRo.PM_Menu_EventArgs
	/// (selection is the number in the button's name, -1 if it has none; text is its caption).
	/// </summary>
	public class SOL_Menu_EventArgs : DalroRo.PM_Menu_EventArgs
	{
		public SOL_Menu_EventArgs(string butname, string buttext) : base(butname, buttext)
		{
		}
	}
}
