/*
 * Reads the component start and stop metadata XML and turns it into a list of
 * AbstractComponentInfo entries. Its path comes from the Gaia.AbsPath and
 * SystemMonitor.GaiaStartStopMeta.xml configuration values. GetComponentInfoList first runs a
 * DTD-validating read over the whole file, then loads it again into an XmlDocument. From that it
 * builds one BasicComponentInfo per basicComponent element and one ComponentInfo per component
 * element. A missing, invalid or unreadable file is logged through the Log singleton and raised as
 * a GaiaException with Parameter error and High level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
	/// <summary>
	/// システム
	/// <para>作成時間：2014-11-05</para>
	/// </summary>
	public class MetadataParse
    {
        /// <summary>
        /// Resolved in the field initializer, so configuration must be available when the object is
        /// constructed. Later configuration changes do not reach an existing instance.
        /// </summary>
        private string path = Path.Combine(
            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").GetSystemConfigValue(),
            SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("SystemMonitor.GaiaStartStopMeta.xml").GetSystemConfigValue());

        private Log log = Log.GetLogger();
        /// <summary>
        /// コンポーネント情報リストを取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        public List<AbstractComponentInfo> GetComponentInfoList()
        {
            string path = this.GetMetadataFilePath();
            // A false result covers both a missing file and a validation or parse error. The two
            // are told apart only by the extra log line IsMetadataValidated writes for a missing
            // file.
            if (IsMetadataValidated(path))
            {
                return ReadComponentInfo(path);
            }
            else
            {
                GaiaException e = new GaiaException("Xml異常", GaiaError.Parameter, GaiaLevel.High);
                log.Write(e);
                throw e;
            }
        }

        /// <summary>
        /// システムコファグレションファイルパスを取る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <returns></returns>
        private string GetMetadataFilePath()
        {
            return this.path;
        }

        /// <summary>
        /// Xmlを読み込む
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private List<AbstractComponentInfo> ReadComponentInfo(string path)
        {
            XmlDocument xd = new XmlDocument();
            try
            {
                xd.Load(path);
            }
            catch (Exception)
            {
                // Any load failure is replaced by this GaiaException, so the detail of the
                // original exception is not kept.
                GaiaException e = new GaiaException("XMLを読み込む異常", GaiaError.Parameter, GaiaLevel.High);
                log.Write(e);
                throw e;
            }

            List<AbstractComponentInfo> ls = new List<AbstractComponentInfo>();

            // GetElementsByTagName matches at any depth. All basic entries are added before all
            // plain ones, whatever their order in the file: a file listing component A, then
            // basicComponent B, yields [B, A].
            XmlNodeList nodesList1 = xd.GetElementsByTagName("basicComponent");
            for (int i = 0; i < nodesList1.Count; i++)
            {
                ls.Add(this.CreatBasicComponentInfo(nodesList1[i]));
            }

            XmlNodeList nodesList2 = xd.GetElementsByTagName("component");
            for (int i = 0; i < nodesList2.Count; i++)
            {
                ls.Add(this.CreatComponentInfo(nodesList2[i]));
            }

            return ls;
        }

        /// <summary>
        /// 非共通クラス情報を作る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private ComponentInfo CreatComponentInfo(XmlNode node)
        {
            ComponentInfo cInfo = new ComponentInfo();
            // GetNamedItem returns null for a missing attribute. A missing Assembly, factoryClass
            // or parameter therefore ends in a NullReferenceException rather than a GaiaException,
            // and it is not logged.
            cInfo.Assembly = node.Attributes.GetNamedItem("Assembly").Value;
            cInfo.FactoryClass = node.Attributes.GetNamedItem("factoryClass").Value;
            cInfo.Parameter = node.Attributes.GetNamedItem("parameter").Value;
            XmlNodeList nodeList = node.ChildNodes;
            // Every child node other than a comment must be Initialize or Release; whitespace
            // nodes, if the document keeps them, also reach the else branch and throw.
            foreach (XmlNode subnode in nodeList)
            {
                if ("Initialize".Equals(subnode.Name))
                {
                    // short.Parse throws for text that is not a number or lies outside
                    // -32768..32767. An absent Initialize or Release element leaves its number at
                    // the default of 0.
                    cInfo.InitStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StartNumber").Value);
                }
                else if ("Release".Equals(subnode.Name))
                {
                    cInfo.ReleaseStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StopNumber").Value);
                }
                else if (subnode.NodeType != XmlNodeType.Comment)
                {
                    throw new GaiaException("Xml異常", GaiaError.Parameter, GaiaLevel.High);
                }
            }
            return cInfo;
        }

        /// <summary>
        /// 共通クラス情報を作る
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private BasicComponentInfo CreatBasicComponentInfo(XmlNode node)
        {
            BasicComponentInfo bcInfo = new BasicComponentInfo();
            bcInfo.Assembly = node.Attributes.GetNamedItem("Assembly").Value;
            bcInfo.FactoryClass = node.Attributes.GetNamedItem("factoryClass").Value;
            bcInfo.Parameter = node.Attributes.GetNamedItem("parameter").Value;
            // Same rule as CreatComponentInfo, with four allowed child names; any other non-comment
            // child aborts the whole list with a GaiaException that is thrown but not logged here.
            XmlNodeList nodeList = node.ChildNodes;
            foreach (XmlNode subnode in nodeList)
            {
                if ("FirstInitialize".Equals(subnode.Name))
                {
                    bcInfo.FirstInitStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StartNumber").Value);
                }
                else if ("SecondInitialize".Equals(subnode.Name))
                {
                    bcInfo.SecondInitStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StartNumber").Value);
                }
                else if ("FirstRelease".Equals(subnode.Name))
                {
                    bcInfo.FirstReleaseStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StopNumber").Value);
                }
                else if ("SecondRelease".Equals(subnode.Name))
                {
                    bcInfo.SecondReleaseStartNumber = short.Parse(subnode.Attributes.GetNamedItem("StopNumber").Value);
                }
                else if (subnode.NodeType != XmlNodeType.Comment)
                {
                    throw new GaiaException("Xml異常", GaiaError.Parameter, GaiaLevel.High);
                }
            }
            return bcInfo;
        }

        /// <summary>
        /// Xmlファイルがチェックする
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsMetadataValidated(string path)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // ValidationType.DTD needs DTD processing set to Parse. With no ValidationEventHandler
            // attached, validation errors are thrown from Read and land in the catch below.
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.ValidationType = ValidationType.DTD;
            XmlReader reader = null;

            if (!File.Exists(path))
            {
                log.Write("メタデータファイルを見つけない");
                return false;
            }
            try
            {
                // Reading every node is what drives the validation; the content itself is
                // discarded here.
                reader = XmlReader.Create(path, settings);
                while (reader.Read()) ;
            }
            catch (Exception)
            {
                // Well-formedness and validation errors alike become false, and the cause is not
                // logged here.
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return true;
        }
    }
}
