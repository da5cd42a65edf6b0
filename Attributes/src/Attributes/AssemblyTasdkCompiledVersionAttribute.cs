using System;
using System.Runtime.InteropServices;

namespace Attributes {
    /// <summary>
    /// Specifies the code we are expressing compatibility for.
    /// </summary>
    [ComVisible(true), AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
    public sealed class AssemblyTasdkCompiledVersionAttribute : Attribute {
        /// <summary>
        /// Gets the version of the SDK compiled against.
        /// </summary>
        public string TasdkCompiledVersion { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyTasdkCompiledVersionAttribute"/> class.
        /// </summary>
        /// <param name="tasdkCompiledVersion">The version of the TA SDK compiled against.</param>
        public AssemblyTasdkCompiledVersionAttribute(string tasdkCompiledVersion) {
            // Stored as given, with no parsing or check, so null, empty or malformed version text
            // passes through; the private setter keeps it fixed after construction.
            TasdkCompiledVersion = tasdkCompiledVersion;
        }
    }
}
