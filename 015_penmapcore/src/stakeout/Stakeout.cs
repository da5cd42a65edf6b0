using System;

namespace penmapcore.net
{
    /// <summary>
    /// The stake-out engine (intaface.StakeObject): guides to a target node by GNSS or total
    /// station and reports through StakeOutEvent. Its work belongs to area #19.
    /// </summary>
    public class Stakeout
    {
        public delegate void StakeoutEventHandler(object sender, StakeoutEventArgs e);

        public event StakeoutEventHandler StakeOutEvent;

        intaface iface;

        public StakeOutStage Stakestage;
        public stakeoutoptype OperationType;
        public bool StakeAndCollect;
        public bool VerifyMode;
        public bool FromPointManager;
        public bool PresentVerifyButton;
        public bool RequestStartSelectNodeOnLine;
        public int stakeouttarget = -1;
        public bool IsGNSS;
        public bool UseVertical;

        public Stakeout(intaface iface, bool isgnss)
        {
            this.iface = iface;
            IsGNSS = isgnss;
        }

        /// <summary>
        /// The suffix of the survey's distance unit, shown after every stake-out figure.
        /// </summary>
        public string Stakeunitssuffix
        {
            get { return primitives.getunitsShort(global.distanceunit); }
        }

        protected void SendStakeOutEvent(StakeoutEventArgs e)
        {
            if (StakeOutEvent != null) StakeOutEvent(this, e);
        }

        public void SetMode(bool gnss)
        {
            throw new NotImplementedException();
        }

        public void StartWithIndex(int nodeindex, bool fromlist)
        {
            throw new NotImplementedException();
        }

        public void StopAndCleanup(int reason)
        {
            throw new NotImplementedException();
        }

        public void GetNode1()
        {
            throw new NotImplementedException();
        }

        public void StartLineDefine()
        {
            throw new NotImplementedException();
        }

        public void StartSurfNavMode()
        {
            throw new NotImplementedException();
        }
    }
}
