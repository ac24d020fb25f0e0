/*
 * Holds the two start numbers that SystemController reads for a component. InitStartNumber picks
 * its initialize group and ReleaseStartNumber its release group, and both stay -1 until set.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class ComponentInfo: AbstractComponentInfo
    {
        private int initStartNumber = -1;
        public int InitStartNumber
        {
            get { return this.initStartNumber; }
            set { this.initStartNumber = value; }
        }

        private int releaseStartNumber = -1;
        public int ReleaseStartNumber
        {
            get { return this.releaseStartNumber; }
            set { this.releaseStartNumber = value; }
        }


    }
}
