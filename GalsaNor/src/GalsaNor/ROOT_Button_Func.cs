namespace GalsaNor
{
	/// <summary>
	/// ButtonFunction value of a button with no special function (the default of ButtonFunction).
	/// </summary>
	public static class ROOT_Button_Func
	{
		public const int Normal = 0;
	}
}
