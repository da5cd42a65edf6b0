using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #17 GNSS tools.
    /// </summary>
    public partial class intaface
    {
        public void respond_menu_gnssbasesetup()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_gpscalib()
        {
            throw new NotImplementedException();
        }

        public void addTransformationtoolbox()
        {
            throw new NotImplementedException();
        }
    }
}
