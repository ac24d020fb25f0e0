/*
 * Data contract that describes one document's access rights on one printer: the printer ID, the
 * document name, and three permission values for printing, color printing and monochrome printing.
 * All of them are strings. This class assigns them no allowed values and checks no format, so
 * their meaning is set by whoever fills them in.
 */
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// プリンターグループアクセスコントロールで使用するモデル
    /// </summary>
    [DataContract]
    public class DocAccessControlModel
    {
        /// <summary>
        /// プリンターID
        /// </summary>
        [DataMember]
        public string PrinterID
        {
            get;
            set;
        }

        /// <summary>
        /// ドキュメント名
        /// </summary>
        [DataMember]
        public string DocName
        {
            get;
            set;
        }

        /// <summary>
        /// 印刷
        /// </summary>
        [DataMember]
        public string Print
        {
            get;
            set;
        }

        /// <summary>
        /// カラー印刷
        /// </summary>
        [DataMember]
        public string ColorPrint
        {
            get;
            set;
        }

        /// <summary>
        /// モノクロ印刷
        /// </summary>
        [DataMember]
        public string PrintInMono
        {
            get;
            set;
        }
    }
}
