/*
 * Computes the arithmetic mean and the population standard deviation of a sequence of doubles; an
 * empty sequence gives 0.0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalroRo.TagCloud
{
	public static class Statistics
	{
		public static double Mean(IEnumerable<double> values)
		{
			double sum   = 0.0;
			int    count = 0;

			foreach (double d in values)
			{
				double v = (double)d;

				sum += v;
				count++;
			}

			if (count != 0)
			{
				return (sum / (double)count);
			}

			return 0.0;
		}

		/// <summary>
		/// This divides by count rather than count minus one, so {2, 4} gives mean 3, squared
		/// deltas 1 + 1, and sqrt(2 / 2) = 1. The values are enumerated twice, once inside Mean and
		/// once here.
		/// </summary>
		public static double StandardDeviation(IEnumerable<double> values, out double mean)
		{
			mean = Mean(values);
			double sum = 0.0;
			int count = 0;
			foreach (double d in values)
			{
				double v = (double)d;

				double delta = v - mean;
				sum += delta * delta;
				count++;
			}

			if (count != 0)
			{
				return Math.Sqrt((double)sum / (double)count);
			}

			return 0.0;
		}

	}
}
