/*
 * Holds the four ordering numbers for a shared component's two-stage start and stop, next to the
 * assembly, factory class and parameter values it inherits from AbstractComponentInfo.
 * MetadataParse fills them from the StartNumber and StopNumber attributes of the FirstInitialize,
 * SecondInitialize, FirstRelease and SecondRelease child elements, parsing each as a short, so a
 * value set from XML lies in -32768..32767.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// 共通コンポーネントの基本データを保存する
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public class BasicComponentInfo : AbstractComponentInfo
    {

        /// <summary>
        /// A number whose element is absent from the metadata keeps the int default of 0; a
        /// repeated element leaves the last value read.
        /// </summary>
        private int firstInitStartNumber;
        private int secondInitStartNumber;
        private int firstReleaseStartNumber;
        private int secondReleaseStartNumber;
        /// <summary>
        /// FirstInitStartNumberを取得設定する
        /// <para>作成時間：2014-11-16</para>
        /// </summary>
        public int FirstInitStartNumber
        {
            get { return firstInitStartNumber; }
            set { firstInitStartNumber = value; }
        }
        /// <summary>
        /// FirstReleaseStartNumberを取得する
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        public int FirstReleaseStartNumber
        {
            get { return firstReleaseStartNumber; }
            set { firstReleaseStartNumber = value; }
        }
        /// <summary>
        /// SecondInitStartNumberを取得設定する
        /// <para>作成時間：2014-11-16</para>
        /// </summary>
        public int SecondInitStartNumber
        {
            get { return secondInitStartNumber; }
            set { secondInitStartNumber = value; }
        }
        /// <summary>
        /// SecondReleaseStartNumber取得設定する
        /// <para>作成時間：2014-11-16</para>
        /// </summary>
        public int SecondReleaseStartNumber
        {
            get { return secondReleaseStartNumber; }
            set { secondReleaseStartNumber = value; }
        }
    }
}
