using System;

namespace solvarix.core
{
	/// <summary>
	/// Constants world.
	/// </summary>
	public static class Constants
	{
		#region Fields

		/// <summary>
        /// PI.
        /// </summary>
		public const double PI = Math.PI;

		/// <summary>
        /// Half of PI.
        /// </summary>
		public const double PIH = Math.PI / 2.0;

		/// <summary>
        /// PI * 2.
        /// </summary>
		public const double PI2 = Math.PI * 2.0;

		/// <summary>
		/// Rho sec.
		/// </summary>
		public const double RHO_SEC = 180.0 / Math.PI * 3600.0;

		/// <summary>
		/// Rho gon.
		/// </summary>
		public const double RHO_GON = 63.66197723675813;

		/// <summary>
		/// Gon rho.
		/// </summary>
		public const double GON_RHO = 0.015707963267948967;

		/// <summary>
		/// Rho deg.
		/// </summary>
		public const double RHO_DEG = 57.29577951308232;

		/// <summary>
		/// Deg rho.
		/// </summary>
		public const double DEG_RHO = 0.017453292519943295;

		/// <summary>
		/// Value for a not used or not calculated value.
		/// </summary>
		public const double NOT_USED = 999.999e+009;

		#endregion Fields
	}
}
