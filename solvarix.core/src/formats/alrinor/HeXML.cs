/*
 * Reads a document whose root element is LandXML into an object tree. LoadFromFile parses the file
 * and takes version, language, date, time and readOnly from the root element. It then hands the
 * root to Load, which passes each recognised child element to Units, CoordinateSystemLandXML or
 * Hexagon. Each child class checks its own element name and returns false on a mismatch, and a
 * false from any child stops the walk at once. Hexagon reads averaging attributes and an optional
 * nested coordinate system, and Units expects a Metric or Imperial element as its first child.
 * Fields keep whatever earlier steps assigned, so a failed load can leave the object partly
 * filled.
 */
using System;
using System.Xml;


namespace solvarix.core.formats.alrinor
{
    /********************************************************************/
    /// <summary>LandXML document: version, language, date and content</summary>
    public class HeXML
    {
        private double version = 1.2;
        public double  Version { get { return version; } set { version = value; } }

        private bool readOnly = false;
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }

        private string language = "";
        public string Language { get { return language; } set { language = value; } }

        /// <summary>
        /// Starts as the local time at construction; LoadFromFile replaces it with the combined
        /// date and time attributes, so an object that never loaded reports when it was created.
        /// </summary>
        private System.DateTime fileDate = System.DateTime.Now;
        public System.DateTime FileDate { get { return fileDate; } set { fileDate = value; } }

        /// <summary>
        /// Null until a Units element is loaded; Units, CoordinateSystem and Hexagon each stay null
        /// when the file lacks the matching child element, so callers must check before use.
        /// </summary>
        private Units units = null;
        public Units Units { get { return units; } set { units = value; } }

        private CoordinateSystemLandXML coordinateSystem = null;
        public CoordinateSystemLandXML CoordinateSystem { get { return coordinateSystem; } set { coordinateSystem = value; } }

        private Hexagon hexagon = null;
        public Hexagon Hexagon { get { return hexagon; } set { hexagon = value; } }

        /// <summary>Read HeXML from file</summary>
       /// <param name="fileName">file name</param>
        /// <param name="exception">exception if failed</param>
        /// <returns>true/false = ok/failed</returns>
        public bool LoadFromFile(String fileName, out Exception exception)
        {
            // Cleared first so callers can tell a caught exception from a plain false: a
            // non-LandXML root or a failing child returns false with exception still null.
            exception = null;
           

            // xml node
            XmlNode root = null;

            // open document and go to root
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            xmldoc.XmlResolver = null;
            try
            {
                // Throws on a missing file or malformed XML; the catch below turns that into a
                // false result with the exception handed back.
                xmldoc.Load(fileName);
                if (xmldoc.DocumentElement.Name == "LandXML")
                {   // find data

                    // root handling
                    version = ConvertType.ToDouble(xmldoc.DocumentElement.GetAttributeNode("version"), 1.2);
                    // GetAttribute yields an empty string when the attribute is absent, so
                    // language becomes "" rather than null in that case.
                    language = xmldoc.DocumentElement.GetAttribute("language");
                    DateTime fileDateDay = ConvertType.ToDate(xmldoc.DocumentElement.GetAttribute("date"));
                    DateTime fileDateTime = ConvertType.ToTime(xmldoc.DocumentElement.GetAttribute("time"));
                    // Joins the calendar day from the date attribute with the hour, minute and
                    // second from the time attribute; sub-second parts are dropped and the
                    // result's Kind is Unspecified.
                    fileDate = new DateTime(fileDateDay.Year, fileDateDay.Month, fileDateDay.Day, fileDateTime.Hour, fileDateTime.Minute, fileDateTime.Second);
                    // Root attributes are stored before Load walks the children, so they stay set
                    // even if a child element later fails to parse.
                    readOnly = ConvertType.ToBool(xmldoc.DocumentElement.GetAttribute("readOnly"), false);

                    // next root level
                    root = xmldoc.DocumentElement;

                    // load data
                    return Load(root);             
                    
                }
                else
                {   // fail
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions from parsing, attribute conversion and the child loaders
                // alike; fields assigned before the throw keep their new values.
                exception = ex;
                return false;
            }
        }


        /// <summary>Read HeXml from file (without exception)</summary>
        /// <param name="fileName">file name</param>
        /// <returns>true/false = ok/failed</returns>
        public bool LoadFromFile(String fileName) {
            // Convenience overload for callers that only need success or failure; the exception is
            // discarded.
            Exception ex = null;
            return LoadFromFile(fileName, out ex);
        }

        
        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "LandXML")
                return false;

            // go to next attribute
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {   // next node
                // Each direct child is matched by exact, case-sensitive name; unmatched names and
                // comment nodes are skipped, and a repeated element replaces the object built for
                // the earlier one.
                XmlNode n = node.ChildNodes[i];

                // Units
                if (n.Name == "Units")
                {   // parse node
                    // The new object is assigned before its Load runs, so on failure the property
                    // holds a partly filled instance while this method returns false.
                    units = new Units();
                    if (!units.Load(n))
                        return false;
                }
                // Application
                else if (n.Name == "Application")
                {   // ignore - not necessary
                }
                // Coordinate system
                else if (n.Name == "CoordinateSystem")
                {   // parse nodee
                    coordinateSystem = new CoordinateSystemLandXML();
                    if (!coordinateSystem.Load(n))
                        return false;
                } 
                // Hexagon
                else if (n.Name == "HexagonLandXML")
                {   // parse node
                    hexagon = new Hexagon();
                    if (!hexagon.Load(n))
                        return false;
                } 
            }

            return true;
        }


        /// <summary>
        /// Save YOUR node into document
        /// </summary>
        /// <param name="xmldoc">document</param>
        /// <param name="xmlroot">your node (parent)</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
        {
             return false;
        }

    }


    /********************************************************************/
    /// <summary>Averaging settings and coordinate system</summary>
    public class Hexagon
    {

        /// <summary>
        /// Holds the enum's default value until Load runs; Load then sets None for any
        /// averagingMode other than exactly "Average" or "AbsDiff".
        /// </summary>
        private AverageModeType averagingMode;
        public AverageModeType AveragingMode { get { return averagingMode; } set { averagingMode = value; } }

        private AverageMethodType averagingMethod = AverageMethodType.NoWeighting;
        public AverageMethodType AveragingMethod { get { return averagingMethod; } set { averagingMethod = value; } }
        
        /// <summary>
        /// Load passes 0 as the fallback for both limits, so a missing limit and an explicit zero
        /// cannot be told apart afterwards.
        /// </summary>
        private double averagingPosLimit;
        public double AveragingPosLimit { get { return averagingPosLimit; } set { averagingPosLimit = value; } }

        private double averagingHgtLimit;
        public double AveragingHgtLimit { get { return averagingHgtLimit; } set { averagingHgtLimit = value; } }

        private CoordinateSystemHexagon coordinateSystem;
        public CoordinateSystemHexagon CoordinateSystem { get { return coordinateSystem; } set { coordinateSystem = value; } }

        
        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "HexagonLandXML")
                return false;

            // read atributes
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("averagingMode")))
            {      
                case "Average": averagingMode = AverageModeType.Average; break;
                case "AbsDiff": averagingMode = AverageModeType.AbsDiff; break;
                default: averagingMode = AverageModeType.None; break;
            }

            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("averagingMethod")))
            {
                case "Weighted": averagingMethod = AverageMethodType.Weighted; break;
                default: averagingMethod = AverageMethodType.NoWeighting; break;
            }



            AveragingPosLimit = ConvertType.ToDouble(node.Attributes.GetNamedItem("averagingPosLimit"),0);
            AveragingHgtLimit = ConvertType.ToDouble(node.Attributes.GetNamedItem("averagingHgtLimit"), 0);

            // go to next attribute
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {   // next node
                XmlNode n = node.ChildNodes[i];

                // Coordinate system
                if (n.Name == "CoordinateSystem")
                {   // parse nodee
                    // Not reset before the loop: if the element has no CoordinateSystem child, a
                    // value from an earlier Load on the same object stays in place.
                    coordinateSystem = new CoordinateSystemHexagon();
                    if (!coordinateSystem.Load(n))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Save YOUR node into document
        /// </summary>
        /// <param name="xmldoc">document</param>
        /// <param name="xmlroot">your node (parent)</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
        {
            return false;
        }
    }

    /********************************************************************/
    /// <summary>attribut's value units of lenth and angles</summary>
    public class Units
    {
        private Metric metric = null;
        public Metric Metric { get { return metric; } set { metric = value; } }

        private Imperial imperial = null;
        public Imperial Imperial { get { return imperial; } set { imperial = value; } }

        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "Units")
                return false;

            // reset
            metric = null;
            // Both are cleared first, so after a successful Load exactly one of Metric and
            // Imperial is non-null.
            imperial = null;

            // only one must be
            XmlNode n = node.FirstChild;
            // Only the first child node is examined: an element with no children fails, a leading
            // comment matches neither branch and makes Load return false, and later siblings are
            // never read.
            if (n == null)
                return false;

            // metric
            if (n.Name == "Metric")
            {   // parse node
                metric = new Metric();
                if (!metric.Load(n))
                    return false;
            }
            // imperial
            else if (n.Name == "Imperial")
            {   // parse node
                imperial = new Imperial();
                if (!imperial.Load(n))
                    return false;
            }
            else
                return false;

            return true;
        }


        public bool Save(XmlDocument xmldoc, XmlNode xmlroot)
        {
            return false;
        }

    }
}
