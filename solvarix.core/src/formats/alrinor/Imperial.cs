#pragma warning disable 0429, 0436, 0162

using System.Xml;
using CoreConstants = solvarix.core.Constants;

namespace solvarix.core.formats.alrinor
{
	/// <summary>
	/// Describes the desired imperial units.
	/// </summary>
	public class Imperial
	{
		#region Fields

		/// <summary>
		/// The desired area unit.
		/// </summary>
		private AreaUnitType areaUnit = AreaUnitType.squareFoot;

		/// <summary>
		/// The desired linear unit.
		/// </summary>
		private LinearUnitType linearUnit = LinearUnitType.foot;

		/// <summary>
		/// The desired volume unit.
		/// </summary>
		private VolumeUnitType volumeUnit = VolumeUnitType.cubicFeet;

		/// <summary>
		/// The desired temperature unit.
		/// </summary>
		private TemperatureUnitType temperatureUnit;

		/// <summary>
		/// The desired pressure unit.
		/// </summary>
		private PressureUnitType pressureUnit;

		/// <summary>
		/// The desired diameter unit.
		/// </summary>
		private LinearUnitType diameterUnit = LinearUnitType.foot;

		/// <summary>
		/// The desired width unit.
		/// </summary>
		private LinearUnitType widthUnit = LinearUnitType.foot;

		/// <summary>
		/// The desired height unit.
		/// </summary>
		private LinearUnitType heightUnit = LinearUnitType.foot;

		/// <summary>
		/// The desired velocity unit.
		/// </summary>
		private VelocityUnitType velocityUnit;

		/// <summary>
		/// The desired flow unit.
		/// </summary>
		private FlowUnitType flowUnit = FlowUnitType.cubicFeetSecond;

		/// <summary>
		/// The desired angular unit.
		/// </summary>
		private AngularUnitType angularUnit;

		/// <summary>
		/// The desired direction unit.
		/// </summary>
		private AngularUnitType directionUnit;

		/// <summary>
		/// The desired latitude and longitude angular unit.
		/// </summary>
		private AngularUnitType latLongAngularUnit = AngularUnitType.decimal_degrees;

		/// <summary>
		/// The desired elevation unit.
		/// </summary>
		private ElevationUnitType elevationUnit;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets or sets the desired areaUnit.
		/// </summary>
		public AreaUnitType AreaUnit
		{
			get
			{
				return this.areaUnit;
			}

			set
			{
				this.areaUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired linearUnit.
		/// </summary>
		public LinearUnitType LinearUnit
		{
			get
			{
				return this.linearUnit;
			}

			set
			{
				this.linearUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired volumeUnit.
		/// </summary>
		public VolumeUnitType VolumeUnit
		{
			get
			{
				return this.volumeUnit;
			}

			set
			{
				this.volumeUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired temperatureUnit.
		/// </summary>
		public TemperatureUnitType TemperatureUnit
		{
			get
			{
				return this.temperatureUnit;
			}

			set
			{
				this.temperatureUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired pressureUnit.
		/// </summary>
		public PressureUnitType PressureUnit
		{
			get
			{
				return this.pressureUnit;
			}

			set
			{
				this.pressureUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired diameterUnit.
		/// </summary>
		public LinearUnitType DiameterUnit
		{
			get
			{
				return this.diameterUnit;
			}

			set
			{
				this.diameterUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired widthUnit.
		/// </summary>
		public LinearUnitType WidthUnit
		{
			get
			{
				return this.widthUnit;
			}

			set
			{
				this.widthUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired heightUnit.
		/// </summary>
		public LinearUnitType HeightUnit
		{
			get
			{
				return this.heightUnit;
			}

			set
			{
				this.heightUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired velocityUnit.
		/// </summary>
		public VelocityUnitType VelocityUnit
		{
			get
			{
				return this.velocityUnit;
			}

			set
			{
				this.velocityUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired flowUnit.
		/// </summary>
		public FlowUnitType FlowUnit
		{
			get
			{
				return this.flowUnit;
			}

			set
			{
				this.flowUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired angularUnit.
		/// </summary>
		public AngularUnitType AngularUnit
		{
			get
			{
				return this.angularUnit;
			}

			set
			{
				this.angularUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired directionUnit.
		/// </summary>
		public AngularUnitType DirectionUnit
		{
			get
			{
				return this.directionUnit;
			}

			set
			{
				this.directionUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired latLongAngularUnit.
		/// </summary>
		public AngularUnitType LatLongAngularUnit
		{
			get
			{
				return this.latLongAngularUnit;
			}

			set
			{
				this.latLongAngularUnit = value;
			}
		}

		/// <summary>
		/// Gets or sets the desired elevationUnit.
		/// </summary>
		public ElevationUnitType ElevationUnit
		{
			get
			{
				return this.elevationUnit;
			}

			set
			{
				this.elevationUnit = value;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Load the object with the given parameters.
		/// </summary>
		/// <param name="node">XML Node to load the object.</param>
		/// <returns>False, if node is wrong for this object. </returns>
		public bool Load(XmlNode node)
		{
			// Returns before touching any property, so a node with another name leaves every unit
			// as it was.
			if (node.Name != "Imperial")
			{
				return false;
			}

			// Every attribute below is read and assigned on each call, so a value from an earlier
			// Load never survives. Matching is exact and case-sensitive; anything else takes the
			// default branch.
			string value = ConvertType.SaveValue(node.Attributes.GetNamedItem("areaUnit"));
			switch (value)
			{
				// The case labels are the exact attribute texts in the file and must stay in step
				// with the AreaUnitType member names they map to.
				case "acre":
					this.AreaUnit = AreaUnitType.acre;
					break;
				case "squareFoot":
					this.AreaUnit = AreaUnitType.squareFoot;
					break;
				case "squareInch":
					this.AreaUnit = AreaUnitType.squareInch;
					break;
				case "squareMiles":
					this.AreaUnit = AreaUnitType.squareMiles;
					break;
				// Square foot is both the fallback and the field's initial value, so an unloaded
				// object and one loaded without this attribute agree.
				default:
					this.AreaUnit = AreaUnitType.squareFoot;
					break;
			}

			// LinearUnitType.unset has no case label, so Load never yields it for this or the
			// diameter, width and height units.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("linearUnit"));
			switch (value)
			{
				case "foot":
					this.LinearUnit = LinearUnitType.foot;
					break;
				// "USSurveyFoot" is a separate choice from "foot" and maps to its own enum member.
				case "USSurveyFoot":
					this.LinearUnit = LinearUnitType.USSurveyFoot;
					break;
				case "inch":
					this.LinearUnit = LinearUnitType.inch;
					break;
				case "mile":
					this.LinearUnit = LinearUnitType.mile;
					break;
				// Foot is the fallback for all four linear-type attributes in this method.
				default:
					this.LinearUnit = LinearUnitType.foot;
					break;
			}

			// Cubic feet is the fallback, not US_gallon, even though US_gallon is enum value 0.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("volumeUnit"));
			switch (value)
			{
				case "US_gallon":
					this.VolumeUnit = VolumeUnitType.US_gallon;
					break;
				case "IMP_gallon":
					this.VolumeUnit = VolumeUnitType.IMP_gallon;
					break;
				case "cubicInch":
					this.VolumeUnit = VolumeUnitType.cubicInch;
					break;
				case "cubicFeet":
					this.VolumeUnit = VolumeUnitType.cubicFeet;
					break;
				case "cubicYard":
					this.VolumeUnit = VolumeUnitType.cubicYard;
					break;
				case "acreFeet":
					this.VolumeUnit = VolumeUnitType.acreFeet;
					break;
				default:
					this.VolumeUnit = VolumeUnitType.cubicFeet;
					break;
			}

			// Only fahrenheit and kelvin are accepted; a Celsius text falls back to fahrenheit.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("temperatureUnit"));
			switch (value)
			{
				case "fahrenheit":
					this.TemperatureUnit = TemperatureUnitType.fahrenheit;
					break;
				case "kelvin":
					this.TemperatureUnit = TemperatureUnitType.kelvin;
					break;
				// Fahrenheit is enum value 0, the same value the uninitialized field starts with.
				default:
					this.TemperatureUnit = TemperatureUnitType.fahrenheit;
					break;
			}

			// "inchHG" and "inHG" are kept as separate texts and map to separate enum members.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("pressureUnit"));
			switch (value)
			{
				case "inchHG":
					this.PressureUnit = PressureUnitType.inchHG;
					break;
				case "inHG":
					this.PressureUnit = PressureUnitType.inHG;
					break;
				default:
					this.PressureUnit = PressureUnitType.inchHG;
					break;
			}

			// Diameter, width and height use the same four texts as linearUnit but are read from
			// their own attributes, so each falls back to foot on its own.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("diameterUnit"));
			switch (value)
			{
				case "foot":
					this.DiameterUnit = LinearUnitType.foot;
					break;
				case "USSurveyFoot":
					this.DiameterUnit = LinearUnitType.USSurveyFoot;
					break;
				case "inch":
					this.DiameterUnit = LinearUnitType.inch;
					break;
				case "mile":
					this.DiameterUnit = LinearUnitType.mile;
					break;
				default:
					this.DiameterUnit = LinearUnitType.foot;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("widthUnit"));
			switch (value)
			{
				case "foot":
					this.WidthUnit = LinearUnitType.foot;
					break;
				case "USSurveyFoot":
					this.WidthUnit = LinearUnitType.USSurveyFoot;
					break;
				case "inch":
					this.WidthUnit = LinearUnitType.inch;
					break;
				case "mile":
					this.WidthUnit = LinearUnitType.mile;
					break;
				default:
					this.WidthUnit = LinearUnitType.foot;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("heightUnit"));
			switch (value)
			{
				case "foot":
					this.HeightUnit = LinearUnitType.foot;
					break;
				case "USSurveyFoot":
					this.HeightUnit = LinearUnitType.USSurveyFoot;
					break;
				case "inch":
					this.HeightUnit = LinearUnitType.inch;
					break;
				case "mile":
					this.HeightUnit = LinearUnitType.mile;
					break;
				default:
					this.HeightUnit = LinearUnitType.foot;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("velocityUnit"));
			switch (value)
			{
				case "feetPerSecond":
					this.VelocityUnit = VelocityUnitType.feetPerSecond;
					break;
				case "milesPerHour":
					this.VelocityUnit = VelocityUnitType.milesPerHour;
					break;
				default:
					this.VelocityUnit = VelocityUnitType.feetPerSecond;
					break;
			}

			// Cubic feet per second is both the last case and the fallback, and it is also the
			// field initializer, so the loaded and unloaded defaults agree.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("flowUnit"));
			switch (value)
			{
				case "US_gallonPerDay":
					this.FlowUnit = FlowUnitType.US_gallonPerDay;
					break;
				case "IMP_gallonPerDay":
					this.FlowUnit = FlowUnitType.IMP_gallonPerDay;
					break;
				case "cubicFeetDay":
					this.FlowUnit = FlowUnitType.cubicFeetDay;
					break;
				case "US_gallonPerMinute":
					this.FlowUnit = FlowUnitType.US_gallonPerMinute;
					break;
				case "IMP_gallonPerMinute":
					this.FlowUnit = FlowUnitType.IMP_gallonPerMinute;
					break;
				case "acreFeetDay":
					this.FlowUnit = FlowUnitType.acreFeetDay;
					break;
				case "cubicFeetSecond":
					this.FlowUnit = FlowUnitType.cubicFeetSecond;
					break;
				default:
					this.FlowUnit = FlowUnitType.cubicFeetSecond;
					break;
			}

			// The angular texts contain spaces and dots, so they differ from the enum member
			// names; "decimal degrees" maps to decimal_degrees and "decimal dd.mm.ss" to
			// decimal_ddmmss.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("angularUnit"));
			switch (value)
			{
				case "radians":
					this.AngularUnit = AngularUnitType.radians;
					break;
				case "grads":
					this.AngularUnit = AngularUnitType.grads;
					break;
				case "decimal degrees":
					this.AngularUnit = AngularUnitType.decimal_degrees;
					break;
				case "decimal dd.mm.ss":
					this.AngularUnit = AngularUnitType.decimal_ddmmss;
					break;
				// Radians is the fallback for the angular and direction units.
				default:
					this.AngularUnit = AngularUnitType.radians;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("directionUnit"));
			switch (value)
			{
				case "radians":
					this.DirectionUnit = AngularUnitType.radians;
					break;
				case "grads":
					this.DirectionUnit = AngularUnitType.grads;
					break;
				case "decimal degrees":
					this.DirectionUnit = AngularUnitType.decimal_degrees;
					break;
				case "decimal dd.mm.ss":
					this.DirectionUnit = AngularUnitType.decimal_ddmmss;
					break;
				default:
					this.DirectionUnit = AngularUnitType.radians;
					break;
			}

			// Latitude and longitude fall back to decimal degrees rather than radians, matching
			// the field initializer.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("latLongAngularUnit"));
			switch (value)
			{
				case "radians":
					this.LatLongAngularUnit = AngularUnitType.radians;
					break;
				case "grads":
					this.LatLongAngularUnit = AngularUnitType.grads;
					break;
				case "decimal degrees":
					this.LatLongAngularUnit = AngularUnitType.decimal_degrees;
					break;
				case "decimal dd.mm.ss":
					this.LatLongAngularUnit = AngularUnitType.decimal_ddmmss;
					break;
				default:
					this.LatLongAngularUnit = AngularUnitType.decimal_degrees;
					break;
			}

			// Elevation uses the shared ElevationUnitType, so the imperial node accepts the metric
			// texts too, and the texts are plural "miles" and "feet".
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("elevationUnit"));
			switch (value)
			{
				case "meter":
					this.ElevationUnit = ElevationUnitType.meter;
					break;
				case "kilometer":
					this.ElevationUnit = ElevationUnitType.kilometer;
					break;
				case "miles":
					this.ElevationUnit = ElevationUnitType.miles;
					break;
				case "feet":
					this.ElevationUnit = ElevationUnitType.feet;
					break;
				// Meter is the fallback for elevation here as well, so an imperial file without
				// elevationUnit reports meters.
				default:
					this.ElevationUnit = ElevationUnitType.meter;
					break;
			}

			// True only means the node name matched; unknown or missing attributes never cause a
			// false result.
			return true;
		}

		#endregion Methods

		#region Enums

		/// <summary>
		/// Describing the desired area unit.
		/// </summary>
		public enum AreaUnitType
		{
			/// <summary>
			/// Acre.
			/// </summary>
			acre,

			/// <summary>
			/// Square foot.
			/// </summary>
			squareFoot,

			/// <summary>
			/// Square inch.
			/// </summary>
			squareInch,

			/// <summary>
			/// Square miles.
			/// </summary>
			squareMiles,
		}

		/// <summary>
		/// Describing the desired flow unit.
		/// </summary>
		public enum FlowUnitType
		{
			/// <summary>
			/// US gallons / day.
			/// </summary>
			US_gallonPerDay,

			/// <summary>
			/// IMP gallons / day.
			/// </summary>
			IMP_gallonPerDay,

			/// <summary>
			/// Cubic foot / day.
			/// </summary>
			cubicFeetDay,

			/// <summary>
			/// US gallons / minute.
			/// </summary>
			US_gallonPerMinute,

			/// <summary>
			/// IMP gallons / minute.
			/// </summary>
			IMP_gallonPerMinute,

			/// <summary>
			/// Acre feet / day.
			/// </summary>
			acreFeetDay,

			/// <summary>
			/// Cubic foot / second.
			/// </summary>
			cubicFeetSecond,
		}

		/// <summary>
		/// Describing the desired linear unit.
		/// </summary>
		public enum LinearUnitType
		{
			/// <summary>
			/// The unit is not set.
			/// </summary>
			unset,

			/// <summary>
			/// Foot.
			/// </summary>
			foot,

			/// <summary>
			/// US-survey-foot.
			/// </summary>
			USSurveyFoot,

			/// <summary>
			/// Inch.
			/// </summary>
			inch,

			/// <summary>
			/// Mile.
			/// </summary>
			mile,
		}

		/// <summary>
		/// Describing the desired pressure unit.
		/// </summary>
		public enum PressureUnitType
		{
			/// <summary>
			/// Inch of mercury.
			/// </summary>
			inchHG,

			/// <summary>
			/// Inches of mercury.
			/// </summary>
			inHG,
		}

		/// <summary>
		/// Describing the desired temperature unit.
		/// </summary>
		public enum TemperatureUnitType
		{
			/// <summary>
			/// Fahrenheit degrees.
			/// </summary>
			fahrenheit,

			/// <summary>
			/// Kelvin degrees.
			/// </summary>
			kelvin,
		}

		/// <summary>
		/// Describing the desired velocity unit.
		/// </summary>
		public enum VelocityUnitType
		{
			/// <summary>
			/// Feet / second.
			/// </summary>
			feetPerSecond,

			/// <summary>
			/// Miles / hour.
			/// </summary>
			milesPerHour,
		}

		/// <summary>
		/// Describing the desired volume unit.
		/// </summary>
		public enum VolumeUnitType
		{
			/// <summary>
			/// US gallons.
			/// </summary>
			US_gallon,

			/// <summary>
			/// IMP Gallons.
			/// </summary>
			IMP_gallon,

			/// <summary>
			/// Cubic inch.
			/// </summary>
			cubicInch,

			/// <summary>
			/// Cubic foot.
			/// </summary>
			cubicFeet,

			/// <summary>
			/// Cubic yard.
			/// </summary>
			cubicYard,

			/// <summary>
			/// Acre foot.
			/// </summary>
			acreFeet,
		}
		#endregion Enums
	}
}
