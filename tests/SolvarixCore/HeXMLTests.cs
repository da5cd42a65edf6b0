/*
 * Checks HeXML.LoadFromFile by writing LandXML text to temporary files and reading the parsed
 * object tree back. The first test fills every part: the root attributes, the units, the local
 * coordinate system, and inside the nested element the ellipsoid, datum shift, projection and
 * two-stage projected transformation. The second gives bare elements and checks the defaults that
 * survive. The third shows the two ways a load fails: a refusal with no exception, or a parse
 * error that hands one back.
 */
using System;
using System.IO;
using solvarix.core.formats.alrinor;
using Xunit;

namespace Tests.SolvarixCore
{
    public class HeXMLTests
    {
        /// <summary>
        /// Puts the XML into a uniquely named file in the temp folder and returns its path; the
        /// files are never removed afterwards.
        /// </summary>
        static string Write(string xml)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void LoadsUnitsEllipsoidDatumProjectionAndTransformation()
        {
            string path = Write(
@"<LandXML version=""1.2"" language=""English"" date=""2015-03-07"" time=""14:05:09"" readOnly=""false"">
  <Units><Metric linearUnit=""meter"" angularUnit=""grads"" elevationUnit=""meter"" /></Units>
  <CoordinateSystem name=""Local"" epsgCode=""31468"" />
  <HexagonLandXML averagingMode=""Average"" averagingPosLimit=""0,02"">
    <CoordinateSystem name=""GK4"" type=""2step"">
      <Ellipsoid name=""Bessel"" SemiMajorAxis=""6377397.155"" ReciprocFlattening=""299.1528128"" />
      <DatumTransformation name=""DHDN""><Helmert3DTransformation shiftdX=""598.1"" shiftdY=""73.7"" shiftdZ=""418.2"" scale=""6.7"" /></DatumTransformation>
      <Projection><TransverseMercatorProjection falseE=""4500000"" lambda0=""12"" scale0=""1"" /></Projection>
      <ProjectedTransformation name=""fit""><Hybrid3DTransformation>
        <Helmert2DTransformation shiftdX=""1.5"" shiftdY=""-2.5"" rotation=""0.001"" scale=""1.00001"" />
        <Approx1DTransformation parA=""0.1"" parB=""0.2"" parC=""0.3"" />
      </Hybrid3DTransformation></ProjectedTransformation>
    </CoordinateSystem>
  </HexagonLandXML>
</LandXML>");
            HeXML hexml = new HeXML();
            Exception ex;
            // LoadFromFile reports success through its result and hands any exception back through
            // ex.
            Assert.True(hexml.LoadFromFile(path, out ex));
            Assert.Equal(1.2, hexml.Version);
            Assert.False(hexml.ReadOnly);
            // The separate date and time attributes of the root are combined into one FileDate.
            Assert.Equal(new DateTime(2015, 3, 7, 14, 5, 9), hexml.FileDate);
            Assert.Equal(Metric.LinearUnitType.meter, hexml.Units.Metric.LinearUnit);
            Assert.Equal("31468", hexml.CoordinateSystem.EpsgCode);
            // The limit is written with a decimal comma, "0,02", and must come back as 0.02,
            // compared to 9 decimal places.
            Assert.Equal(0.02, hexml.Hexagon.AveragingPosLimit, 9);
            CoordinateSystemHexagon cs = hexml.Hexagon.CoordinateSystem;
            // The type string "2step" must map to CoordinateSystemType.TwoStep.
            Assert.Equal(CoordinateSystemType.TwoStep, cs.CoordinateSystemType);
            Assert.Equal(6377397.155, cs.Ellipsoid.SemiMajorAxis, 6);
            Assert.Equal(598.1, cs.DatumTransformation.Helmert3DTransformation.ShiftdX, 6);
            // Projection holds whichever projection element it contained; Assert.IsType checks the
            // subtype and returns it already cast.
            TransverseMercatorProjection tm = Assert.IsType<TransverseMercatorProjection>(cs.Projection);
            Assert.Equal(4500000, tm.FalseE);
            Assert.Equal(12, tm.Lambda0);
            Hybrid3DTransformation hybrid = cs.ProjectedTransformation.Hybrid3DTransformation;
            Assert.Equal(-2.5, hybrid.Helmert2DTransformation.ShiftdY, 6);
            Assert.Equal(0.3, hybrid.Approx1DTransformation.ParC, 6);
        }

        [Fact]
        public void MissingRootAttributesAndUnnamedSystemKeepTheirDefaults()
        {
            string path = Write(
@"<LandXML>
  <HexagonLandXML>
    <CoordinateSystem><Projection><UTMProjection zoneNumber=""33"" /></Projection></CoordinateSystem>
  </HexagonLandXML>
</LandXML>");
            HeXML hexml = new HeXML();
            Assert.True(hexml.LoadFromFile(path));
            // There is no version attribute, yet Version reads 1.2, so that is the value a load
            // leaves when the attribute is absent.
            Assert.Equal(1.2, hexml.Version);
            Assert.False(hexml.ReadOnly);
            Assert.Equal(0, hexml.Hexagon.AveragingPosLimit);
            Assert.Equal(0, hexml.Hexagon.AveragingHgtLimit);
            Assert.IsType<UTMProjection>(hexml.Hexagon.CoordinateSystem.Projection);
        }

        [Fact]
        public void OtherRootOrBrokenFileIsRefused()
        {
            Exception ex;
            // A root other than LandXML is refused quietly, returning false with ex left null,
            // whereas the unclosed tag below fails in parsing and returns its exception.
            Assert.False(new HeXML().LoadFromFile(Write("<Other/>"), out ex));
            Assert.Null(ex);
            Assert.False(new HeXML().LoadFromFile(Write("<LandXML>"), out ex));
            Assert.NotNull(ex);
        }
    }
}
