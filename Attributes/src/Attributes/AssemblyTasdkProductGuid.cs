using System;
using System.Runtime.InteropServices;

namespace Attributes {
    /// <summary>
    /// Contains the product GUID.
    /// </summary>
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyTasdkProductGuid : Attribute {
        /// <summary>
        /// Gets the product GUID.
        /// </summary>
        public string TasdkProductGuid { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyTasdkProductGuid"/> class.
        /// </summary>
        /// <param name="tasdkProductGuid">The product GUID.</param>
        public AssemblyTasdkProductGuid(string tasdkProductGuid) {
            // Kept as a string rather than a Guid, and not checked, so any text including null is
            // recorded unchanged by the attribute.
            TasdkProductGuid = tasdkProductGuid;
        }
    }
}
