using System.ComponentModel;

namespace GalsaNor
{
	/// <summary>
	/// One slot of a SOL_List page: an opaque rounded button whose name is its index in the page.
	/// </summary>
	[DesignTimeVisible(false)]
	public class SOL_ListChildButton : SOL_O_RoundRectButton
	{
	}
}
