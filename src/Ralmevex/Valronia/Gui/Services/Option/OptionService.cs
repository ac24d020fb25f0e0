using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Language;
using System.ComponentModel.Composition;
using System.Data;

namespace Ralmevex.Valronia.Gui.Services.Option
{
    /// <summary>
    /// 配置服务
    /// </summary>
    public class OptionService : CommonService, IOptionService, IDisposable
    {
        /// <summary>
        /// The option server.
        /// </summary>
        [Import]
        public IOptionServer OptionServer { get; set; }

        //DI SystemSetting
        [Import]
        public IGetSystemSetting SystemSetting { get; set; }

        //DI AggregateExecuter
        [Import]
        public IExecuteAggregate Aggregateer { get; set; }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public new void Dispose()
        {
            // The base resources are released first. OptionServer is disposed only when it was
            // imported, and AggregateExecuter is never disposed here.
            base.Dispose();
            if (OptionServer != null)
            {
                OptionServer.Dispose();
            }
        }
        /// <summary>
        /// 删除日志
        /// </summary>
        /// <param name="model">The model.</param>
        public void DeleteLog(DeleteLogModel model)
        {
            OptionServer.DeleteLog(model);
        }

        /// <summary>
        /// 异步删除日志
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Return guid(service message).</returns>		
        public string  DeleteLogAsync(DeleteLogModel model)
        {
            return OptionServer.DeleteLogAsync(model);
		}

        /// <summary>
        /// 设定数据库连接
        /// </summary>
        /// <param name="databaseType">数据库类型</param>
        /// <param name="configInfo">数据库信息</param>
        /// <returns>Flag=True 生成成功 Flag=false生成失败</returns>
        public bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo)
        {
            return OptionServer.ConfigDatabase(databaseType, configInfo);
        }

        /// <summary>
        /// 检查数据库是否可以连接
        /// </summary>
        /// <param name="databaseType">数据库类型</param>
        /// <param name="configInfo">数据库连接信息</param>
        /// <returns>Returns (success = “0”, message =”guid“) error="xxx" </returns>
        public string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo)
        {
            return OptionServer.TestDatabaseConnection(databaseType, configInfo);
        }

        /// <summary>
        /// 保存通信设定。
        /// </summary>
        /// <param name="model">The model.</param>
        public void SaveCommunicationSetting(CommunicateSettingModel model)
        {
            OptionServer.SaveCommunicationSetting(model);
        }

        /// <summary>
        /// Savas the mail server config.
        /// </summary>
        /// <param name="model">The model.</param>
        public void SavaMailServerConfig(MailServerModel model)
        {
            OptionServer.SavaMailServerConfig(model);
        }

        /// <summary>
        /// 获取发送服务器设定
        /// </summary>
        /// <returns>MailServer Object</returns>
        public MailServer GetMailServer()
        {
            return OptionServer.GetMailServer();
        }

        /// <summary>
        /// Tests the SMTP send mail.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>int.</returns>
        public int TestSmtpSendMail(MailServerModel model)
        {
            return OptionServer.TestSmtpSendMail(model);
        }

        /// <summary>
        /// Tests the pop receive mail.
        /// </summary>
        /// <param name="model">The model.</param>
        public void TestPopReceiveMail(MailServerModel model)
        {
            OptionServer.TestPopReceiveMail(model);
        }

        /// <summary>
        /// Exports the config settings.同步导出
        /// </summary>
        /// <returns>System.String.</returns>
        public string ExportConfigSettings()
        {
            try
            {
                var bytes = OptionServer.ExportConfigSettings();

                var absPath = SystemSetting.GetSystemSetting("Gaia.AbsPath").ToString();
                var tempPath = SystemSetting.GetSystemSetting("Pre.TempFiles.Path").ToString();
                if (!Directory.Exists(Path.Combine(absPath, tempPath)))
                {
                    Directory.CreateDirectory(Path.Combine(absPath, tempPath));
                }
                // Every export writes to the same result.dat in the shared temp folder, so
                // concurrent exports overwrite each other. Callers get back the path, not the
                // bytes.
                var result = Path.Combine(absPath, tempPath, "result.dat");
                using (Stream file = new FileStream(result, FileMode.Create, FileAccess.Write))
                {
                    file.Write(bytes, 0, bytes.Length);
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Exports the config settings async s.开启服务器进行导出
        /// </summary>
        /// <returns>System.String.</returns>
        public string ExportConfigSettingsAsyncS(string connetFlag)
        {
            return OptionServer.ExportConfigSettingsAsyncS(connetFlag);
        }

        /// <summary>
        /// Exports the config settings.异步导出
        /// </summary>
        /// <returns>System.String.</returns>
        public string ExportConfigSettingsAsync(string connetFlag)
        {
            try
            {
                var bytes = OptionServer.ExportConfigSettingsAsync(connetFlag);   //export the data
                // A null result from the server means no export data is ready yet. It returns null
                // without touching the file.
                if (bytes == null)
                {
                    return null;
                }
                //get the url
                var absPath = SystemSetting.GetSystemSetting("Gaia.AbsPath").ToString();
                var tempPath = SystemSetting.GetSystemSetting("Pre.TempFiles.Path").ToString();

                //make sure dir exist,if is not exist ,create it
                if (!Directory.Exists(Path.Combine(absPath, tempPath)))
                {
                    Directory.CreateDirectory(Path.Combine(absPath, tempPath));
                }

                string result = Path.Combine(absPath, tempPath, "result.dat");

                using (Stream file = new FileStream(result, FileMode.Create, FileAccess.Write))
                {
                    file.Write(bytes, 0, bytes.Length);
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Exports the component settings.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="components">The components.</param>
        public void ExportComponentSettings(string target, List<string> components)
        {
            var bytes = OptionServer.ExportComponentSettings(components);
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }
            // The target folder is created if needed, and an existing opjobac4.dat there is
            // overwritten. Unlike the other exports, exceptions are not caught here.
            var result = Path.Combine(target, "opjobac4.dat");
            using (Stream file = new FileStream(result, FileMode.Create, FileAccess.Write))
            {
                file.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// 获取装置管理-查看——文件路径。
        /// </summary>
        /// <param name="configFile">The config file.</param>
        /// <returns>Dictionary&lt;System.String, System.String&gt;.</returns>
        public Dictionary<string, string> GetConfigSettings(HttpPostedFileBase configFile)
        {
            var dic = new Dictionary<string, string>();
            var xdoc = new XmlDocument();
            // Setting XmlResolver to null stops the uploaded file from pulling in external
            // entities or DTDs during Load.
            xdoc.XmlResolver = null;
            xdoc.Load(configFile.InputStream);
            var xmlElement = xdoc.DocumentElement;
            if (xmlElement == null) return dic;
            var nodes = xmlElement.ChildNodes;
            // Every child node is cast to XmlElement, so a comment or text node directly under the
            // root throws InvalidCastException.
            foreach (XmlElement node in nodes)
            {
                var name = node.GetAttribute("name");
                var value = node.GetAttribute("value");
                // Entries without a name are skipped, and for duplicate names the first value is
                // kept. A missing value attribute gives an empty string.
                if (!string.IsNullOrEmpty(name) && !dic.ContainsKey(name))
                {
                    dic.Add(name, value);
                }
            }
            return dic;
        }

        /// <summary>
        /// 导入配置信息。
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        public bool ImportConfigSettings(byte[] bytes)
        {
            return OptionServer.ImportConfigSettings(bytes);
        }

        /// <summary>
        /// Imports the config settings async.异步导入
        /// </summary>
        /// <param name="bytes">The bytes(stream).</param>
        /// <param name="actionType">Type of the action.(overwrite,protect)</param>
        public Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType)
        {
            return OptionServer.ImportConfigSettingsAsync(bytes, actionType);
        }

        /// <summary>
        /// Imports the config settings.
        /// </summary>
        /// <param name="path">The path(bin's dir).</param>
        /// <param name="actionType">Type of the action(overwrite,protect).</param>
        /// <returns>flag.</returns>
        public Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType)
        {
            return OptionServer.ImportConfigSettingsPathAsync(path, actionType);
        }

        /// <summary>
        /// 重启服务器。
        /// </summary>
        public void RestarGaiaService(string type)
        {
            OptionServer.RestarGaiaService(type);
        }

        /// <summary>
        /// Saves the send mail config.发送邮件设定
        /// </summary>
        /// <param name="model">The model.</param>
        public void SaveSendMailConfig(SendMailModel model)
        {
            OptionServer.SaveSendMailConfig(model);
        }

        /// <summary>
        /// Saves the mail template config.保存邮件模版
        /// </summary>
        /// <param name="model">The model.</param>
        public void SaveMailTemplateConfig(SendMailModel model)
        {
            OptionServer.SaveMailTemplateConfig(model);
        }

        /// <summary>
        /// Gets the mail template.获得邮件模版
        /// </summary>
        /// <returns>SendMailModel.</returns>
        public SendMailModel GetMailTemplate(SendMailModel model)
        {

            return OptionServer.GetMailTemplate(model);
        }

        /// <summary>
        /// Adds the amount config.计费配置
        /// </summary>
        /// <param name="model">The model.</param>
        public void AddAmountConfig(BillingAmountModel model)
        {
            OptionServer.AddAmountConfig(model);
        }

        public void UpdateAmountConfig(BillingAmountModel model)
        {
            OptionServer.UpdateAmountConfig(model);
        }




        public void DeleteAmountConfig(BillingAmountModel model)
        {
            OptionServer.DeleteAmountConfig(model);
        }


        /// <summary>
        /// Automatics the calculate.计算计费公式
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>FormulaModel.</returns>
        public FormulaModel AutoCalculate(FormulaModel model, string item)
        {
            return OptionServer.AutoCalculate(model, item);
        }

        /// <summary>
        /// 保存http报表协议设定
        /// </summary>
        /// <param name="model">The model.</param>
        public void SaveHttpConfig(HttpSettingModel model)
        {
            OptionServer.SaveHttpConfig(model);
        }

        /// <summary>
        /// 获取http报表协议设定。
        /// </summary>
        /// <returns></returns>
        public HttpSettingModel GetHttpConfig()
        {
            return OptionServer.GetHttpConfig();
        }

        /// <summary>
        /// 测试Http联接
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Dictionary string, string.</returns>
        public Dictionary<string, string> TestHttpConnection(HttpSettingModel model)
        {
            return OptionServer.TestHttpConnection(model);
        }

        /// <summary>
        /// Gets the communication setting.
        /// </summary>
        /// <returns>CommunicateSettingModel.</returns>
        public CommunicateSettingModel GetCommunicationSetting()
        {
            return OptionServer.GetCommunicationSetting();
        }

        /// <summary>
        /// 设定预约打印信息。
        /// </summary>
        /// <param name="idleTime">闲置时间.</param>
        /// <returns>Return bool true/false.</returns>
        public bool SetISSSetting(int idleTime)
        {
            return OptionServer.SetISSSetting(idleTime);
        }


        /// <summary>
        /// Gets the ad user info.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="type">The type.</param>
        /// <returns>System.String.</returns>
        public string GetAdUserInfo(string name, string comment, string type)
        {
            return OptionServer.GetAdUserInfo(name, comment, type);
        }

        /// <summary>
        /// 登录AD
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>System.Boolean.</returns>
        public bool RegisterAdUser(List<string> list)
        {
            return OptionServer.RegisterAdUser(list);
        }

        /// <summary>
        /// Executes the DB aggregate.
        /// </summary>
        /// <param name="reportID">The report ID.</param>
        /// <param name="table">The table.</param>
        /// <param name="formatClass">The format class.</param>
        /// <returns>System.String.</returns>
        public string ExecuteDBAggregate(string reportID, DataTable table, string formatClass)
        {
            return Aggregateer.ExecuteDBAggregate(reportID, table, formatClass);
        }

        /// <summary>
        /// 登录AD
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>System.Boolean.</returns>
        public bool RegisterAdUserGroup(List<string> list)
        {
            return OptionServer.RegisterAdUserGroup(list);
        }

        /// <summary>
        /// 取得服务器设定的用户展示项目。
        /// </summary>
        /// <param name="lang">The lang.</param>
        /// <param name="customizeType">Type of the customize.</param>
        /// <returns></returns>
        public Dictionary<string, List<KeyValuePair<string, string>>> GetServiceConfigUserColums(string lang, string customizeType)
        {
            var languagePackage = InitLanguage(lang);
            var showItems = new List<KeyValuePair<string, string>>(); //显示项目
            var unshowItems = new List<KeyValuePair<string, string>>();//不显示的项目

            //导入数据（切换不同的文件）
            var doc = GetDoc(customizeType);
            var views = GetViewColumns(doc);
            // The shared columnList field is replaced on every call, so concurrent calls on the
            // same instance overwrite each other's list.
            columnList = views;
            //显示的项目
            var disList = views.Where(column => column.GetType() != typeof(IconColumnView) && column.Display != true);
            foreach (var r in disList)
            {
                if (r.Visible == true)
                {
                    var kvr = new KeyValuePair<string, string>(r.Name, languagePackage.GetValue(r.Name)); //显示key和name
                    showItems.Add(kvr);

                }
                else
                {
                    var kvr = new KeyValuePair<string, string>(r.Name, languagePackage.GetValue(r.Name));//不显示的key和name
                    unshowItems.Add(kvr);
                }
            }

            var dicResult = new Dictionary<string, List<KeyValuePair<string, string>>>()
                                {
                                    {"ShowItems",showItems},
                                    {"UnShowItems",unshowItems}
                                };
            return dicResult;

        }

        /// <summary>
        /// 保存用户设定显示项目。
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="model">The model.</param>
        /// <param name="typeCode">The type code.</param>
        public void SaveServiceConfigUserColums(int userId, ServerModel model, string typeCode)
        {
            var keys = model.SelKeys; //key以逗号隔开
            //导入数据
            var doc = GetDoc(typeCode);
            var views = GetViewColumns(doc);
            columnList = views;
            // A single key with no comma skips this whole block, so the visibility flags stay as
            // loaded and the layout is saved unchanged. Only input that contains a comma, such as
            // "a," for one key, changes visibility.
            if (keys != null && keys.Contains(","))  //存在显示的Key值
            {
                var selectkeys = keys.Split(','); //选择的Key值
                // Empty entries from leading, trailing or doubled commas are dropped, so "a,,b,"
                // gives the list a, b and the orders follow that filtered list.
                var slist = selectkeys.Where(s => !string.IsNullOrEmpty(s)).ToList(); //以逗号分离的选择的key值list

                //修改显示的列
                for (var index = 0; index < columnList.Count; index++)
                {
                    // Icon columns are left untouched, so their visibility and order never change
                    // through this screen.
                    if (columnList[index].GetType() != typeof(IconColumnView))  //不加载第一列（全选框）          
                    {
                        //循环所选择的key值
                        var haveSelectKey = false;
                        for (var i = 0; i < slist.Count; i++)
                        {
                            var s = slist[i];
                            // Names are compared with an ordinal, case-sensitive Equals. A key
                            // listed twice overwrites the order with the later index.
                            if (s.Equals(columnList[index].Name))
                            {
                                // Each selected key's position in the comma list sets its order:
                                // index 0 gets order 4, index 1 gets order 5, and so on, so
                                // "a,b,c" yields orders 4, 5 and 6. Orders 0 to 4 are taken by the
                                // fixed leading columns written in SaveViewColumns, which share
                                // order 4 with the first selected key.
                                columnList[index].Order = i + 4; ////排序从第5个（序号）开始
                                columnList[index].Visible = true; //可见
                                columnList[index].Default = string.Empty; //取消为默认值
                                haveSelectKey = true;
                            }
                        }
                        // Any column not named in the selection is hidden, so the saved layout
                        // always reflects exactly the submitted keys.
                        if (!haveSelectKey)  //该Key值没有选中
                        {
                            columnList[index].Visible = false;  //不能见
                        }
                    }
                }

            }

            SaveViewColumns(typeCode, columnList);

        }
        /// <summary>
        /// 取得该类型下xml
        /// </summary>
        /// <param name="type">类型</param>
        /// <returns>该类型下xml</returns>
        private XmlDocument GetDoc(string type)
        {
            var doc = new XmlDocument();
            var configString = SystemSetting.GetSystemSetting(type) as string;
            // An empty or missing setting falls back to the default file mapped for this type. If
            // the Gaia.AbsPath setting is missing, the method returns an empty document, and
            // GetViewColumns then yields no columns.
            if (string.IsNullOrEmpty(configString))  //没有取到值时（使用默认值），读取XML文件内容
            {
                var absPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
                if (absPath != null)
                {
                    //组合路径
                    string path = Path.Combine(absPath, GetFilePath(type));

                    //如果文件为空,抛出异常
                    if (string.IsNullOrEmpty(path))
                    {
                        throw new GaiaException("The file is null", GaiaError.GetFileError, GaiaLevel.High);
                    }
                    //如果文件不存在，抛出异常
                    if (!File.Exists(path))
                    {
                        throw new GaiaException("The file does not exist", GaiaError.GetFileError, GaiaLevel.High);
                    }
                    doc.Load(path); //load file
                }

            }
            else
            {
               
                doc.LoadXml(configString); //load string
            }
            return doc;
        }
        /// <summary>
        /// 获得文件地址
        /// </summary>
        /// <param name="reportid">The report id.</param>
        /// <returns>The mapped file path.</returns>
        private string GetFilePath(string reportid)
        {

            //判断状态，状态为空时抛出异常
            if (string.IsNullOrEmpty(reportid))
            {
                throw new GaiaException("The ID of report is null", GaiaError.GetFileError,
                                    GaiaLevel.High);
            }


            //取得根目录
            var absPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;

            if (absPath != null)
            {
                var filepath = Path.Combine(absPath, "xml\\Aggregate\\FileMapping.xml");

                //判断状态，状态为空时抛出异常
                if (string.IsNullOrEmpty(filepath))
                {
                    throw new GaiaException("The path of file is null", GaiaError.FileFoldNotFound,
                                        GaiaLevel.High);

                }

                //判断映射文件是否存在，如果不存在，抛出异常
                if (!File.Exists(filepath))
                {
                    throw new GaiaException("The path of file is not exist", GaiaError.FileFoldNotFound,
                                        GaiaLevel.High);
                }
                //加载数据
                var doc = new XmlDocument();
                doc.Load(filepath);

                var seleNodes = doc.SelectNodes("//file");



                if (seleNodes == null)
                {
                    return null;
                }

                // The mapping is looked up by a case-insensitive id match, and the first match
                // wins. It returns the formater attribute as the relative file path. When there is
                // no match, the result is null, and the Path.Combine call in GetDoc then throws.
                return seleNodes.Cast<XmlNode>()
                                                .Select(m => new { m, m.Attributes })
                                                .Where(a => a.Attributes != null)
                                                .Where(
                                                a => a.Attributes != null && (a.Attributes["id"] != null && (string.Equals(a.Attributes["id"].Value, reportid, StringComparison.CurrentCultureIgnoreCase))))
                                                .Select(a => a.Attributes["formater"].Value).FirstOrDefault();

            }
            return null;
        }

        /// <summary>
        /// 取得列显示的列表。
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <returns></returns>
        private List<ColumnView> GetViewColumns(XmlNode doc)
        {
            // Only /aggregate/columns/column nodes are read, so the saved XML must keep that root
            // and nesting.
            XmlNodeList nodelist = doc.SelectNodes("/aggregate/columns/column");

            var list = new List<ColumnView>();
            if (nodelist != null)
            {
                foreach (XmlNode node in nodelist)
                {
                    ColumnView coulum;
                    if (node.Attributes == null || node.Attributes.Count == 0)
                    {
                        coulum = new StringColumn(node);
                    }
                    else if (node.Attributes[0].Value == "IconColumn")
                    {
                        coulum = new IconColumnView(node);
                    }
                    else if (node.Attributes[0].Value == "StringColumn")
                    {
                        coulum = new StringColumn(node);
                    }
                    else if (node.Attributes[0].Value == "RegexColumn")
                    {
                        coulum = new RegexColumn(node);
                    }
                    else
                    {
                        coulum = new StringColumn(node);
                    }
                    list.Add(coulum);
                }
            }

            // Columns are sorted by Order, so the loaded list follows the stored order and not the
            // document order.
            return list.OrderBy(p => p.Order).ToList();
        }
        /// <summary>
        /// 保存列显示的设定。
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="list">The list.</param>
        private void SaveViewColumns(string type, List<ColumnView> list)
        {
            //toString
            var xml = list.Where(a => a.Display != true)
                .Aggregate("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?><aggregate><columns><column type=\"NumberColumn\"><name>No</name><data>No</data><ConditionStyle><Property>ordered='asc' ordertype='number'</Property><cssclass>sortable</cssclass></ConditionStyle><order>0</order><localizable>false</localizable><visible>1</visible><display>1</display><width>50</width></column><column><name>&lt;input type=\"checkbox\" onclick=\"selectAllUser(this)\" /&gt;</name><data>&lt;input type=\"checkbox\" name=\"chkSelectItem\" /&gt;</data><order>1</order><visible>1</visible><display>1</display><width>20</width></column><column ><name>000995</name><width>200</width><data>samaccountname</data><ConditionStyle><cssclass>sortable</cssclass></ConditionStyle><order>2</order><localizable>false</localizable><visible>1</visible><display>1</display></column><column ><name>000480</name><width>70</width><data>DiscoveryType</data><encode>DiscoveryType</encode><localizable>true</localizable><ConditionStyle><cssclass>sortable</cssclass></ConditionStyle><order>3</order><visible>1</visible><display>1</display></column><column ><name>0302060129</name><width>90</width><data>#Function:GetUserAD(@samaccountname,@DiscoveryType)</data><encode>SetUser</encode><localizable>true</localizable><order>4</order><ConditionStyle><cssclass>sortable</cssclass></ConditionStyle><visible>1</visible><display>1</display></column>"
                    , (current, a) => current + a.ToXML());
            //取得域信息时,添加分组条件
            if ("ADGroupInfo".Equals(type) && xml.IndexOf("000510",StringComparison.Ordinal)==-1)
            {

                xml += "<column ><name>000510</name><width>240</width><data>description</data><order>1000</order><visible>1</visible><localizable>false</localizable><display>1</display></column>";


            }

            xml += "</columns></aggregate>";


            //添加系统配置使用的类型和xml字符串
            SystemSetting.SetSystemSetting(type, xml);
        }

        /// <summary>
        /// Inits the language.
        /// </summary>
        /// <param name="lang">The lang.</param>
        /// <returns></returns>
        private static GuiLanguagePackage InitLanguage(string lang)
        {
            return new GuiLanguagePackage(lang);
        }
        /// <summary>
        /// The column list.
        /// </summary>
        private List<ColumnView> columnList = new List<ColumnView>();

        /// <summary>
        /// Printers the job account.track the page
        /// </summary>
        /// <param name="path">path</param>
        /// <param name="userTableEnabled">if set to <c>true</c> [user table enabled].</param>
        public void PrinterJobAccount(string path, bool userTableEnabled)
        {
            OptionServer.PrinterJobAccount(path, userTableEnabled);
        }

        /// <summary>
        /// Determines whether [is exist IIS webserver port] [the specified port].
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="website">输入的名</param>
        /// <returns>The check result.</returns>
        public Dictionary<string, int> IsExistIISWebserverPort(string port, string website)
        {
            return OptionServer.IsExistIISWebserverPort(port, website);
        }

        /// <summary>
        /// Saves the web server config.
        /// </summary>
        /// <param name="config">The config.</param>
        public bool SaveWebServerConfig(Dictionary<string, string> config)
        {
            return OptionServer.SaveWebServerConfig(config);
        }

        /// <summary>
        /// Gets the service file location.获得菜单所在文件的路径
        /// </summary>
        /// <returns>Service File Location.</returns>
        public string GetServiceFileLocation()
        {
            return OptionServer.GetServiceFileLocation();
        }

        /// <summary>
        /// Gets the system configuration.
        /// </summary>
        /// <param name="configName">Name of the config.</param>
        /// <returns>The configuration.</returns>
        public Dictionary<string, string> GetSystemConfig(string configName)
        {
            return OptionServer.GetSystemConfig(configName);
        }
        /// <summary>
        /// Nets the share list.
        /// </summary>
        /// <param name="selectPath">The select path.</param>
        /// <returns>The Path.</returns>
        public string[] NetShareList(string selectPath)
        {
            return OptionServer.NetShareList(selectPath);
        }

        /// <summary>
        /// Creates the card table.
        /// </summary>
        /// <param name="attributeid">The attributeid.</param>
        /// <param name="userTableEnable">if set to <c>true</c> [user table enable].</param>
        /// <returns>like flag and message.</returns>
        public Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable)
        {
            return OptionServer.CreateCardTable(attributeid,userTableEnable);
        }

        /// <summary>
        /// Restarts the scheduler.
        /// </summary>
        public void RestartScheduler()
        {
            OptionServer.RestartScheduler();
        }

        /// <summary>
        /// Checks the service status.
        /// </summary>
        /// <returns>Service Status.</returns>
        public string CheckServiceStatus()
        {
            return OptionServer.CheckServiceStatus();
        }

        /// <summary>
        /// Checks the file exist.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>existing or not.</returns>
        public bool CheckFileExist(string path)
        {
            return OptionServer.CheckFileExist(path);
        }

        /// <summary>
        /// Saves the mail config.
        /// </summary>
        /// <param name="dic">The dictionary.</param>
        public void SaveMailConfig(Dictionary<string, string> dic)
        {
            OptionServer.SaveMailConfig(dic);
        }

        /// <summary>
        /// GetHiddenSettingFlag.
        /// </summary>
        /// <returns>bool</returns>
        public bool GetHiddenSettingFlag()
        {
            return OptionServer.GetHiddenSettingFlag();
        }

        /// <summary>
        /// SetHiddenSettingFlag.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Return bool true/false.</returns>
        public bool SetHiddenSettingFlag(HiddenSettingModel model)
        {
            return OptionServer.SetHiddenSettingFlag(model);
        }
    }
}
