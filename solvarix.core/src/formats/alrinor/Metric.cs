#pragma warning disable 0429, 0436, 0162

using System.Xml;
using CoreConstants = solvarix.core.Constants;

namespace solvarix.core.formats.alrinor
{
	/// <summary>
	/// Describes the desired metric units.
	/// </summary>
	public class Metric
	{
		#region Fields

		/// <summary>
		/// The desired area unit.
		/// </summary>
		private AreaUnitType areaUnit = AreaUnitType.squareMeter;

		/// <summary>
		/// The desired linear unit.
		/// </summary>
		private LinearUnitType linearUnit = LinearUnitType.meter;

		/// <summary>
		/// The desired volume unit.
		/// </summary>
		private VolumeUnitType volumeUnit;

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
		private LinearUnitType diameterUnit = LinearUnitType.meter;

		/// <summary>
		/// The desired width unit.
		/// </summary>
		private LinearUnitType widthUnit = LinearUnitType.meter;

		/// <summary>
		/// The desired height unit.
		/// </summary>
		private LinearUnitType heightUnit = LinearUnitType.meter;

		/// <summary>
		/// The desired velocity unit.
		/// </summary>
		private VelocityUnitType velocityUnit;

		/// <summary>
		/// The desired flow unit.
		/// </summary>
		private FlowUnitType flowUnit = FlowUnitType.literPerSecond;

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
		/// <returns>False, if node is wrong for this object.</returns>
		public bool Load(XmlNode node)
		{
			// Returns before touching any property, so a node with another name leaves every unit
			// as it was.
			if (node.Name != "Metric")
			{
				return false;
			}

			// Every attribute below is read and assigned on each call, so a value from an earlier
			// Load never survives. Any text not matching a case exactly, including different
			// letter case, takes the default branch.
			string value = ConvertType.SaveValue(node.Attributes.GetNamedItem("areaUnit"));
			switch (value)
			{
				// The case labels are the exact attribute texts in the file and must stay in step
				// with the AreaUnitType member names they map to.
				case "hectare":
					this.AreaUnit = AreaUnitType.hectare;
					break;
				case "squareMeter":
					this.AreaUnit = AreaUnitType.squareMeter;
					break;
				case "squareMillimeter":
					this.AreaUnit = AreaUnitType.squareMillimeter;
					break;
				case "squareCentimeter":
					this.AreaUnit = AreaUnitType.squareCentimeter;
					break;
				// Square meter is both the fallback here and the field's initial value, so an
				// unloaded object and one loaded without this attribute agree.
				default:
					this.AreaUnit = AreaUnitType.squareMeter;
					break;
			}

			// LinearUnitType.unset has no case label, so Load never yields it for this or the
			// diameter, width and height units.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("linearUnit"));
			switch (value)
			{
				case "millimeter":
					this.LinearUnit = LinearUnitType.millimeter;
					break;
				case "centimeter":
					this.LinearUnit = LinearUnitType.centimeter;
					break;
				case "meter":
					this.LinearUnit = LinearUnitType.meter;
					break;
				case "kilometer":
					this.LinearUnit = LinearUnitType.kilometer;
					break;
				// Meter is the fallback for all four linear-type attributes in this method.
				default:
					this.LinearUnit = LinearUnitType.meter;
					break;
			}

			// Hectare meter is read from the text "hectareMeter"; anything else unlisted becomes
			// cubic meter.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("volumeUnit"));
			switch (value)
			{
				case "cubicMeter":
					this.VolumeUnit = VolumeUnitType.cubicMeter;
					break;
				case "liter":
					this.VolumeUnit = VolumeUnitType.liter;
					break;
				case "hectareMeter":
					this.VolumeUnit = VolumeUnitType.hectareMeter;
					break;
				// Cubic meter is enum value 0, the same value the uninitialized field starts with.
				default:
					this.VolumeUnit = VolumeUnitType.cubicMeter;
					break;
			}

			// Only celsius and kelvin are accepted; a Fahrenheit text falls back to celsius.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("temperatureUnit"));
			switch (value)
			{
				case "celsius":
					this.TemperatureUnit = TemperatureUnitType.celsius;
					break;
				case "kelvin":
					this.TemperatureUnit = TemperatureUnitType.kelvin;
					break;
				default:
					this.TemperatureUnit = TemperatureUnitType.celsius;
					break;
			}

			// "mmHG" and "millimeterHG" are kept as separate texts and map to separate enum
			// members.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("pressureUnit"));
			switch (value)
			{
				case "HPA":
					this.PressureUnit = PressureUnitType.HPA;
					break;
				case "milliBars":
					this.PressureUnit = PressureUnitType.milliBars;
					break;
				case "mmHG":
					this.PressureUnit = PressureUnitType.mmHG;
					break;
				case "millimeterHG":
					this.PressureUnit = PressureUnitType.millimeterHG;
					break;
				// HPA is enum value 0, matching the field's starting value.
				default:
					this.PressureUnit = PressureUnitType.HPA;
					break;
			}

			// Diameter, width and height use the same four texts as linearUnit but are read from
			// their own attributes, so each falls back to meter on its own.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("diameterUnit"));
			switch (value)
			{
				case "millimeter":
					this.DiameterUnit = LinearUnitType.millimeter;
					break;
				case "centimeter":
					this.DiameterUnit = LinearUnitType.centimeter;
					break;
				case "meter":
					this.DiameterUnit = LinearUnitType.meter;
					break;
				case "kilometer":
					this.DiameterUnit = LinearUnitType.kilometer;
					break;
				default:
					this.DiameterUnit = LinearUnitType.meter;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("widthUnit"));
			switch (value)
			{
				case "millimeter":
					this.WidthUnit = LinearUnitType.millimeter;
					break;
				case "centimeter":
					this.WidthUnit = LinearUnitType.centimeter;
					break;
				case "meter":
					this.WidthUnit = LinearUnitType.meter;
					break;
				case "kilometer":
					this.WidthUnit = LinearUnitType.kilometer;
					break;
				default:
					this.WidthUnit = LinearUnitType.meter;
					break;
			}

			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("heightUnit"));
			switch (value)
			{
				case "millimeter":
					this.HeightUnit = LinearUnitType.millimeter;
					break;
				case "centimeter":
					this.HeightUnit = LinearUnitType.centimeter;
					break;
				case "meter":
					this.HeightUnit = LinearUnitType.meter;
					break;
				case "kilometer":
					this.HeightUnit = LinearUnitType.kilometer;
					break;
				default:
					this.HeightUnit = LinearUnitType.meter;
					break;
			}

			// Only the two listed texts are accepted; any other falls back to meters per second.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("velocityUnit"));
			switch (value)
			{
				case "metersPerSecond":
					this.VelocityUnit = VelocityUnitType.metersPerSecond;
					break;
				case "kilometersPerHour":
					this.VelocityUnit = VelocityUnitType.kilometersPerHour;
					break;
				default:
					this.VelocityUnit = VelocityUnitType.metersPerSecond;
					break;
			}

			// Liter per second is the fallback and also the field's initial value, not the first
			// enum member.
			value = ConvertType.SaveValue(node.Attributes.GetNamedItem("flowUnit"));
			switch (value)
			{
				case "cubicMeterSecond":
					this.FlowUnit = FlowUnitType.cubicMeterSecond;
					break;
				case "literPerSecond":
					this.FlowUnit = FlowUnitType.literPerSecond;
					break;
				case "literPerMinute":
					this.FlowUnit = FlowUnitType.literPerMinute;
					break;
				default:
					this.FlowUnit = FlowUnitType.literPerSecond;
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

			// The elevation texts use plural "miles" and "feet" while the linear texts use the
			// singular.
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
				// Meter is the fallback for elevation.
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
			/// Hectar.
			/// </summary>
			hectare,

			/// <summary>
			/// Square meter.
			/// </summary>
			squareMeter,

			/// <summary>
			/// Square millimeter.
			/// </summary>
			squareMillimeter,

			/// <summary>
			/// Square centimeter.
			/// </summary>
			squareCentimeter,
		}

		/// <summary>
		/// Describing the desired flow unit.
		/// </summary>
		public enum FlowUnitType
		{
			/// <summary>
			/// Cubic meter / second.
			/// </summary>
			cubicMeterSecond,

			/// <summary>
			/// Liter / second.
			/// </summary>
			literPerSecond,

			/// <summary>
			/// Liter / minute.
			/// </summary>
			literPerMinute,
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
			/// Millimeter.
			/// </summary>
			millimeter,

			/// <summary>
			/// Centimeter.
			/// </summary>
			centimeter,

			/// <summary>
			/// Meter.
			/// </summary>
			meter,

			/// <summary>
			/// Kilometer.
			/// </summary>
			kilometer,
		}

		/// <summary>
		/// Describing the desired pressure unit.
		/// </summary>
		public enum PressureUnitType
		{
			/// <summary>
			/// HPA.
			/// </summary>
			HPA,

			/// <summary>
			/// milliBars.
			/// </summary>
			milliBars,

			/// <summary>
			/// mmHG.
			/// </summary>
			mmHG,

			/// <summary>
			/// millimeterHG.
			/// </summary>
			millimeterHG,
		}

		/// <summary>
		/// Describing the desired temperature unit.
		/// </summary>
		public enum TemperatureUnitType
		{
			/// <summary>
			/// Celsius degrees.
			/// </summary>
			celsius,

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
			/// Meter / second.
			/// </summary>
			metersPerSecond,

			/// <summary>
			/// Kilometer / hour.
			/// </summary>
			kilometersPerHour,
		}

		/// <summary>
		/// Describing the desired volume unit.
		/// </summary>
		public enum VolumeUnitType
		{
			/// <summary>
			/// Cubic meter.
			/// </summary>
			cubicMeter,

			/// <summary>
			/// Liter.
			/// </summary>
			liter,

			/// <summary>
			/// Hectar meter.
			/// </summary>
			hectareMeter,
		}
		#endregion Enums
	}
}
