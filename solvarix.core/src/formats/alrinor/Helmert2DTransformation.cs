/*
 * Holds the parameters of Helmert 2D, Helmert 3D and Approx 1D transformations and of common point
 * pairs, each filled by a Load method from one XML element with a fixed name. Every Load first
 * rejects an element whose name differs. It then reads each attribute through ConvertType with a
 * per-field fallback, 0 for most numbers and 1 for scale. Enumerated attributes are mapped by
 * exact string match, and anything unrecognised goes to a fixed default. After the name check no
 * Load here returns false. CommonPointPair extends CommonPointPairBase and reads the shared
 * identifiers and kinds through the base class's two-argument Load before its own coordinates.
 */
using System.Xml;

namespace solvarix.core.formats.alrinor
{
    /********************************************************************/
    /// <summary>Helmert 2D transformation parameters</summary>
    public class Helmert2DTransformation
    {
        /// <summary>
        /// Loaded from the rotation attribute with 0 as the fallback; the value is stored as
        /// ConvertType returns it, with no unit conversion here.
        /// </summary>
        private double rotation;
        public double Rotation { get { return rotation; } set { rotation = value; } }
        
        /// <summary>
        /// The rotation origin coordinates are read independently of the rotation; this class only
        /// stores parameters and applies no transformation itself.
        /// </summary>
        private double rotationOriginalX;
        public double RotationOriginalX { get { return rotationOriginalX; } set { rotationOriginalX = value; } }

        private double rotationOriginalY;
        public double RotationOriginalY { get { return rotationOriginalY; } set { rotationOriginalY = value; } }

        private double shiftdX;
        public double ShiftdX { get { return shiftdX; } set { shiftdX = value; } }

        private double shiftdY;
        public double ShiftdY { get { return shiftdY; } set { shiftdY = value; } }

        /// <summary>
        /// Initialised to 1 and given 1 as the fallback in Load, so an absent scale attribute
        /// yields 1 rather than 0, both before and after loading.
        /// </summary>
        private double scale = 1.0;
        public double Scale { get { return scale; } set { scale = value; } }

        /// <summary>
        /// Defaults to molodensky both here and in Load; only the exact string "bursaWolf" selects
        /// the other model, so a missing, misspelled or differently cased value gives molodensky.
        /// </summary>
        private TransformationModelType transformationModel = TransformationModelType.molodensky;
        public TransformationModelType TransformationModel { get { return transformationModel; } set { transformationModel = value; } }


        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "Helmert2DTransformation")
                return false;

            // read atributes
            Rotation = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotation"),0);
            RotationOriginalX = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationOriginalX"),0);
            RotationOriginalY = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationOriginalY"), 0);
            ShiftdX = ConvertType.ToDouble(node.Attributes.GetNamedItem("shiftdX"), 0);
            ShiftdY = ConvertType.ToDouble(node.Attributes.GetNamedItem("shiftdY"), 0);
            Scale = ConvertType.ToDouble(node.Attributes.GetNamedItem("scale"), 1);
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("transformationModel")))
            {
                case "bursaWolf": TransformationModel = TransformationModelType.bursaWolf; break;
                default: TransformationModel = TransformationModelType.molodensky; break;
            }

            // Every attribute is optional: reaching this point means only that the element name
            // matched.
            return true;
        }

    }



    /********************************************************************/
    /// <summary>Helmert 3D transformation parameters</summary>
    public class Helmert3DTransformation
    {
        private double rotationX;
        public double RotationX { get { return rotationX; } set { rotationX = value; } }

        private double rotationY;
        public double RotationY { get { return rotationY; } set { rotationY = value; } }

        private double rotationZ;
        public double RotationZ { get { return rotationZ; } set { rotationZ = value; } }
          
        private double rotationOriginalX;
        public double RotationOriginalX { get { return rotationOriginalX; } set { rotationOriginalX = value; } }

        private double rotationOriginalY;
        public double RotationOriginalY { get { return rotationOriginalY; } set { rotationOriginalY = value; } }

        private double rotationOriginalZ;
        public double RotationOriginalZ { get { return rotationOriginalZ; } set { rotationOriginalZ = value; } }

        private double shiftdX;
        public double ShiftdX { get { return shiftdX; } set { shiftdX = value; } }

        private double shiftdY;
        public double ShiftdY { get { return shiftdY; } set { shiftdY = value; } }

        private double shiftdZ;
        public double ShiftdZ { get { return shiftdZ; } set { shiftdZ = value; } }

        private double scale = 1.0;
        public double Scale { get { return scale; } set { scale = value; } }

        /// <summary>
        /// Has no initialiser, so it holds the enum's default value until Load sets it; Load maps
        /// only "ellipsoidal" and "orthometric" and uses undefined for everything else.
        /// </summary>
        private HeightKindType heightKind;
        public HeightKindType HeightKind { get { return heightKind; } set { heightKind = value; } }

        private TransformationModelType transformationModel = TransformationModelType.molodensky;
        public TransformationModelType TransformationModel { get { return transformationModel; } set { transformationModel = value; } }

        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "Helmert3DTransformation")
                return false;

            // read atributes
            RotationX = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationX"), 0);
            RotationY = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationY"), 0);
            RotationZ = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationZ"), 0);
            RotationOriginalX = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationOriginalX"), 0);
            RotationOriginalY = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationOriginalY"), 0);
            RotationOriginalZ = ConvertType.ToDouble(node.Attributes.GetNamedItem("rotationOriginalZ"), 0);
            ShiftdX = ConvertType.ToDouble(node.Attributes.GetNamedItem("shiftdX"), 0);
            ShiftdY = ConvertType.ToDouble(node.Attributes.GetNamedItem("shiftdY"), 0);
            ShiftdZ = ConvertType.ToDouble(node.Attributes.GetNamedItem("shiftdZ"), 0);
            // Scale again falls back to 1, while all rotations, rotation origins and shifts fall
            // back to 0, matching the fields' starting values.
            Scale = ConvertType.ToDouble(node.Attributes.GetNamedItem("scale"), 1);
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("heightKind")))
            {
                case "ellipsoidal": HeightKind = HeightKindType.ellipsoidal; break;
                case "orthometric": HeightKind = HeightKindType.orthometric; break;
                default: HeightKind = HeightKindType.undefined; break;
            }
            // Read independently of heightKind; any combination of the two is accepted.
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("transformationModel")))
            {
                case "bursaWolf": TransformationModel = TransformationModelType.bursaWolf; break;
                default: TransformationModel = TransformationModelType.molodensky; break;
            }

            return true;
        }
    }



    /********************************************************************/
    /// <summary>Approx 1D model parameters</summary>
    public class Approx1DTransformation
    {
        /// <summary>
        /// ParA, ParB and ParC are only stored; nothing here evaluates the model they parameterise.
        /// </summary>
        private double parA;
        public double ParA { get { return parA; } set { parA = value; } }

        private double parB;
        public double ParB { get { return parB; } set { parB = value; } }

        private double parC;
        public double ParC { get { return parC; } set { parC = value; } }


        private double x0;
        public double X0 { get { return x0; } set { x0 = value; } }

        private double y0;
        public double Y0 { get { return y0; } set { y0 = value; } }


        private HeightKindType heightKind;
        public HeightKindType HeightKind { get { return heightKind; } set { heightKind = value; } }

        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "Approx1DTransformation")
                return false;

            // read atributes
            parA = ConvertType.ToDouble(node.Attributes.GetNamedItem("parA"), 0);
            // The coefficients are written straight to the fields and X0/Y0 through their
            // properties; both routes reach the same fields because the properties add no logic.
            parB = ConvertType.ToDouble(node.Attributes.GetNamedItem("parB"), 0);
            parC = ConvertType.ToDouble(node.Attributes.GetNamedItem("parC"), 0);
            // The attribute names are upper-case "X0" and "Y0"; GetNamedItem matches XML names
            // case-sensitively, so "x0" would not be found and the fallback 0 is used.
            X0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("X0"), 0);
            Y0 = ConvertType.ToDouble(node.Attributes.GetNamedItem("Y0"), 0);
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("heightKind")))
            {
                case "ellipsoidal": HeightKind = HeightKindType.ellipsoidal; break;
                case "orthometric": HeightKind = HeightKindType.orthometric; break;
                default: HeightKind = HeightKindType.undefined; break;
            }
            return true;
        }
    }

    /********************************************************************/
    /// <summary>Common point pair abstracted</summary>
    public class CommonPointPairBase
    {
        /// <summary>
        /// Starts as none, and Load returns it to none for any useKind text other than "1d", "2d"
        /// or "3d".
        /// </summary>
        private UseKindType useKind = UseKindType.none;
        public UseKindType UseKind { get { return useKind; } set { useKind = value; } }

        /// <summary>
        /// Identifier fields start as empty strings; Load overwrites them with whatever
        /// ConvertType.SaveValue returns for each attribute.
        /// </summary>
        private string systemAPtId = "";
        public string SystemAPtId { get { return systemAPtId; } set { systemAPtId = value; } }

        private string systemBPtId = "";
        public string SystemBPtId { get { return systemBPtId; } set { systemBPtId = value; } }
        
        private string uniqueIDA = "";
        public string UniqueIDA { get { return uniqueIDA; } set { uniqueIDA = value; } }

        private string uniqueIDB = "";
        public string UniqueIDB { get { return uniqueIDB; } set { uniqueIDB = value; } }

        private HeightKindType heightKindA;
        public HeightKindType HeightKindA { get { return heightKindA; } set { heightKindA = value; } }

        private HeightKindType heightKindB;
        public HeightKindType HeightKindB { get { return heightKindB; } set { heightKindB = value; } }

        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <param name="dummy">dummy</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node,bool dummy)
        {
            // check node
            if (node.Name != "CommonPointPair")
                return false;

            // read atributes
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("useKind")))
            {
                // The bool parameter is never read; the two-argument signature keeps this loader
                // separate from CommonPointPair.Load(XmlNode), which calls it with true. "1d",
                // "2d" and "3d" map to e1d, e2d and e3d.
                case "1d": UseKind = UseKindType.e1d; break;
                case "2d": UseKind = UseKindType.e2d; break;
                case "3d": UseKind = UseKindType.e3d; break;
                default: UseKind = UseKindType.none; break;
            }
            SystemAPtId = ConvertType.SaveValue(node.Attributes.GetNamedItem("systemAPtId"));
            SystemBPtId = ConvertType.SaveValue(node.Attributes.GetNamedItem("systemBPtId"));
            UniqueIDA = ConvertType.SaveValue(node.Attributes.GetNamedItem("uniqueIDA"));
            UniqueIDB = ConvertType.SaveValue(node.Attributes.GetNamedItem("uniqueIDB"));
            // The two height kinds are decoded separately with the same mapping, so each side can
            // differ: heightKindA="ellipsoidal" with no heightKindB gives ellipsoidal and
            // undefined.
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("heightKindA")))
            {
                case "ellipsoidal": HeightKindA = HeightKindType.ellipsoidal; break;
                case "orthometric": HeightKindA = HeightKindType.orthometric; break;
                default: HeightKindA = HeightKindType.undefined; break;
            }
            switch (ConvertType.SaveValue(node.Attributes.GetNamedItem("heightKindB")))
            {
                case "ellipsoidal": HeightKindB = HeightKindType.ellipsoidal; break;
                case "orthometric": HeightKindB = HeightKindType.orthometric; break;
                default: HeightKindB = HeightKindType.undefined; break;
            }
            return true;
        }
    }

    /********************************************************************/
    /// <summary>Common point pair</summary>
    public class CommonPointPair : CommonPointPairBase
    {
        /// <summary>
        /// System A coordinates are stored as X/Y/Z and system B as easting/northing/height; the
        /// residuals follow system B's three components.
        /// </summary>
        private double systemAX;
        public double SystemAX { get { return systemAX; } set { systemAX = value; } }

        private double systemAY;
        public double SystemAY { get { return systemAY; } set { systemAY = value; } }

        private double systemAZ;
        public double SystemAZ { get { return systemAZ; } set { systemAZ = value; } }

        private double systemBEasting;
        public double SystemBEasting { get { return systemBEasting; } set { systemBEasting = value; } }

        private double systemBNorthing;
        public double SystemBNorthing { get { return systemBNorthing; } set { systemBNorthing = value; } }

        private double systemBHeight;
        public double SystemBHeight { get { return systemBHeight; } set { systemBHeight = value; } }

        private double residualEasting;
        public double ResidualEasting { get { return residualEasting; } set { residualEasting = value; } }

        private double residualNorthing;
        public double ResidualNorthing { get { return residualNorthing; } set { residualNorthing = value; } }

        private double residualHeight;
        public double ResidualHeight { get { return residualHeight; } set { residualHeight = value; } }

        /// <summary>process node</summary>
        /// <param name="node">node</param>
        /// <returns>true/false = ok/failed</returns>
        public bool Load(XmlNode node)
        {
            // check node
            if (node.Name != "CommonPointPair")
                return false;
            // Resolves to the base class's two-argument Load. That method checks the name again
            // and fills use kind, point ids, unique ids and height kinds before the coordinates
            // below are read. The base has no other false path, so this call fails only on the
            // name.
            if (!Load(node,true))
                return false;

            // read atributes
            SystemAX = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemAX"), 0);
            SystemAY = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemAY"), 0);
            SystemAZ = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemAZ"), 0);
            SystemBEasting = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemBEasting"), 0);
            SystemBNorthing = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemBNorthing"), 0);
            SystemBHeight = ConvertType.ToDouble(node.Attributes.GetNamedItem("systemBHeight"), 0);
            ResidualEasting = ConvertType.ToDouble(node.Attributes.GetNamedItem("residualEasting"), 0);
            ResidualNorthing = ConvertType.ToDouble(node.Attributes.GetNamedItem("residualNorthing"), 0);
            ResidualHeight= ConvertType.ToDouble(node.Attributes.GetNamedItem("residualHeight"), 0);
            
            return true;
        }
    }
}
