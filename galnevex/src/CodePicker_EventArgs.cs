/*
 * Carries the result of closing a code picker, copying each constructor argument into a public
 * field.
 */
using System;

namespace galnevex
{

	/// <summary>
	/// Event arguments sent when a code picker closes
	/// </summary>
	public class CodePicker_EventArgs : EventArgs
	{
		public bool remove;
		public bool removeall;
		public bool disable;
		public bool preventclose;
		public CodePickerMode mode;
		public string text = "";
		public int index = -1;

		public CodePicker_EventArgs(string codename, bool rem, bool remall, bool dis, bool prevclose, CodePickerMode cmode, int origindex)
		{
			// A null code name is stored as an empty string, so handlers can read text without a
			// null check.
			if (codename == null)
				text = "";
			else
				text = codename;

			remove = rem;
			removeall = remall;
			disable = dis;
			preventclose = prevclose;
			mode = cmode;
			index = origindex;
		}
	}

}
