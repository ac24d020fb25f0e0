/*
 * Works out how long a gap is allowed between jobs for this printer, and stores a job account mode
 * setting, using the settings saved per PrinterID through DatabaseAccessor.
 * GetLogReasonableInterval first tries the saved XML. If there is none, it connects to the
 * printer, asks the driver for a number, splits it into hours and minutes, and saves the result so
 * later calls can read it from XML. If the connection or the driver query fails, or the driver
 * returns a value of zero or less, it clears the saved value and returns 1 hour 0 minutes.
 * SetJobAccountOffByForce writes its setting without contacting the printer.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// 操作対象プリンタクラス
    /// </summary>
    public partial class TargetPrinter
    {
        /// <summary>
        /// ジョブ許容間隔を取得
        /// </summary>
        /// <returns>オブジェクト</returns>
        public Dictionary<String, Int32> GetLogReasonableInterval()
        {
            // The dictionary keys are the same resource names as the XML tags, so callers look up
            // values with STR_XML_HOUR and STR_XML_MINUTE.
            Dictionary<String, Int32> dicTime = new Dictionary<String, Int32>();
            // ジョブ許容間隔をXML格納値から取得
            System.Xml.XmlElement xmlElement = DatabaseAccessor.GetInstance().GetXmlData(
                Properties.Resources.STR_XML_PRINTERSETTING,
                this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Properties.Resources.STR_XML_REASONABLEINTERVAL, null, null);
            // A saved element always takes priority, so the driver is asked only when GetXmlData
            // returns nothing for this PrinterID.
            if (xmlElement != null)
            {
                XmlNodeList xmlNodeHour = xmlElement.GetElementsByTagName(Properties.Resources.STR_XML_HOUR);
                // If the hour tag is missing, the method returns null rather than the 1 hour
                // default, so callers must handle null; when the tag is present, only its first
                // match is used.
                if (xmlNodeHour == null || xmlNodeHour.Count == 0)
                {
                    return null;
                }
                XmlElement xmlHour = (XmlElement)xmlNodeHour.Item(0);
                // Int32.Parse throws on text that is not a whole number, and nothing here catches
                // that exception.
                dicTime.Add(Properties.Resources.STR_XML_HOUR, Int32.Parse(xmlHour.InnerText));

                XmlNodeList xmlNodeMinute = xmlElement.GetElementsByTagName(Properties.Resources.STR_XML_MINUTE);
                if (xmlNodeMinute == null || xmlNodeMinute.Count == 0)
                {
                    return null;
                }
                XmlElement xmlMinute = (XmlElement)xmlNodeMinute.Item(0);
                dicTime.Add(Properties.Resources.STR_XML_MINUTE, Int32.Parse(xmlMinute.InnerText));

                return dicTime;
            }

            // XML情報なしの場合はドライバより取得
            Boolean isConnestErr = false;
            Int32 intEngineTime = 0;
            // Connect reports success with an empty string; any other message is handled as a
            // connection error.
            String message = Connect();
            if (message == String.Empty)
            {
                try
                {
                    // Any exception from the driver query is caught and only sets the error flag,
                    // so Disconnect below still runs.
                    intEngineTime = PrinterEx.DinquireNum(GetPrinter());
                }
                catch
                {
                    isConnestErr = true;
                }
                // Disconnect is called only on this path, where Connect succeeded.
                Disconnect();
            }
            else
            {
                isConnestErr = true;
            }
            if (isConnestErr)
            {
                // On failure, the saved value is overwritten with an empty string and the fixed
                // default of 1 hour 0 minutes is returned.
                DatabaseAccessor.GetInstance().SetStringData(
                    Properties.Resources.STR_XML_PRINTERSETTING,
                    this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    Properties.Resources.STR_XML_REASONABLEINTERVAL,
                    String.Empty);
                dicTime.Add(Properties.Resources.STR_XML_HOUR, 1);
                dicTime.Add(Properties.Resources.STR_XML_MINUTE, 0);

                return dicTime;
            }

            Int32 intHour = 0;
            Int32 intMin = 0;
            // A value of zero or less is handled the same as a failure: 1 hour 0 minutes, with the
            // saved value cleared.
            if (intEngineTime <= 0)
            {
                intHour = 1;
                intMin = 0;
                // XML情報のクリア(1時間とする)
                DatabaseAccessor.GetInstance().SetStringData(
                    Properties.Resources.STR_XML_PRINTERSETTING,
                    this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    Properties.Resources.STR_XML_REASONABLEINTERVAL,
                    String.Empty);
            }
            else
            {
                // The driver value is split by 60, for example 90 gives hour 1 and minute 30, and
                // 45 gives hour 0 and minute 45.
                intHour = intEngineTime / 60;
                intMin = intEngineTime % 60;
                // XML情報の更新
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                System.Xml.XmlElement nodeLogReasonableInterval = xmldoc.CreateElement(Properties.Resources.STR_XML_REASONABLEINTERVAL);
                System.Xml.XmlElement nodeHour = xmldoc.CreateElement(Properties.Resources.STR_XML_HOUR);
                nodeHour.InnerText = intHour.ToString();
                nodeLogReasonableInterval.AppendChild(nodeHour);
                System.Xml.XmlElement nodeMinute = xmldoc.CreateElement(Properties.Resources.STR_XML_MINUTE);
                nodeMinute.InnerText = intMin.ToString();
                nodeLogReasonableInterval.AppendChild(nodeMinute);
                // Saving hour and minute under one element lets the next call return early from
                // the XML branch without connecting.
                DatabaseAccessor.GetInstance().SetXmlData(
                    Properties.Resources.STR_XML_PRINTERSETTING,
                    this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    Properties.Resources.STR_XML_REASONABLEINTERVAL, nodeLogReasonableInterval);
            }
            dicTime.Add(Properties.Resources.STR_XML_HOUR, intHour);
            dicTime.Add(Properties.Resources.STR_XML_MINUTE, intMin);

            return dicTime;
        }

        /// <summary>
        /// ジョブアカウントをＯＦＦにする
        /// </summary>
        public void SetJobAccountOffByForce()
        {
            // XML情報の更新
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // This overwrites the saved job account mode element for this PrinterID with the
            // STR_XML_ZERO resource value, whatever was stored before.
            System.Xml.XmlElement nodeJAComboMode = xmldoc.CreateElement(Properties.Resources.STR_XML_JOBACCOUNTMODE);
            nodeJAComboMode.InnerText = Properties.Resources.STR_XML_ZERO;
            DatabaseAccessor.GetInstance().SetXmlData(
                Properties.Resources.STR_XML_PRINTERSETTING,
                this.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Properties.Resources.STR_XML_JOBACCOUNTMODE, nodeJAComboMode);
        }
    }
}
