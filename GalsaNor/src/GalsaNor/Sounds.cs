namespace GalsaNor
{
	/// <summary>
	/// The warning beep of the controls (a failed resize or a tap outside a pop-up). Internal, so it
	/// does not clash with penmapcore.net.Sounds in the program. The desktop build has no CE beep
	/// device: the stand-in makes no sound.
	/// </summary>
	internal static class Sounds
	{
		internal static void BeepNoise()
		{
		}
	}
}
