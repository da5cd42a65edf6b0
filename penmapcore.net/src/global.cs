using System;

namespace penmapcore.net
{
    /// <summary>
    /// Program-wide settings and state.
    /// </summary>
    public static partial class global
    {
        public static bool AllDiagnostics = false;
        public static distunittype distanceunit = distunittype.metric;
    }
}
