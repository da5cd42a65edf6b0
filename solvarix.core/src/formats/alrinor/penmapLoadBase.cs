using System;

namespace solvarix.core.formats.alrinor
{
	#region Enums
	/// <summary>
	/// Enumeration type of angular units.
	/// </summary>
	public enum AngularUnitType
	{
		/// <summary>
		/// Radians.
		/// </summary>
		radians,

		/// <summary>
		/// Gons.
		/// </summary>
		grads,

		/// <summary>
		/// Decimal degrees.
		/// </summary>
		decimal_degrees,

		/// <summary>
		/// Decimal degrees, minutes and seconds.
		/// </summary>
		decimal_ddmmss,
	}

	/// <summary>
	/// Transformation model averaging type.
	/// </summary>
	public enum AverageMethodType
	{
		/// <summary>
		/// Weighted averaging.
		/// </summary>
		Weighted,

		/// <summary>
		/// No weighting.
		/// </summary>
		NoWeighting,
	}

	/// <summary>
	/// Transformation model averaging type.
	/// </summary>
	public enum AverageModeType
	{
		/// <summary>
		/// No averaging.
		/// </summary>
		None,

		/// <summary>
		/// Averaging is allowed.
		/// </summary>
		Average,

		/// <summary>
		/// Averaging using absolute differences.
		/// </summary>
		AbsDiff,
	}

	/// <summary>
	/// Kind of coordinate system.
	/// </summary>
	public enum CoordinateSystemType
	{
		/// <summary>
		/// One step.
		/// </summary>
		OneStep,

		/// <summary>
		/// Two step.
		/// </summary>
		TwoStep,

		/// <summary>
		/// Classic.
		/// </summary>
		Classic,

		/// <summary>
		/// WGS84.
		/// </summary>
		Wgs84,
	}

	/// <summary>
	/// Enumeration type of elevation unit.
	/// </summary>
	public enum ElevationUnitType
	{
		/// <summary>
		/// Meter.
		/// </summary>
		meter,

		/// <summary>
		/// Kilometer.
		/// </summary>
		kilometer,

		/// <summary>
		/// Feet.
		/// </summary>
		feet,

		/// <summary>
		/// Miles.
		/// </summary>
		miles,
	}

	/// <summary>
	/// Kind of height value.
	/// </summary>
	public enum HeightKindType
	{
		/// <summary>
		/// Undefined.
		/// </summary>
		undefined,

		/// <summary>
		/// Ellipsoidal.
		/// </summary>
		ellipsoidal,

		/// <summary>
		/// Orthometric.
		/// </summary>
		orthometric,
	}

	/// <summary>
	/// Enumeration type of direction north/south.
	/// </summary>
	public enum HemisphereType
	{
		/// <summary>
		/// North.
		/// </summary>
		north,

		/// <summary>
		/// South.
		/// </summary>
		south,
	}

	/// <summary>
	/// Residual distribution model.
	/// </summary>
	public enum ResidualDistrKindType
	{
		/// <summary>
		/// No residual distribution.
		/// </summary>
		NoDistribution,

		/// <summary>
		/// 1/Si distribution.
		/// </summary>
		OnePerDistance,

		/// <summary>
		/// 1/Si^2 distribution.
		/// </summary>
		OnePerDistance2,

		/// <summary>
		/// 1/Si^3.2 distribution.
		/// </summary>
		OnePerDistance32,

		/// <summary>
		/// Multiquadratic distribution.
		/// </summary>
		MultiQuadratic,
	}

	/// <summary>
	/// Enumeration type of transformation model.
	/// </summary>
	public enum TransformationModelType
	{
		/// <summary>
		/// Bursa wolf.
		/// </summary>
		bursaWolf,

		/// <summary>
		/// Molodensky-Badekas.
		/// </summary>
		molodensky,
	}

	/// <summary>
	/// Possible dimension to use for transformation parameters.
	/// </summary>
	public enum UseKindType
	{
		/// <summary>
        /// One dimension.
        /// </summary>
		e1d,

		/// <summary>
        /// Two dimensions.
        /// </summary>
		e2d,

		/// <summary>
        /// Three dimensions.
        /// </summary>
		e3d,

		/// <summary>
        /// None dimension.
        /// </summary>
		none,
	}

	#endregion Enums
}
