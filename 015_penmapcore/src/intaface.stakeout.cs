using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #19 stake-out.
    /// </summary>
    public partial class intaface
    {
        public void zoomstakelast()
        {
            throw new NotImplementedException();
        }

        public void force_stakeautosave(bool force)
        {
            throw new NotImplementedException();
        }

        public void DrawStakeoutMarkers()
        {
            throw new NotImplementedException();
        }

        public void DrawVerifiedMarkers()
        {
            throw new NotImplementedException();
        }

        public void remotelogStakeoutGPSpoint(gpsnode node, stakeoutoptype optype, verifyacceptmode mode)
        {
            throw new NotImplementedException();
        }

        public void remotelogStakeoutTSpoint(totstnnode node, coord c, stakeoutoptype optype, verifyacceptmode mode)
        {
            throw new NotImplementedException();
        }

        public void remotelogSurfNavGPSpoint(gpsnode node, bool wasaveraged)
        {
            throw new NotImplementedException();
        }
    }
}
