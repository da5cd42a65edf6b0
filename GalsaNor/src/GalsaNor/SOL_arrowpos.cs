namespace GalsaNor
{
	/// <summary>
	/// Arrow decoration of a button, set through ROOT_Button.Arrow as an int (the main window sets
	/// 0, 5, 6 and 7 for none, undo, redo and both).
	/// </summary>
	public enum SOL_arrowpos
	{
		none = 0,
		left = 1,
		right = 2,
		xleft = 3,
		xright = 4,
		undo = 5,
		redo = 6,
		undoredo = 7
	}
}
