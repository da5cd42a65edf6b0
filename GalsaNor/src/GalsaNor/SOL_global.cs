using System;

namespace GalsaNor
{

	/// <summary>
	/// The global class is used to hold common status flags between objects
	/// You should avoid using this if you can, because it can make a mess
	/// of you encapsulating e.g. Drawpanel, Menupanel and RunCollection.
	/// </summary>
	public static class SOL_global
	{
		public static bool InShutdown = false;
		public static bool Reporting = false;

		public static System.Drawing.SizeF multipliers;
		/// <summary>
		/// Until SetMultipliers runs, the multipliers are zero and the rescale methods return 0 for
		/// every input.
		/// </summary>
		public static bool MultipliersValid = false;


		public static void ClearTotals()
		{
			total1_2 = 0;
			total2_3 = 0;
			total3_4 = 0;
		}
		
		public static void newtotals(int p1, int p2, int p3, int p4)
		{
			// calc totals....
			total1_2 += (p2-p1);
			// Each call adds the gap between two consecutive time stamps, so the stamps have to be
			// given in time order or the totals can go down.
			total2_3 += (p3-p2);
			total3_4 += (p4-p3);
		}

		public static string TotalsToString()
		{
			return "Lock=" + total1_2 + "ms, Shade=" + total2_3 +"ms, Unlock=" + total3_4 +"ms";
		}

		static int total1_2 = 0; 
		static int total2_3 = 0; 
		static int total3_4 = 0; 

		public static void SetMultipliers(System.Drawing.SizeF scalefactor)
		{
			// Divides by 96, the standard screen DPI, so a 144 DPI screen gives a multiplier of
			// 1.5.
			multipliers.Width =  scalefactor.Width /96f;
			multipliers.Height = scalefactor.Height /96f;
			MultipliersValid = true;
		}

		#region Rescaling Support
		// we have to rescale by screen dimension/96

		internal static int rescaleforscreenheight(int standardheight)
		{
			double h = standardheight;	// the standard we designed the object for.
										// rescaling is as simple as multiplying it by the scale value...		
			h *= multipliers.Height;

			// we need to pad it out, as (int) cuts the floating point.

			h = System.Math.Floor(h +0.5f);

			return (int)h;
		}


		internal static int rescaleforscreenwidth(int standardwidth)
		{
			double w = standardwidth;	// the standard we designed the object for.
										// rescaling is as simple as multiplying it by the scale value...		
			w *= multipliers.Width;

			// we need to pad it out, as (int) cuts the floating point.
			w = System.Math.Floor(w +0.5f);

			return (int)w;
		}
		#endregion
		
	}

}
