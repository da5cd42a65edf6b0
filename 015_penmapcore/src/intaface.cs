using System;

namespace penmapcore.net
{
    /// <summary>
    /// The core engine object that the main window and the launcher talk to.
    /// </summary>
    public partial class intaface
    {
    }
}
