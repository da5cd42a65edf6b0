namespace DalroRo
{
	/// <summary>
	/// How PM_FlowLayoutPanel places its children: FlowLayout wraps them into rows; None leaves
	/// them where they are.
	/// </summary>
	public enum LayoutStyle
	{
		None,
		FlowLayout
	}
}
