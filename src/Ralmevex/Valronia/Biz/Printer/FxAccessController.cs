/*
 * Translates between the per-PIN permission bit masks stored on the device and the lists of named
 * ON/OFF attributes used by the rest of the program. PIN operations go through an FxManager
 * obtained from ComApiFactory. Each one sends the printer's IP plus either its WebPassword or a
 * password decrypted from stored settings. PJL queries go through PJLInfoGetter, using command
 * templates that InitAccessCommandString copies from an XML file into the static fields, so that
 * method has to run before those fields hold anything loaded. Slow-changing device answers (the
 * PIN capability masks, the access-control support flag, the vendor ID) are cached in the
 * PrinterSetting store under the printer ID and read back on later calls. Many members outside the
 * PIN and PJL paths return fixed values without contacting the device, and most public operations
 * come in pairs, one of which also takes an IComPjlSender.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using SxpSoap;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;


namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// Holds no instance fields, so every member works only from its arguments, the static command
    /// fields and the shared settings store. Any instance behaves the same as any other.
    /// </summary>
    public class FxAccessController : IAccessController
    {

        #region 指令

        /// <summary>
        /// 开始时间 2000-1-1
        /// </summary>
        private static readonly TimeSpan startTs = new TimeSpan(Convert.ToDateTime("2000-1-1").Ticks);
        /// <summary>
        /// 指纹可用属性查询
        /// </summary>
        private static readonly String getAllPinPossibleAttributeCommand = string.Empty;
        /// <summary>
        /// 登录名可用属性查询
        /// </summary>
        private static readonly String getAllCapmLoginNamePossibleAttributeCommand = string.Empty;
        /// <summary>
        /// 应用名可用属性查询
        /// </summary>
        private static readonly String getAllCapmApplicationPossibleAttributeCommand = string.Empty;
        /// <summary>
        /// 文档名可用属性查询
        /// </summary>
        private static readonly String getAllCapmDocumentPossibleAttributeCommand = string.Empty;
        /// <summary>
        /// 用户名可用属性查询
        /// </summary>
        private static readonly String getAllCapmHostNamePossibleAttributeCommand = string.Empty;
        /// <summary>
        /// 增加指纹
        /// </summary>
        private static readonly String addPinCommand = string.Empty;
        /// <summary>
        /// 增加登录名
        /// </summary>
        private static readonly String addCapmLoginameCommand = string.Empty;
        /// <summary>
        /// 增加应用名
        /// </summary>
        private static readonly String addCapmApplicationCommand = string.Empty;
        /// <summary>
        /// 增加文档名
        /// </summary>
        private static readonly String addCapmDocumentCommand = string.Empty;
        /// <summary>
        /// 增加用户名
        /// </summary>
        private static readonly String addCapmHostNameCommand = string.Empty;
        /// <summary>
        /// 获取指纹
        /// </summary>
        private static readonly String getPinAttributeCommand = string.Empty;
        /// <summary>
        /// 获取登录名
        /// </summary>
        private static readonly String getCapmLoginNameAttributeCommand = string.Empty;
        /// <summary>
        /// 获取应用名
        /// </summary>
        private static readonly String getCapmApplicationAttributeCommand = string.Empty;
        /// <summary>
        /// 获取文档名
        /// </summary>
        private static readonly String getCapmDocumentAttributeCommand = string.Empty;
        /// <summary>
        /// 获取用户名
        /// </summary>
        private static readonly String getCapmHostNameAttributeCommand = string.Empty;
        /// <summary>
        /// 获取指纹列表
        /// </summary>
        private static readonly String getAllPinCommand = string.Empty;
        /// <summary>
        /// 获取登录名列表
        /// </summary>
        private static readonly String getAllCapmLoginNameCommand = string.Empty;
        /// <summary>
        /// 获取应用名列表
        /// </summary>
        private static readonly String getAllCapmApplicationCommand = string.Empty;
        /// <summary>
        /// 获取文档名列表
        /// </summary>
        private static readonly String getAllCapmDocumentCommand = string.Empty;
        /// <summary>
        /// 获取用户名列表
        /// </summary>
        private static readonly String getAllCapmHostNameCommand = string.Empty;
        /// <summary>
        /// 配置指纹属性
        /// </summary>
        private static readonly String setAllPinAttributeCommand = string.Empty;
        /// <summary>
        /// 配置登录名属性
        /// </summary>
        private static readonly String setAllCapmLoginNameAttributeCommand = string.Empty;
        /// <summary>
        /// 配置应用名属性
        /// </summary>
        private static readonly String setAllCapmApplicationAttributeCommand = string.Empty;
        /// <summary>
        /// 配置文档名属性
        /// </summary>
        private static readonly String setAllCapmDocumentAttributeCommand = string.Empty;
        /// <summary>
        /// 配置用户名属性
        /// </summary>
        private static readonly String setAllCapmHostNameAttributeCommand = string.Empty;
        /// <summary>
        /// 删除指纹
        /// </summary>
        private static readonly String deletePinCommand = string.Empty;
        /// <summary>
        /// 删除登录名
        /// </summary>
        private static readonly String deleteCapmLoginNameCommand = string.Empty;
        /// <summary>
        /// 删除应用名
        /// </summary>
        private static readonly String deleteCapmApplicationCommand = string.Empty;
        /// <summary>
        /// 删除文档名
        /// </summary>
        private static readonly String deleteCapmDocumentCommand = string.Empty;
        /// <summary>
        /// 删除用户名
        /// </summary>
        private static readonly String deleteCapmHostNameCommand = string.Empty;
        /// <summary>
        /// 获取认证卡列表
        /// </summary>
        private static readonly String getNamPinListCommand = string.Empty;
        /// <summary>
        /// 保存认证卡列表
        /// </summary>
        private static readonly String setNamPinListCommand = string.Empty;
        /// <summary>
        /// 重置认证卡列表
        /// </summary>
        private static readonly String resetNamPinListCommand = string.Empty;
        /// <summary>
        /// 删除认证卡列表
        /// </summary>
        private static readonly String deleteNamPinListCommand = string.Empty;
        /// <summary>
        /// 获取指纹最大数量
        /// </summary>
        private static readonly String getPinMaxCountCommand = string.Empty;
        /// <summary>
        /// 获取登录名最大数量
        /// </summary>
        private static readonly String getCapmLoginNameMaxCountCommand = string.Empty;
        /// <summary>
        /// 获取应用名最大数量
        /// </summary>
        private static readonly String getCapmApplicationMaxCountCommand = string.Empty;
        /// <summary>
        /// 获取文档名最大数量
        /// </summary>
        private static readonly String getCapmDocumentMaxCountCommand = string.Empty;
        /// <summary>
        /// 获取用户名最大数量
        /// </summary>
        private static readonly String getCapmHostNameMaxCountCommand = string.Empty;
        /// <summary>
        /// 获取限界线版本
        /// </summary>
        private static readonly String getKakinVersionCommand = string.Empty;
        /// <summary>
        /// 获取RapidFlow服务器ID
        /// </summary>
        private static readonly String getKakinServerIdCommand = string.Empty;
        /// <summary>
        /// 设置RapidFlow服务器ID
        /// </summary>
        private static readonly String setKakinServerIdCommand = string.Empty;
        /// <summary>
        /// 限界线日志获取模式
        /// </summary>
        private static readonly String getAcquireLogsOnlyModeCommand = string.Empty;
        /// <summary>
        /// 获取限界线接口日志
        /// </summary>
        private static readonly String getAcquireLogsModeCommand = string.Empty;
        /// <summary>
        /// 打开限界线日志
        /// </summary>
        private static readonly String setAcquireLogsOnlyModeCommand = string.Empty;
        /// <summary>
        /// 打开限界线设备接口日志
        /// </summary>
        private static readonly String setAcquireLogsModeCommand = string.Empty;
        /// <summary>
        /// 设置系统全局日志
        /// </summary>
        private static readonly String getKakinLogAllCommand = string.Empty;
        /// <summary>
        /// 设置实体日志开关
        /// </summary>
        private static readonly String setKakinEntityLogCommand = string.Empty;
        /// <summary>
        /// 设置实体全局日志
        /// </summary>
        private static readonly String getKakinEntityLogAllCommand = string.Empty;
        /// <summary>
        /// 打印数据暂存
        /// </summary>
        private static readonly String getPrintPolicyCommand = string.Empty;
        /// <summary>
        /// 打开打印数据暂存
        /// </summary>
        private static readonly String setPrintPolicyOnCommand = string.Empty;
        /// <summary>
        /// 关闭打印数据暂存
        /// </summary>
        private static readonly String setPrintPolicyOffCommand = string.Empty;
        /// <summary>
        /// 查询限界线默认配额
        /// </summary>
        private static readonly String getDefaultAuthModeCommand = string.Empty;
        /// <summary>
        /// 设置默认配额限界线配额指令
        /// </summary>
        private static readonly String setDefaultAccessControlCommand = string.Empty;
        /// <summary>
        /// 设置默认配额限界线配额指令
        /// </summary>
        private static readonly String deleteDefaultAccessControlCommand = string.Empty;
        /// <summary>
        /// 设置默认配额-后台验证
        /// </summary>
        private static readonly String setDefaultAuthModePinIdCommand = string.Empty;
        /// <summary>
        /// 设置默认配额-用户验证
        /// </summary>
        private static readonly String setDefaultAuthModeUserAuthCommand = string.Empty;
        /// <summary>
        /// 查询用户配额
        /// </summary>
        private static readonly String getUserAuthModeCommand = string.Empty;
        /// <summary>
        /// 设置用户配额-本地
        /// </summary>
        private static readonly String setUserAuthModeLocalCommand = string.Empty;
        /// <summary>
        /// 设置用户配额-Windows活动目录
        /// </summary>
        private static readonly String setUserAuthModeLdapCommand = string.Empty;
        /// <summary>
        /// 设置用户配额-强制安全印刷
        /// </summary>
        private static readonly String setUserAuthModeSecureProtocolCommand = string.Empty;
        /// <summary>
        /// 设置日志满时模式
        /// </summary>
        private static readonly String getKakinLogFullModeCommand = string.Empty;
        /// <summary>
        /// 设置日志满时模式-取消JOB
        /// </summary>
        private static readonly String setKakinLogFullModeJobCancelCommand = string.Empty;
        /// <summary>
        /// 设置日志满时模式-不获取日志
        /// </summary>
        private static readonly String setKakinLogFullModeNoLogCommand = string.Empty;
        /// <summary>
        /// 设置日志满时模式-覆盖最新记录
        /// </summary>
        private static readonly String setKakinLogFullModeLogOverwriteCommand = string.Empty;
        /// <summary>
        /// 设置连续登录失败时锁定帐号-限制次数
        /// </summary>
        private static readonly String getKakinNumMaxNameCommand = string.Empty;
        /// <summary>
        /// 取得解除锁定时间
        /// </summary>
        private static readonly String getEditLockCounterCommand = string.Empty;
        /// <summary>
        /// 设置解除锁定时间
        /// </summary>
        private static readonly String setEditLockCounterCommand = string.Empty;
        /// <summary>
        /// 系统信息取得
        /// </summary>
        private static readonly String getVelrotroSystemCommand = string.Empty;
        /// <summary>
        /// 取得指定文件的情报(验证)
        /// </summary>
        private static readonly String getFsdirlist = string.Empty;
        /// <summary>
        /// 双重验证的可否设定取得
        /// </summary>
        private static readonly String getICCardMode = string.Empty;
        /// <summary>
        /// JavaVM对应功能取得
        /// </summary>
        private static readonly String getJavaVMVersion = string.Empty;
        /// <summary>
        /// 文件向服务器上传
        /// </summary>
        private static readonly String getFsUpload = string.Empty;
        /// <summary>
        /// 文件向设备下载
        /// </summary>
        private static readonly String getFsDownload = string.Empty;
        /// <summary>
        /// 双重验证的可否设定变更
        /// </summary>
        private static readonly String setICCardMode = string.Empty;
        /// <summary>
        /// 设备重起动的指示
        /// </summary>
        private static readonly String restart = string.Empty;
        /// <summary>
        /// 删除文件
        /// </summary>
        private static readonly String deleteFile = string.Empty;


        /// <summary>
        /// 用户剩余黑色鼓寿命
        /// </summary>
        private static readonly String getEngineBlackDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余黄色鼓寿命
        /// </summary>
        private static readonly String getEngineYellowDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余红色鼓寿命
        /// </summary>
        private static readonly String getEngineMagentaDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余蓝色鼓寿命
        /// </summary>
        private static readonly String getEngineCyanDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余透明墨色鼓寿命
        /// </summary>
        private static readonly String getClearDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余白色鼓寿命
        /// </summary>
        private static readonly String getWhiteDrumLimit = string.Empty;
        /// <summary>
        /// 用户剩余透明墨色墨杯寿命
        /// </summary>
        private static readonly String getClearTonerDotCountLimit = string.Empty;
        /// <summary>
        /// 用户剩余白色墨杯寿命
        /// </summary>
        private static readonly String getWhiteTonerDotCountLimit = string.Empty;
        /// <summary>
        /// 设定时间不同步延迟
        /// </summary>
        private static readonly String setRelativeTime = string.Empty;
        /// <summary>
        /// 用户一览对象取得
        /// </summary>
        private static readonly String getNamePwList = string.Empty;
        /// <summary>
        /// 用户一览对象保存
        /// </summary>
        private static readonly String setNamePwList = string.Empty;
        /// <summary>
        /// 用户一览对象重置
        /// </summary>
        private static readonly String resetNamePwList = string.Empty;
        /// <summary>
        /// 用户一览对象删除
        /// </summary>
        private static readonly String deleteNamePwList = string.Empty;
        /// <summary>
        /// 用户验证
        /// </summary>
        private static readonly String checkPassWord = string.Empty;
        /// <summary>
        /// 日志获取间隔
        /// </summary>
        private static readonly String getLogInterval = string.Empty;
        /// <summary>
        /// 取用户信息
        /// </summary>
        private static readonly String getVELROTROUserCommand = string.Empty;
        /// <summary>
        /// 设置初始密码
        /// </summary>
        private static readonly String setOpenApiModeCommand = string.Empty;

        /// <summary>
        /// Format template used by PjlDefault, with the setting key as argument 0 and the value as
        /// argument 1. Like every command field, it gets its text from InitAccessCommandString,
        /// which matches the XML Name attribute to the field name without regard to case.
        /// </summary>
        private static readonly String pjlDefaultCommand = string.Empty;
        /// <summary>
        /// Format template used by PjlDinquire, with the queried key as format argument 0.
        /// </summary>
        private static readonly String pjlDinquireCommand = string.Empty;
        /// <summary>
        /// Sent by GetVenderId when no vendor ID is cached for the printer. It is used as is, with
        /// no format arguments.
        /// </summary>
        private static readonly string getVenderIdCommand = string.Empty;

        #endregion 指令

        #region 指纹
        /// <summary>
        /// 获取可用指纹属性
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetPinPossibleAttributes(IPrinter printer)
        {
            // Resolves FxManager through the ComApiFactory singleton on every call. The same
            // three-step lookup opens every method in this class that reaches the device through
            // FxManager.
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            // The two capability masks the device reports are cached as decimal text under
            // fxPinAttributes1 and fxPinAttributes2 in the PrinterSetting entry for this printer.
            var attr = GetPrinterSetting(printer, "fxPinAttributes1");
            var attr2 = GetPrinterSetting(printer, "fxPinAttributes2");
            try
            {
                // Both cached keys must be present. If either is missing, the device is asked
                // again and both keys are rewritten, so a cache with only one key is rebuilt on
                // the next call.
                if (string.IsNullOrEmpty(attr) || string.IsNullOrEmpty(attr2))
                {
                    // attrNum receives the bits for PRINT through SCANTOPRNCOL. attrNum2 receives
                    // those for SCANTOINTERNETFAX and SCANTOFAXSERVER, as
                    // FxPrinterAttributesToCommon reads them.
                    uint attrNum, attrNum2;
                    // ConclusionWebPw picks the credential. A non-empty WebPassword basic property
                    // is sent as is; otherwise the device password stored in settings is decoded
                    // by DecryptedData. Every FxManager PIN call in this class repeats this
                    // choice.
                    if (ConclusionWebPw(printer))
                    {
                        FxManager.InfoFxUserIDAttribute(printer.GetBasicProperty("IP"), out attrNum, out attrNum2, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        FxManager.InfoFxUserIDAttribute(printer.GetBasicProperty("IP"), out attrNum, out attrNum2, DecryptedData(printer));
                    }
                    // Saved before conversion, so later calls skip the device round trip. This
                    // includes the calls GetPin, AddPin and the batch methods make once per PIN.
                    SavePrinterSetting(printer, "fxPinAttributes1", attrNum.ToString());
                    SavePrinterSetting(printer, "fxPinAttributes2", attrNum2.ToString());
                    // Example: if GetKakinByte reports only indexes 0 and 5 of the first mask, the
                    // result is PRINT, PCPRN and FAX, each offering OFF and ON.
                    return FxPrinterAttributesToCommon(attrNum, attrNum2);
                }
                // uint.Parse throws FormatException or OverflowException if the cached text is
                // corrupted. Those are not GaiaException, so they pass straight through the catch
                // below.
                return FxPrinterAttributesToCommon(uint.Parse(attr), uint.Parse(attr2));
            }
            catch (GaiaException ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// 获取可用Pin属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetPinPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            // Same cache-then-device steps as the overload above. The masks are read through
            // FxManager by IP, not through sender.
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            var attr = GetPrinterSetting(printer, "fxPinAttributes1");
            var attr2 = GetPrinterSetting(printer, "fxPinAttributes2");
            try
            {
                if (string.IsNullOrEmpty(attr) || string.IsNullOrEmpty(attr2))
                {
                    uint attrNum, attrNum2;
                    if (ConclusionWebPw(printer))
                    {
                        FxManager.InfoFxUserIDAttribute(printer.GetBasicProperty("IP"), out attrNum, out attrNum2, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        FxManager.InfoFxUserIDAttribute(printer.GetBasicProperty("IP"), out attrNum, out attrNum2, DecryptedData(printer));
                    }
                    SavePrinterSetting(printer, "fxPinAttributes1", attrNum.ToString());
                    SavePrinterSetting(printer, "fxPinAttributes2", attrNum2.ToString());
                    return FxPrinterAttributesToCommon(attrNum, attrNum2);
                }
                return FxPrinterAttributesToCommon(uint.Parse(attr), uint.Parse(attr2));
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 登录名
        /// <summary>
        /// 获取登录名可用属性
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmLoginNamePossibleAttributes(IPrinter printer)
        {
            // Returns a new empty list on every call without contacting the printer. The CAPM
            // possible-attribute getters for applications, host names and documents below do the
            // same.
            return new List<Attribute>();
        }
        /// <summary>
        /// 获取登录名可用属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmLoginNamePossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            return new List<Attribute>();
        }
        #endregion

        #region 应用名
        /// <summary>
        /// 获取应用名可用属性
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmApplicationPossibleAttributes(IPrinter printer)
        {
            return new List<Attribute>();
        }
        /// <summary>
        /// 获取应用名可用属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmApplicationPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            return new List<Attribute>();
        }
        #endregion

        #region 用户名
        /// <summary>
        /// 获取用户名可用属性
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmHostNamePossibleAttributes(IPrinter printer)
        {
            return new List<Attribute>();
        }
        /// <summary>
        /// 获取用户名可用属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmHostNamePossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            return new List<Attribute>();
        }
        #endregion

        #region 文档名
        /// <summary>
        /// 获取文档名可用属性
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmDocumentPossibleAttributes(IPrinter printer)
        {
            return new List<Attribute>();
        }
        /// <summary>
        /// 获取文档名可用属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Attribute> GetCapmDocumentPossibleAttributes(IComPjlSender sender, IPrinter printer)
        {
            return new List<Attribute>();
        }
        #endregion

        #region 应用名
        public CapmApplication AddCapmApplication(IPrinter printer, string capmApplicationName)
        {
            // Returns null instead of an object, and so do the other single-item CAPM Add methods
            // below. Callers must check for null before using the result.
            return null;
        }
        #endregion

        #region 文档名
        public CapmDocument AddCapmDocument(IPrinter printer, string capmDocumentName)
        {
            return null;
        }
        #endregion

        #region 用户名
        public CapmHostName AddCapmHostName(IPrinter printer, string capmHostName)
        {
            return null;
        }
        #endregion

        #region 登录名
        public CapmLoginName AddCapmLoginName(IPrinter printer, string capmLoginName)
        {
            return null;
        }
        #endregion

        #region pin
        /// <summary>
        /// 增加认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="pinId">Pin的Id</param>
        /// <returns>Pin的对象</returns>
        public Pin AddPin(IPrinter printer, String pinId)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // b holds the result code from AddFxPin. Only 1 is taken as success below.
                uint b = 0;
                if (ConclusionWebPw(printer))
                {
                    // The new PIN is created with both masks at 0. In the mapping
                    // CommonAttributesToFx uses, that means no feature is switched OFF.
                    // Convert.ToUInt32 throws FormatException or OverflowException for non-numeric
                    // or negative text before the device is reached.
                    b = FxManager.AddFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), 0, 0, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    b = FxManager.AddFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), 0, 0, DecryptedData(printer));
                }

                if (b == 1)
                {
                    // On success, the PIN carries the printer's possible attributes, taken from
                    // the cache or the device, each with the PossibleValues built by
                    // FxPrinterAttributesToCommon.
                    List<Attribute> attrs = GetPinPossibleAttributes(printer);
                    Pin pin = new Pin(pinId, printer.GetBasicProperty("IP"))
                    {
                        attributes = attrs
                    };
                    return pin;
                }
                else
                {
                    // Any other result code still yields a Pin for that ID, but its attributes
                    // list is never assigned. Callers tell the two outcomes apart by that list.
                    return new Pin(pinId, printer.GetBasicProperty("IP"));
                }

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 登录名相关
        /// <summary>
        /// The single-item CAPM getters in the following regions all return null without contacting
        /// the printer.
        /// </summary>
        public CapmLoginName GetCapmLoginName(IPrinter printer, string capmLoginName)
        {
            return null;
        }
        #endregion

        #region 应用名相关
        public CapmApplication GetCapmApplication(IPrinter printer, string capmApplicationName)
        {
            return null;
        }
        #endregion

        #region 文档名相关
        public CapmDocument GetCapmDocument(IPrinter printer, string capmDocumentName)
        {
            return null;
        }
        #endregion

        #region 用户名相关
        public CapmHostName GetCapmHostName(IPrinter printer, string capmHostName)
        {
            return null;
        }
        #endregion

        #region pin相关
        /// <summary>
        /// 获取Pin对象
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="pinId">Pin的Id</param>
        /// <returns>Pin的对象</returns>
        public Pin GetPin(IPrinter printer, String pinId)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // Possible attributes are fetched first so they can be merged with this PIN's own
                // settings. The list is newly built by FxPrinterAttributesToCommon on each call,
                // so changing its items below does not touch the cached masks.
                List<Attribute> snmpFxAttrs = GetPinPossibleAttributes(printer);
                uint attrNum;
                uint attrNum2;
                if (ConclusionWebPw(printer))
                {
                    // Reads this PIN's two masks from the device. FxPinAttributesToCommon turns
                    // each set bit into an attribute holding OFF, so allowed features produce no
                    // entry at this point.
                    FxManager.GetFxPinAttribute(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), out attrNum, out attrNum2, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.GetFxPinAttribute(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), out attrNum, out attrNum2, DecryptedData(printer));
                }
                // attrs starts as only the restrictions. The loop below fills in everything else
                // the printer supports.
                List<Attribute> attrs = FxPinAttributesToCommon(attrNum, attrNum2);
                // Merge step. An attribute already reported OFF keeps its value and receives the
                // possible values. A possible attribute missing from the PIN's list is appended
                // with Value ON. Example: possible PRINT, PCPRN and FAX with only FAX reported OFF
                // gives FAX=OFF, PRINT=ON, PCPRN=ON, in that order.
                foreach (Attribute item in snmpFxAttrs)
                {
                    bool found = false;
                    foreach (Attribute item1 in attrs)
                    {
                        if (item1.Name == item.Name)
                        {
                            // Assigns the list reference, so the PIN entry and the possible
                            // attribute share one PossibleValues list. COLOR and PCPRNCOL already
                            // share theirs.
                            item1.PossibleValues = item.PossibleValues;
                            found = true;
                            // Stops at the first name match. When both bit 1 and bit 4 are
                            // reported, the list holds COLOR=OFF followed by COLOR=MONO (and the
                            // same for PCPRNCOL), and only the first of each receives
                            // PossibleValues.
                            break;
                        }
                    }
                    if (!found)
                    {
                        // The possible attribute object itself becomes the PIN's entry, with its
                        // value forced to ON.
                        item.Value = "ON";
                        attrs.Add(item);
                    }
                }
                Pin pin = new Pin(pinId, printer.GetBasicProperty("IP"))
                {
                    attributes = attrs
                };
                return pin;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 应用名相关
        /// <summary>
        /// 根据应用名获取具体信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer)
        {
            // Returns an empty list without querying the device. The application, document,
            // host-name and login-name list getters below behave the same way.
            return new List<CapmApplication>();
        }
        /// <summary>
        /// 根据应用名获取具体信息
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmApplication> GetCapmApplication(IPrinter printer)
        {
            return new List<CapmApplication>();
        }
        #endregion

        #region 文档名相关
        /// <summary>
        /// 根据文档名获取信息
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmDocument> GetCapmDocument(IPrinter printer)
        {
            return new List<CapmDocument>();
        }
        /// <summary>
        /// 根据文档名获取信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer)
        {
            return new List<CapmDocument>();
        }
        #endregion

        #region 用户名相关
        /// <summary>
        /// 根据用户名获取信息
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmHostName> GetCapmHostName(IPrinter printer)
        {
            return new List<CapmHostName>();
        }
        /// <summary>
        /// 根据用户名获取打印机信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer)
        {
            return new List<CapmHostName>();
        }
        #endregion

        #region 登录名相关
        /// <summary>
        /// 根据登录名获取打印机信息
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmLoginName> GetCapmLoginName(IPrinter printer)
        {
            return new List<CapmLoginName>();
        }
        /// <summary>
        /// 根据登录名获取打印机信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer)
        {
            return new List<CapmLoginName>();
        }
        #endregion

        #region pin相关
        /// <summary>
        /// 根据认证信息ID获取打印机信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <returns>Pin的对象</returns>
        public List<Pin> GetPin(IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var pinlist = new List<Pin>();
                uint[] ps;
                // InfoFxUserID fills ps with the ID of every PIN registered on the device.
                if (ConclusionWebPw(printer))
                {
                    FxManager.InfoFxUserID(printer.GetBasicProperty("IP"), out ps, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.InfoFxUserID(printer.GetBasicProperty("IP"), out ps, DecryptedData(printer));
                }
                // Calls the single GetPin once per ID, and each call makes its own device request;
                // after the first, possible attributes come from the settings cache. A
                // GaiaException for any PIN aborts the whole listing, unlike the batch GetPin
                // further down, which skips failures. An empty ps gives an empty list.
                for (int j = 0; j < ps.Length; j++)
                {
                    // IDs travel as decimal strings and are parsed back to uint inside GetPin.
                    pinlist.Add(GetPin(printer, ps[j].ToString()));
                }
                return pinlist;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据认证信息ID获取打印机信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<Pin> GetPin(IComPjlSender sender, IPrinter printer)
        {
            // Same steps as the overload above. All device traffic goes through FxManager by IP.
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var pinlist = new List<Pin>();
                uint[] ps;
                if (ConclusionWebPw(printer))
                {
                    FxManager.InfoFxUserID(printer.GetBasicProperty("IP"), out ps, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.InfoFxUserID(printer.GetBasicProperty("IP"), out ps, DecryptedData(printer));
                }
                for (int j = 0; j < ps.Length; j++)
                {
                    pinlist.Add(GetPin(printer, ps[j].ToString()));
                }
                return pinlist;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }


        #endregion

        #region 认证卡相关
        /// <summary>
        /// 获取所有认证ID和认证名
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePinList(IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var namePins = new List<KeyValuePair<string, string>>();
                // Passed with a large preset capacity for GetFxUserIDUserName to write the ID and
                // name list into.
                StringBuilder s = new StringBuilder(430000);
                if (ConclusionWebPw(printer))
                {
                    FxManager.GetFxUserIDUserName(printer.GetBasicProperty("IP"), s, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.GetFxUserIDUserName(printer.GetBasicProperty("IP"), s, DecryptedData(printer));
                }

                // The text is split on line feeds and the last piece is not read, which assumes
                // the list ends with a line break. Example: 1001\tA\r\n1002\tB\r\n splits into
                // three pieces and yields two pairs. Without the final break, the last real row
                // would be the piece left unread.
                string[] lines = s.ToString().Split('\n');
                for (int i = 0; i < lines.Length - 1; i++) // 多余的\n过滤掉
                {
                    // Carriage returns are stripped and each row is split on tabs: column 0
                    // becomes Key and column 1 Value. A row with no tab, such as a blank row in
                    // the middle, throws IndexOutOfRangeException, which the GaiaException catch
                    // does not handle.
                    string[] columns = lines[i].Replace("\r", string.Empty).Split('\t');
                    namePins.Add(new KeyValuePair<string, string>(columns[0], columns[1]));
                }
                return namePins;

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取所有认证ID和认证名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePinList(IComPjlSender sender, IPrinter printer)

        {
            // Same request and parsing as the overload above.
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var namePins = new List<KeyValuePair<string, string>>();
                StringBuilder s = new StringBuilder(430000);
                if (ConclusionWebPw(printer))
                {
                    FxManager.GetFxUserIDUserName(printer.GetBasicProperty("IP"), s, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.GetFxUserIDUserName(printer.GetBasicProperty("IP"), s, DecryptedData(printer));
                }

                string[] lines = s.ToString().Split('\n');
                for (int i = 0; i < lines.Length - 1; i++) // 多余的\n过滤掉
                {
                    string[] columns = lines[i].Replace("\r", string.Empty).Split('\t');
                    namePins.Add(new KeyValuePair<string, string>(columns[0], columns[1]));
                }
                return namePins;

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存所有认证ID和认证名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="namePins"></param>
        public List<KeyValuePair<string, string>> SetNamePin(IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // Builds one text block of Key, tab, Value and CR LF per pair, then appends a NUL
                // character. Example: (1001, A) and (1002, B) give 1001\tA\r\n1002\tB\r\n\0. With
                // an empty list, Pin stays null and the block is just the NUL, since concatenating
                // null with a char yields the char alone.
                string Pin = null;
                foreach (var item in namePins)
                {
                    Pin += item.Key + '\t' + item.Value + "\r\n";
                }
                string Pins = Pin + '\0';

                if (ConclusionWebPw(printer))
                {
                    // The whole block is sent in a single SetFxUserIDUserName call. Its layout
                    // mirrors what GetNamePinList parses.
                    FxManager.SetFxUserIDUserName(printer.GetBasicProperty("IP"), Pins, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.SetFxUserIDUserName(printer.GetBasicProperty("IP"), Pins, DecryptedData(printer));
                }
                // Returns null whenever the call completes. Failures surface only as an exception.
                return null;

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存所有认证ID和认证名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="namePins"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> SetNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                string Pin = null;
                foreach (var item in namePins)
                {
                    Pin += item.Key + '\t' + item.Value + "\r\n";
                }
                string Pins = Pin + '\0';
                if (ConclusionWebPw(printer))
                {
                    FxManager.SetFxUserIDUserName(printer.GetBasicProperty("IP"), Pins, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.SetFxUserIDUserName(printer.GetBasicProperty("IP"), Pins, DecryptedData(printer));
                }
                return null;

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 重置所有认证ID和认证名
        /// </summary>
        /// <param name="printer"></param>
        public void ResetNamePin(IPrinter printer)
        {
            // The name list is reset by deleting every PIN on the device through DeleteAllPin.
            DeleteAllPin(printer);
        }
        /// <summary>
        /// 重置所有认证ID和认证名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        public void ResetNamePin(IComPjlSender sender, IPrinter printer)
        {
            // The sender overload goes through DeleteAllPin(sender, printer), which takes the same
            // FxManager path.
            DeleteAllPin(sender, printer);
        }
        /// <summary>
        /// 删除指定的认证列表
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="namePin"></param>
        public List<KeyValuePair<string, string>> DeleteNamePin(IPrinter printer, List<KeyValuePair<string, string>> namePin)
        {
            // Collects the Value of each pair, not the Key, as the PIN ID. Each Value must be
            // decimal text that fits in a uint, or DeletePin throws while parsing, before that ID
            // reaches the device. A Value of 0 deletes every PIN.
            List<string> idList = new List<string>();
            foreach (KeyValuePair<string, string> kvp in namePin)
            {
                idList.Add(kvp.Value);
            }
            // DeletePin returns a list of per-ID errors, but it is not passed on: this method
            // returns null in every case that does not throw.
            DeletePin(printer, idList);
            return null;
        }
        /// <summary>
        /// 删除指定的认证列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="namePin"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> DeleteNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> namePin)
        {
            List<string> idList = new List<string>();
            foreach (KeyValuePair<string, string> kvp in namePin)
            {
                idList.Add(kvp.Value);
            }
            // Same collection by Value and the same null return as the overload above.
            DeletePin(sender, printer, idList);
            return null;
        }
        #endregion

        #region 最大数量相关
        /// <summary>
        /// 获取指纹信息最大数量
        /// </summary>
        /// <param name="printer">执行该指纹的打印机</param>
        /// <returns>最大数量</returns>
        public int GetPinMaxCount(IPrinter printer)
        {

            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {

                uint attrNum;
                if (ConclusionWebPw(printer))
                {
                    // InfoMaxUserID reports the PIN capacity as a uint, which is returned cast to
                    // int.
                    FxManager.InfoMaxUserID(printer.GetBasicProperty("IP"), out attrNum, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.InfoMaxUserID(printer.GetBasicProperty("IP"), out attrNum, DecryptedData(printer));
                }
                return (int)attrNum;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取指纹信息最大数量
        /// </summary>
        /// <param name="sender">指定指纹的打印机</param>
        /// <param name="printer">打印机</param>
        /// <returns>认证信息的最大数量</returns>
        public int GetPinMaxCount(IComPjlSender sender, IPrinter printer)
        {

            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                uint attrNum;
                if (ConclusionWebPw(printer))
                {
                    FxManager.InfoMaxUserID(printer.GetBasicProperty("IP"), out attrNum, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.InfoMaxUserID(printer.GetBasicProperty("IP"), out attrNum, DecryptedData(printer));
                }
                return (int)attrNum;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 取登录名相关
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmApplicationMaxCount(IPrinter printer)
        {
            // The CAPM maximum-count getters in this region all return 0 without contacting the
            // printer.
            return 0;
        }
        /// <summary>
        ///取应用名相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmApplicationMaxCount(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 获取文档名相关
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmDocumentMaxCount(IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        ///  获取文档名相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmDocumentMaxCount(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 取用户名相关
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmHostNameMaxCount(IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        ///  取用户名相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmHostNameMaxCount(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 获取登录名相关
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetCapmLoginNameMaxCount(IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 获取登录名相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>

        public int GetCapmLoginNameMaxCount(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        #endregion

        #region RF专用

        #region 限界线版本获取.
        /// <summary>
        /// 限界线版本获取.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String GetKakinVersion(IPrinter printer)
        {
            // Sends the version query by PJL using the printer IP. An empty or null reply is
            // treated as a connection failure and raised as JA_WSCONNECTERR.
            String response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(getKakinVersionCommand));
            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            // TryParseMaxCountResultToStr yields the first reply line made only of letters, digits
            // or commas. It yields null if the reply contains FAILED.
            String version = TryParseMaxCountResultToStr(response); //"0x15CA:2nd Gen RapidFlow VersionID:GEN2:V4.98p6"
            int tmp;
            try
            {
                // Parsing in base 16 checks that the text is hex. A null version converts to 0,
                // which then takes the empty-string return below.
                tmp = Convert.ToInt32(version, 16);
            }
            catch (Exception)
            {
                // Text that is not valid hex, or is too large for Int32, makes the method return
                // the string 0 instead of throwing.
                return 0.ToString();
            }
            // A zero version, or a FAILED reply, is reported as an empty string. This is distinct
            // from the string 0 returned for unparseable text.
            if (tmp == 0)
            {
                return String.Empty;
            }
            // Re-parses the hex text and renders the number in binary. Example: 1A is 26, returned
            // as 11010.
            return Convert.ToString(int.Parse(version, NumberStyles.HexNumber), 2);
        }
        /// <summary>
        /// 限界线版本获取.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String GetKakinVersion(IComPjlSender sender, IPrinter printer)
        {
            // Clears the response sender holds from earlier traffic before this query is sent
            // through it.
            sender.ResetResponse();
            String response = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(getKakinVersionCommand));
            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            String version = TryParseMaxCountResultToStr(response); //"0x15CA:2nd Gen RapidFlow VersionID:GEN2:V4.98p6"
            int tmp;
            try
            {
                tmp = Convert.ToInt32(version, 16);
            }
            catch (Exception)
            {
                return 0.ToString();
            }
            if (tmp == 0)
            {
                return String.Empty;
            }
            return Convert.ToString(int.Parse(version, NumberStyles.HexNumber), 2);

        }
        #endregion

        #region 获取系统信息
        /// <summary>
        /// 查询系统信息
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Dictionary<String, String> GetVelrotroSystem(IPrinter printer)
        {
            // Returns an empty dictionary for both overloads; no system information is requested.
            return new Dictionary<string, string>();
        }
        /// <summary>
        /// 查询系统信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Dictionary<String, String> GetVelrotroSystem(IComPjlSender sender, IPrinter printer)
        {
            return new Dictionary<string, string>();
        }
        #endregion

        #region 取用户信息
        /// <summary>
        /// 用户信息取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String GetVelrotroUser(IPrinter printer)
        {
            // Returns an empty string for both overloads without contacting the printer.
            return string.Empty;
        }
        /// <summary>
        /// 用户信息取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String GetVelrotroUser(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }
        #endregion

        #region 限界线设备接口日志获取模式

        /// <summary>
        /// 限界线日志获取模式取出.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogMode GetAcquireLogsOnlyMode(IPrinter printer)
        {
            // Read from the PrinterFxJobLogParser singleton. The InfoJobLog result goes through
            // Convert.ToBoolean, and true means ON. GetAcquireLogsMode below reads the same state,
            // so the two modes always report the same value.
            var worker = PrinterFxJobLogParser.GetInstance();
            var result = worker.InfoJobLog(printer);
            var isOpen = Convert.ToBoolean(result);

            return isOpen ? LogMode.ON : LogMode.OFF;

        }
        /// <summary>
        /// 限界线日志获取模式取出.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogMode GetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer)
        {
            var worker = PrinterFxJobLogParser.GetInstance();
            var result = worker.InfoJobLog(printer);
            var isOpen = Convert.ToBoolean(result);

            return isOpen ? LogMode.ON : LogMode.OFF;
        }
        /// <summary>
        /// 限界线日志获取模式设定.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetAcquireLogsOnlyMode(IPrinter printer, LogMode mode)
        {
            var worker = PrinterFxJobLogParser.GetInstance();

            // ON starts job logging and every other LogMode value ends it. SetAcquireLogsMode
            // calls the same parser methods, so setting either mode changes what both getters
            // report.
            if (mode == LogMode.ON)
            {
                worker.StartJobLog(printer);
            }
            else
            {
                worker.EndJobLog(printer);
            }
        }
        /// <summary>
        /// 限界线日志获取模式设定.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer, LogMode mode)
        {
            var worker = PrinterFxJobLogParser.GetInstance();
            if (mode == LogMode.ON)
            {
                worker.StartJobLog(printer);
            }
            else
            {
                worker.EndJobLog(printer);
            }
        }

        /// <summary>
        /// 限界线设备通用接口日志获取模式取得
        /// </summary>
        /// <param name="printer">打印机设备</param>
        /// <returns>日志获取模式</returns>
        public LogMode GetAcquireLogsMode(IPrinter printer)
        {
            try
            {
                // Same parser call as GetAcquireLogsOnlyMode. The try only rethrows GaiaException,
                // so any other failure from the parser or from Convert.ToBoolean propagates as is.
                var worker = PrinterFxJobLogParser.GetInstance();
                var result = worker.InfoJobLog(printer);
                var isOpen = Convert.ToBoolean(result);

                return isOpen ? LogMode.ON : LogMode.OFF;
            }
            catch (GaiaException exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// 限界线设备通用接口日志获取模式取出
        /// </summary>
        /// <param name="sender">SENDER</param>
        /// <param name="printer">打印机设备</param>
        /// <returns>日志获取模式</returns>
        public LogMode GetAcquireLogsMode(IComPjlSender sender, IPrinter printer)
        {
            try
            {
                var worker = PrinterFxJobLogParser.GetInstance();
                var result = worker.InfoJobLog(printer);
                var isOpen = Convert.ToBoolean(result);

                return isOpen ? LogMode.ON : LogMode.OFF;
            }
            catch (GaiaException exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// 限界线设备通用接口日志获取模式设定
        /// </summary>
        /// <param name="printer">打印机设备</param>
        /// <param name="mode">日志模式</param>
        public void SetAcquireLogsMode(IPrinter printer, LogMode mode)
        {
            try
            {
                var worker = PrinterFxJobLogParser.GetInstance();
                if (mode == LogMode.ON)
                {
                    worker.StartJobLog(printer);
                }
                else
                {
                    worker.EndJobLog(printer);
                }
            }
            catch (GaiaException exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// 限界线设备通用接口日志获取模式设定
        /// </summary>
        /// <param name="sender">SENDER</param>
        /// <param name="printer">打印机设备</param>
        /// <param name="mode">日志模式</param>
        public void SetAcquireLogsMode(IComPjlSender sender, IPrinter printer, LogMode mode)
        {
            try
            {
                var worker = PrinterFxJobLogParser.GetInstance();
                if (mode == LogMode.ON)
                {
                    worker.StartJobLog(printer);
                }
                else
                {
                    worker.EndJobLog(printer);
                }
            }
            catch (GaiaException exc)
            {
                throw exc;
            }
        }
        #endregion

        #region 取RapidFlow服务器ID.
        /// <summary>
        /// 取RapidFlow服务器ID.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String GetKakinServerId(IPrinter printer)
        {
            // Queries the server ID by PJL. An empty reply raises JA_WSCONNECTERR, while a reply
            // containing FAILED returns null rather than throwing.
            String response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getKakinServerIdCommand);
            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            return TryParseMaxCountResultToStr(response);
        }
        /// <summary>
        /// 取RapidFlow服务器ID.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetKakinServerId(IComPjlSender sender, IPrinter printer)
        {
            // Clears sender's earlier response before the query is routed through it.
            sender.ResetResponse();
            String response = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getKakinServerIdCommand);
            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            return TryParseMaxCountResultToStr(response);
        }
        #endregion

        #region 打印数据暂存
        /// <summary>
        /// 获取打印数据暂存
        /// </summary>
        /// <param name="printer">要获取的打印机</param>
        /// <returns></returns>
        public PrintPolicy GetPrintPolicy(IPrinter printer)
        {
            // Reports OFF for every printer without a device query, in both overloads.
            return PrintPolicy.OFF;
        }
        /// <summary>
        /// 获取打印数据暂存
        /// </summary>
        /// <param name="sender">要执行的sender</param>
        /// <param name="printer">要获取的打印机</param>
        /// <returns></returns>
        public PrintPolicy GetPrintPolicy(IComPjlSender sender, IPrinter printer)
        {
            return PrintPolicy.OFF;

        }
        /// <summary>
        /// 设置打印数据暂存
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="policy"></param>
        public void SetPrintPolicy(IPrinter printer, PrintPolicy policy)
        {

        }
        /// <summary>
        /// 设置打印数据暂存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="policy"></param>
        public void SetPrintPolicy(IComPjlSender sender, IPrinter printer, PrintPolicy policy)
        {
        }
        #endregion

        #region 查询限界线默认配额.
        /// <summary>
        /// 设置默认配额.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetDefaultAuthMode(IPrinter printer, AuthMode mode)
        {
        }
        /// <summary>
        /// 设置默认配额.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetDefaultAuthMode(IComPjlSender sender, IPrinter printer, AuthMode mode)
        {
        }
        /// <summary>
        /// 获取默认认证模式（FX机没有此设定，为PIN）.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public AuthMode GetDefaultAuthMode(IPrinter printer)
        {
            return AuthMode.PIN;
        }
        /// <summary>
        /// 获取默认认证模式（FX机没有此设定，为PIN）.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public AuthMode GetDefaultAuthMode(IComPjlSender sender, IPrinter printer)
        {
            return AuthMode.PIN;
        }
        #endregion

        #region 查询用户配额.
        /// <summary>
        /// 设置用户配额.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetUserAuthMode(IPrinter printer, UserAuthMode mode)
        {

        }
        /// <summary>
        /// 设置用户配额.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetUserAuthMode(IComPjlSender sender, IPrinter printer, UserAuthMode mode)
        {
        }
        /// <summary>
        /// 获取用户认证模式（FX机没有此设定，为本地）.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public UserAuthMode GetUserAuthMode(IPrinter printer)
        {
            return UserAuthMode.LOCAL;
        }
        /// <summary>
        /// 获取用户认证模式（FX机没有此设定，为本地）.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public UserAuthMode GetUserAuthMode(IComPjlSender sender, IPrinter printer)
        {
            return UserAuthMode.LOCAL;
        }
        #endregion

        #region 设置RapidFlow服务器ID.
        /// <summary>
        /// 设置RapidFlow服务器ID.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="serverId"></param>
        public void SetKakinServerId(IPrinter printer, int serverId)
        {
            // serverId is inserted into the command template as format argument 0. Only the
            // presence of a reply is checked and its content is not parsed, so any non-empty reply
            // counts as success.
            String response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(setKakinServerIdCommand, serverId), false);

            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
        }
        /// <summary>
        /// 设置RapidFlow服务器ID.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="serverId"></param>
        public void SetKakinServerId(IComPjlSender sender, IPrinter printer, int serverId)
        {
            // Clears sender's earlier response, then sends the same formatted command through
            // sender.
            sender.ResetResponse();
            String response = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(setKakinServerIdCommand, serverId), false);
            if (String.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
        }

        #endregion

        #region 设置日志满时模式.
        /// <summary>
        /// 设置日志满时模式.
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetKakinLogFullMode(IPrinter printer, LogFullMode mode)
        {
        }
        /// <summary>
        /// 设置日志满时模式.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetKakinLogFullMode(IComPjlSender sender, IPrinter printer, LogFullMode mode)
        {
        }
        /// <summary>
        /// 获取日志满时模式（FX机没有此设定，为取消作业）.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogFullMode GetKakinLogFullMode(IPrinter printer)
        {
            return LogFullMode.JOBCANCEL;
        }
        /// <summary>
        /// 获取日志满时模式（FX机没有此设定，为取消作业）.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogFullMode GetKakinLogFullMode(IComPjlSender sender, IPrinter printer)
        {
            return LogFullMode.JOBCANCEL;
        }
        #endregion

        #region 设置连续登录失败时锁定帐号-限制次数.
        /// <summary>
        /// 设置连续登录失败时锁定帐号-限制次数.
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetKakinNumMaxName(IPrinter printer)
        {
            // Returns 0 without asking the device. The lock-counter getters that follow also
            // return 0.
            return 0;
        }
        /// <summary>
        /// 设置连续登录失败时锁定帐号-限制次数.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetKakinNumMaxName(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 取得解除锁定时间
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Int32 GetEditLockCounter(IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 取得解除锁定时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Int32 GetEditLockCounter(IComPjlSender sender, IPrinter printer)
        {
            return 0;
        }
        /// <summary>
        /// 设置解除锁定时间
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="counter"></param>
        public void SetEditLockCounter(IPrinter printer, Int32 counter)
        {
        }

        /// <summary>
        /// 设置解除锁定时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="counter"></param>
        public void SetEditLockCounter(IComPjlSender sender, IPrinter printer, Int32 counter)
        {
        }

        #endregion

        #region 用户剩余鼓寿命.

        /// <summary>
        /// 用户剩余黑色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineBlackDrumLimit(IPrinter printer)
        {
            // Every drum and toner limit getter in this region returns an empty string without
            // contacting the printer.
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余黑色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineBlackDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余黄色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineYellowDrumLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余黄色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineYellowDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余青色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineCyanDrumLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余青色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineCyanDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余红色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineMagentaDrumLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余红色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetEngineMagentaDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余透明墨色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetClearDrumLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余透明墨色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetClearDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余白色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetWhiteDrumLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余白色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetWhiteDrumLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余透明墨色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetClearTonerDotCountLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余透明墨色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetClearTonerDotCountLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 用户剩余白色鼓寿命取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetWhiteTonerDotCountLimit(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// 用户剩余白色鼓寿命取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public string GetWhiteTonerDotCountLimit(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// 设定时间同步无效设定
        /// </summary>
        /// <param name="printer"></param>
        public void SetRelativeTime(IPrinter printer)
        {
        }
        /// <summary>
        /// 设定时间同步无效设定.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        public void SetRelativeTime(IComPjlSender sender, IPrinter printer)
        {
        }

        /// <summary>
        /// 取得指定文件的情报(验证)
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        /// <param name="entry"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public Dictionary<String, String> GetFsdirlist(IPrinter printer, String name, int entry, int count)
        {
            // Returns an empty dictionary for both overloads; no file information is requested.
            return new Dictionary<string, string>();
        }
        /// <summary>
        /// 取得指定文件的情报(验证)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        /// <param name="entry"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public Dictionary<String, String> GetFsdirlist(IComPjlSender sender, IPrinter printer, String name, int entry, int count)
        {
            return new Dictionary<string, string>();
        }
        /// <summary>
        /// 双重验证的可否设定取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String DinquireVelrotroICcardSecondAuthable(IPrinter printer)
        {
            // Returns an empty string, as do the JavaVM and upload getters below.
            return string.Empty;
        }
        /// <summary>
        /// 双重验证的可否设定取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String DinquireVelrotroICcardSecondAuthable(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// JavaVM对应功能取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String DinquireVelrotroJavaFunctionMap(IPrinter printer)
        {
            return string.Empty;
        }
        /// <summary>
        /// JavaVM对应功能取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public String DinquireVelrotroJavaFunctionMap(IComPjlSender sender, IPrinter printer)
        {
            return string.Empty;
        }

        /// <summary>
        /// 文件向服务器上传
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public String FSUpload(IPrinter printer, String name, int offset, int size)
        {
            return string.Empty;
        }
        /// <summary>
        /// 文件向服务器上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public String FSUpload(IComPjlSender sender, IPrinter printer, String name, int offset, int size)
        {
            return string.Empty;
        }
        /// <summary>
        /// 文件向设备下载
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="size"></param>
        /// <param name="name"></param>
        /// <param name="data"></param>
        public void FSDownload(IPrinter printer, int size, String name, byte[] data)
        {
        }
        /// <summary>
        /// 文件向设备下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="size"></param>
        /// <param name="name"></param>
        /// <param name="data"></param>
        public void FSDownload(IComPjlSender sender, IPrinter printer, int size, String name, byte[] data)
        {
        }

        /// <summary>
        /// 尸黎ICカ`ドの可否O定祟
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void DefaultVelrotroICcardSecondAuthable(IPrinter printer, String mode)
        {
        }
        /// <summary>
        /// 双重验证的可否设定变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void DefaultVelrotroICcardSecondAuthable(IComPjlSender sender, IPrinter printer, String mode)
        {
        }

        /// <summary>
        /// 设备重起动的指示
        /// </summary>
        /// <param name="printer"></param>
        public void VelrotroSystemReboot(IPrinter printer)
        {
        }
        /// <summary>
        /// 设备重起动的指示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        public void VelrotroSystemReboot(IComPjlSender sender, IPrinter printer)
        {
        }

        /// <summary>
        /// 8.1.3	删除文件
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        public void FSDelete(IPrinter printer, String name)
        {
        }
        /// <summary>
        /// 8.1.3	删除文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="name"></param>
        public void FSDelete(IComPjlSender sender, IPrinter printer, String name)
        {
        }

        #region 用户一览对象设置

        /// <summary>
        /// 用户一览对象取得
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePwList(IPrinter printer)
        {
            // The name-password list members return empty lists or null without reaching the
            // printer. The list-taking DeleteNamePw overloads return null, while SetNamePw returns
            // an empty list.
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// 用户一览对象取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public List<KeyValuePair<string, string>> GetNamePwList(IComPjlSender sender, IPrinter printer)
        {
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// 用户一览对象保存
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="list"></param>
        public List<KeyValuePair<string, string>> SetNamePw(IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// 用户一览对象保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="list"></param>
        public List<KeyValuePair<string, string>> SetNamePw(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// 用户一览对象重置
        /// </summary>
        /// <param name="printer"></param>
        public void ResetNamePw(IPrinter printer)
        {
        }
        /// <summary>
        /// 用户一览对象重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        public void ResetNamePw(IComPjlSender sender, IPrinter printer)
        {
        }
        /// <summary>
        /// 用户一览对象删除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="pair"></param>
        public void DeleteNamePw(IPrinter printer, KeyValuePair<string, string> pair)
        {
        }
        /// <summary>
        /// 用户一览对象删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="pair"></param>
        public void DeleteNamePw(IComPjlSender sender, IPrinter printer, KeyValuePair<string, string> pair)
        {
        }
        /// <summary>
        /// 用户一览对象删除
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="pair"></param>
        public List<KeyValuePair<string, string>> DeleteNamePw(IPrinter printer, List<KeyValuePair<string, string>> pair)
        {
            return null;
        }
        /// <summary>
        /// 用户一览对象删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="pair"></param>
        public List<KeyValuePair<string, string>> DeleteNamePw(IComPjlSender sender, IPrinter printer, List<KeyValuePair<string, string>> pair)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// 用户验证
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public bool CheckPassword(IPrinter printer, byte[] bytes)
        {
            return true;
        }
        /// <summary>
        /// 用户验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public bool CheckPassword(IComPjlSender sender, IPrinter printer, byte[] bytes)
        {
            return true;
        }
        /// <summary>
        /// 日志获取间隔
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Int32 DinquireNum(IPrinter printer)
        {
            // Both overloads return the fixed value 60 with no device query.
            return 60;
        }
        /// <summary>
        /// 日志获取间隔
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public Int32 DinquireNum(IComPjlSender sender, IPrinter printer)
        {
            return 60;
        }
        #endregion

        #region 删除相关
        /// <summary>
        ///删除登录名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmLoginName"></param>
        public void DeleteCapmLoginName(IPrinter printer, string capmLoginName)
        {
        }
        /// <summary>
        ///  删除文档名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmDocumentName"></param>
        public void DeleteCapmDocument(IPrinter printer, string capmDocumentName)
        {
        }
        /// <summary>
        /// 删除用户名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmHostName"></param>
        public void DeleteCapmHostName(IPrinter printer, string capmHostName)
        {
        }
        /// <summary>
        /// 删除应用名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmApplicationName"></param>
        public void DeleteCapmApplication(IPrinter printer, string capmApplicationName)
        {
        }

        #endregion

        #region Pin操作相关
        /// <summary>
        /// 删除认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="id">指定要删除Pin的Id</param>
        public void DeletePin(IPrinter printer, string id)
        {
            // Parsed before the try block. Non-numeric, negative or too-large text throws
            // FormatException or OverflowException, which the GaiaException catch would not handle
            // in any case.
            var pinId = Convert.ToUInt32(id);

            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // An id of 0 deletes every PIN on the device through DeleteAllPin. Any other id
                // removes only that PIN.
                if (pinId == 0) DeleteAllPin(printer);
                else
                {
                    if (ConclusionWebPw(printer))
                    {
                        FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, DecryptedData(printer));
                    }
                }
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="id">指定要保存Pin的Id</param>
        /// <param name="attributes">指定要保存属性</param>
        public void SavePin(string id, ref List<Attribute> attributes, IPrinter printer)
        {
            // The attribute list is turned into the two device masks before any device call. The
            // list is passed by ref, but it is neither reassigned nor changed here.
            uint attr, attr2;
            CommonAttributesToFx(attributes, out attr, out attr2);
            // No AttributeCheck runs first, unlike the batch SavePin, so the masks reflect the
            // attributes exactly as given.
            var pinId = Convert.ToUInt32(id);
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                if (ConclusionWebPw(printer))
                {
                    // SetFxPin writes both masks for this PIN in one call.
                    FxManager.SetFxPin(printer.GetBasicProperty("IP"), pinId, attr, attr2, printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.SetFxPin(printer.GetBasicProperty("IP"), pinId, attr, attr2, DecryptedData(printer));
                }
            }
            catch (GaiaException ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 应用名操作相关(PIN)

        /// <summary>
        ///保存应用名信息
        /// </summary>
        /// <param name="capmApplicationName"></param>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmApplication(string capmApplicationName, ref List<Attribute> attributes, IPrinter printer)
        {
        }

        #endregion

        #region 登录名操作相关(PIN)

        /// <summary>
        ///  保存登录名信息
        /// </summary>
        /// <param name="capmLoginName"></param>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmLoginName(string capmLoginName, ref List<Attribute> attributes, IPrinter printer)
        {
        }

        #endregion

        #region 用户名操作相关(PIN)
        /// <summary>
        ///保存用户名信息
        /// </summary>
        /// <param name="capmHostName"></param>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmHostName(string capmHostName, ref List<Attribute> attributes, IPrinter printer)
        {
        }

        #endregion

        #region 文档名操作相关(PIN)
        /// <summary>
        /// 保存文档名信息
        /// </summary>
        /// <param name="capmDocumentName"></param>
        /// <param name="attributes"></param>
        /// <param name="printer"></param>
        public void SaveCapmDocument(string capmDocumentName, ref List<Attribute> attributes, IPrinter printer)
        {
        }
        #endregion

        #region Pin删除全部
        /// <summary>
        /// 删除认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        public void DeleteAllPin(IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                if (ConclusionWebPw(printer))
                {
                    // Removes every PIN in one FxManager call. ResetNamePin and an id of 0 in
                    // DeletePin both end up here.
                    FxManager.DeleteAllFxPin(printer.GetBasicProperty("IP"), printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.DeleteAllFxPin(printer.GetBasicProperty("IP"), DecryptedData(printer));
                }

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        ///  删除认证信息
        /// </summary>
        /// <param name="sender">指定的sender</param>
        /// <param name="printer">指定打印机</param>
        public void DeleteAllPin(IComPjlSender sender, IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                if (ConclusionWebPw(printer))
                {
                    FxManager.DeleteAllFxPin(printer.GetBasicProperty("IP"), printer.GetBasicProperty("WebPassword"));
                }
                else
                {
                    FxManager.DeleteAllFxPin(printer.GetBasicProperty("IP"), DecryptedData(printer));
                }

            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// 获取BDC的日志版本
        /// </summary>
        /// <param name="printer">打印机</param>
        /// <returns>BDC的日志语言版本</returns>
        public int GetJobLogVersion(IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                uint num;
                // Unlike the PIN calls, the job-log version request sends only the IP, with no
                // password.
                FxManager.GetFxJobLogVersion(printer.GetBasicProperty("IP"), out num);
                return (int)num;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取BDC的日志版本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer">打印机</param>
        /// <returns>BDC的日志语言版本</returns>
        public int GetJobLogVersion(IComPjlSender sender, IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                uint num;
                FxManager.GetFxJobLogVersion(printer.GetBasicProperty("IP"), out num);
                return (int)num;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 验证是否支持信息管理
        /// </summary>
        /// <param name="printer">打印机</param>
        /// <returns>是否支持信息管理</returns>
        public bool SupportAccessControl(IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // The support flag is cached as decimal text under SupportAccessControl. Once it
                // is stored, this method never asks the device again, so the cached answer stands
                // until that setting is cleared elsewhere.
                string storedValue = GetPrinterSetting(printer, "SupportAccessControl");
                uint attrNum;
                if (string.IsNullOrEmpty(storedValue))
                {
                    
                    // SupportFxAccessControl returns a uint, and any nonzero value means support.
                    // Example: 0 is saved as the text 0 and returns false, and every later call
                    // returns false from the cache.
                    attrNum = FxManager.SupportFxAccessControl(printer.GetBasicProperty("IP"));
                    SavePrinterSetting(printer, "SupportAccessControl", attrNum.ToString());
                    return attrNum != 0;
                }
                else
                {
                    // uint.Parse throws FormatException if the stored text is corrupted. That is
                    // not a GaiaException, so it escapes the catch.
                    uint storedNum = uint.Parse(storedValue);
                    return storedNum != 0;
                }
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 验证是否支持信息管理
        /// </summary>
        /// <param name="printer">打印机</param>
        /// <returns>是否支持信息管理</returns>
        public bool SupportAccessControl(IComPjlSender sender, IPrinter printer)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                string storedValue = GetPrinterSetting(printer, "SupportAccessControl");
                uint attrNum;
                if (string.IsNullOrEmpty(storedValue))
                {

                    attrNum = FxManager.SupportFxAccessControl(printer.GetBasicProperty("IP"));
                    SavePrinterSetting(printer, "SupportAccessControl", attrNum.ToString());
                    return attrNum != 0;
                }
                else
                {
                    uint storedNum = uint.Parse(storedValue);
                    return storedNum != 0;
                }
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置两面印刷功能
        /// </summary>
        /// <param name="printer">打印机</param>
        public void SetDuplexMode(IPrinter printer, int value)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // The int is cast to uint and sent unchanged; no range check is made on value.
                var num = (uint)value;
                FxManager.SetFxDuplexMode(printer.GetBasicProperty("IP"), num);
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 设置两面印刷功能
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="printer">打印机</param>
        public void SetDuplexMode(IComPjlSender sender, IPrinter printer, int value)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var num = (uint)value;
                FxManager.SetFxDuplexMode(printer.GetBasicProperty("IP"), num);
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取厂商编码（优先从数据数据库取得，没有数据再从打印机取得）
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetVenderId(IPrinter printer)
        {
            printer.GetBasicProperty("IP");
            // The vendor ID is cached under venderId. When it is absent, the device is queried by
            // PJL, the parsed text is saved, and then it is parsed as an int.
            var vendor = GetPrinterSetting(printer, "venderId");
            if (string.IsNullOrEmpty(vendor))
            {
                var response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getVenderIdCommand);
                if (string.IsNullOrEmpty(response))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
                }
                var result = TryParseMaxCountResultToStr(response);
                // Saved before parsing. If the reply contains FAILED, result is null: null is
                // passed to SavePrinterSetting, then int.Parse throws ArgumentNullException. A
                // non-numeric reply line gives FormatException.
                SavePrinterSetting(printer, "venderId", result);
                return int.Parse(result);
            }
            // The cached text goes through TryParseMaxCountResultToStr again. A plain value such
            // as 123 splits into one piece that matches the pattern and comes back unchanged, so
            // this returns 123.
            return int.Parse(TryParseMaxCountResultToStr(vendor));
        }

        /// <summary>
        /// 获取厂商编码（优先从数据数据库取得，没有数据再从打印机取得）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public int GetVenderId(IComPjlSender sender, IPrinter printer)
        {
            // Clears sender's response, then queries with the PJLInfoGetter overload that takes
            // only the IP, just as the overload above does.
            sender.ResetResponse();
            var vendor = GetPrinterSetting(printer, "venderId");
            if (string.IsNullOrEmpty(vendor))
            {
                var response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getVenderIdCommand);

                if (string.IsNullOrEmpty(response))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
                }
                var result = TryParseMaxCountResultToStr(response);
                SavePrinterSetting(printer, "venderId", result);
                return int.Parse(result);
            }
            return int.Parse(TryParseMaxCountResultToStr(vendor));
        }

        /// <summary>
        /// 注册密码
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool RegistPassword(IPrinter printer,string password)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                // RegistPassword reports success as 1, and any other result gives false. A
                // GaiaException is rethrown rather than mapped to false.
                var result = FxManager.RegistPassword(printer.GetBasicProperty("IP"), password);
                return result == 1;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 注册密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool RegistPassword(IComPjlSender sender, IPrinter printer, string password)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            try
            {
                var result = FxManager.RegistPassword(printer.GetBasicProperty("IP"), password);
                return result == 1;
            }
            catch (GaiaException ex)
            {
                throw ex;
            }
        }

        #region 除法关系的转换
        /// <summary>
        /// 公共信息转打印机信息
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="attr"></param>
        /// <param name="attr2"></param>
        private void CommonAttributesToFx(List<Attribute> attributes, out uint attr, out uint attr2)
        {
            // Both masks start at zero and each attribute can only add bits. Unknown names, and
            // values other than OFF (or MONO for colour), contribute nothing. Comparisons are
            // case-sensitive, so off is not treated as OFF.
            attr = 0;
            attr2 = 0;
            for (int i = 0; i < attributes.Count; i++)
            {
                // PCPRN and PRINT are aliases for bit 0x1. Every bit written here matches the
                // index FxPrinterAttributesToCommon and FxPinAttributesToCommon read back: 0x1 at
                // index 0, 0x20 at index 5, 0x800 at index 11.
                if (attributes[i].Name == "PCPRN" || attributes[i].Name == "PRINT")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x1;
                    }
                }
                // Colour uses two bits: OFF sets 0x2 and MONO sets 0x10. Example: PRINT=OFF,
                // COLOR=MONO and FAX=OFF give attr 0x1|0x10|0x20 = 0x31 (49) and attr2 0.
                if (attributes[i].Name == "PCPRNCOL" || attributes[i].Name == "COLOR")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x2;
                    }
                    if (attributes[i].Value == "MONO")
                    {
                        attr = attr | 0x10;
                    }
                }
                if (attributes[i].Name == "SCANTOEMAIL")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x4;
                    }
                }
                if (attributes[i].Name == "SCANTOSERVER")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x8;
                    }
                }
                if (attributes[i].Name == "FAX")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x20;
                    }
                }
                // USBMEMORYTOPRINT is accepted as an alias of USBMEMORYTOPRN, but the reverse
                // conversions only produce the latter name.
                if (attributes[i].Name == "USBMEMORYTOPRINT" || attributes[i].Name == "USBMEMORYTOPRN")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x40;
                    }
                }
                if (attributes[i].Name == "USBMEMORYTOPRNCOL")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x80;
                    }
                }
                if (attributes[i].Name == "SCANTOUSBMEMORY")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x200;
                    }
                }
                if (attributes[i].Name == "SCANTOPRN")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x400;
                    }
                }
                if (attributes[i].Name == "SCANTOPRNCOL")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr = attr | 0x800;
                    }
                }
                // Only these two features live in the second mask, at 0x80 and 0x100. No attribute
                // here sets 0x100 of the first mask or the lower bits of the second.
                if (attributes[i].Name == "SCANTOINTERNETFAX")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr2 = attr2 | 0x80;
                    }
                }
                if (attributes[i].Name == "SCANTOFAXSERVER")
                {
                    if (attributes[i].Value == "OFF")
                    {
                        attr2 = attr2 | 0x100;
                    }
                }
            }
        }
        /// <summary>
        /// 打印机信息转公共信息
        /// </summary>
        /// <param name="attrNum"></param>
        /// <param name="attrNum2"></param>
        /// <returns></returns>
        private List<Attribute> FxPrinterAttributesToCommon(uint attrNum, uint attrNum2)
        {
            // Each mask is rendered as a binary string, and PrinterEx.GetKakinByte is asked about
            // one index per feature. The indices match the bit values CommonAttributesToFx writes,
            // such as index 5 with 0x20 and index 8 of the second string with 0x100.
            string tmp = Convert.ToString(attrNum, 2);
            string tmp2 = Convert.ToString(attrNum2, 2);

            var attributes = new List<Attribute>();
            // Each supported feature offers OFF and ON. PRINT and PCPRN are added together and
            // share one values list instance, so changing the list of one changes the other's.
            if (PrinterEx.GetKakinByte(tmp, 0))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("PRINT", values));
                attributes.Add(new Attribute("PCPRN", values));
            }

            if (PrinterEx.GetKakinByte(tmp, 2))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOEMAIL", values));
            }

            if (PrinterEx.GetKakinByte(tmp, 3))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOSERVER", values));
            }

            if (PrinterEx.GetKakinByte(tmp, 5))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("FAX", values));
            }
            if (PrinterEx.GetKakinByte(tmp, 6))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("USBMEMORYTOPRN", values));
            }
            if (PrinterEx.GetKakinByte(tmp, 7))
            {

                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("USBMEMORYTOPRNCOL", values));
            }
            if (PrinterEx.GetKakinByte(tmp, 9))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOUSBMEMORY", values));
            }
            if (PrinterEx.GetKakinByte(tmp, 10))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOPRN", values));
            }
            if (PrinterEx.GetKakinByte(tmp, 11))
            {
                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOPRNCOL", values));
            }

            // Colour is built last from two bits: index 1 adds OFF and ON, and index 4 adds MONO.
            // Both set gives OFF, ON, MONO; index 4 alone gives only MONO; neither leaves COLOR
            // and PCPRNCOL out. The two share values1.
            var values1 = new List<string>();
            if (PrinterEx.GetKakinByte(tmp, 1))
            {
                values1.Add("OFF");
                values1.Add("ON");
            }

            if (PrinterEx.GetKakinByte(tmp, 4))
            {
                values1.Add("MONO");
            }
            if (values1.Count != 0)
            {
                attributes.Add(new Attribute("COLOR", values1));
                attributes.Add(new Attribute("PCPRNCOL", values1));
            }

            if (PrinterEx.GetKakinByte(tmp2, 7))
            {

                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOINTERNETFAX", values));
            }
            if (PrinterEx.GetKakinByte(tmp2, 8))
            {

                var values = new List<string>();
                values.Add("OFF");
                values.Add("ON");
                attributes.Add(new Attribute("SCANTOFAXSERVER", values));
            }
            // The result lists first-mask features, then COLOR and PCPRNCOL, then the second-mask
            // features. GetPin appends missing ones in this same order.
            return attributes;
        }
        /// <summary>
        /// 打印机信息转公共信息
        /// </summary>
        /// <param name="attrNum"></param>
        /// <param name="attrNum2"></param>
        /// <returns></returns>
        private List<Attribute> FxPinAttributesToCommon(uint attrNum, uint attrNum2)
        {
            // Produces entries only for bits that are set, each holding OFF. Allowed features are
            // absent here, and GetPin adds them back as ON.
            string tmp = Convert.ToString(attrNum, 2);
            string tmp2 = Convert.ToString(attrNum2, 2);

            var attributes = new List<Attribute>();
            if (PrinterEx.GetKakinByte(tmp, 0))
            {
                var values = new List<string>();
                attributes.Add(new Attribute("PRINT", "OFF"));
                attributes.Add(new Attribute("PCPRN", "OFF"));
            }
            if (PrinterEx.GetKakinByte(tmp, 2))
            {
                attributes.Add(new Attribute("SCANTOEMAIL", "OFF"));
            }

            if (PrinterEx.GetKakinByte(tmp, 3))
            {
                attributes.Add(new Attribute("SCANTOSERVER", "OFF"));
            }

            if (PrinterEx.GetKakinByte(tmp, 5))
            {
                attributes.Add(new Attribute("FAX", "OFF"));
            }

            if (PrinterEx.GetKakinByte(tmp, 6))
            {
                attributes.Add(new Attribute("USBMEMORYTOPRN", "OFF"));
            }

            if (PrinterEx.GetKakinByte(tmp, 7))
            {
                attributes.Add(new Attribute("USBMEMORYTOPRNCOL", "OFF"));
            }
            if (PrinterEx.GetKakinByte(tmp, 9))
            {
                attributes.Add(new Attribute("SCANTOUSBMEMORY", "OFF"));
            }
            if (PrinterEx.GetKakinByte(tmp, 10))
            {
                attributes.Add(new Attribute("SCANTOPRN", "OFF"));
            }
            if (PrinterEx.GetKakinByte(tmp, 11))
            {
                attributes.Add(new Attribute("SCANTOPRNCOL", "OFF"));
            }

            // Index 1 (colour OFF) and index 4 (MONO) are tested independently. If both are set,
            // the list holds two COLOR and two PCPRNCOL entries, OFF ones first.
            if (PrinterEx.GetKakinByte(tmp, 1))
            {
                attributes.Add(new Attribute("COLOR", "OFF"));
                attributes.Add(new Attribute("PCPRNCOL", "OFF"));
            }

            if (PrinterEx.GetKakinByte(tmp, 4))
            {
                attributes.Add(new Attribute("COLOR", "MONO"));
                attributes.Add(new Attribute("PCPRNCOL", "MONO"));
            }

            if (PrinterEx.GetKakinByte(tmp2, 7))
            {
                attributes.Add(new Attribute("SCANTOINTERNETFAX", "OFF"));
            }
            if (PrinterEx.GetKakinByte(tmp2, 8))
            {
                attributes.Add(new Attribute("SCANTOFAXSERVER", "OFF"));
            }
            return attributes;
        }

        /// <summary>
        /// Fills this class's static command fields from CommandString.xml. It must run before any
        /// method formats or sends a command field; until then, those fields keep their initial
        /// values.
        /// </summary>
        public static void InitAccessCommandString()
        {
            var dic = new Dictionary<string, string>();
            // The file path is the Gaia.AbsPath system setting joined with the relative path to
            // CommandString.xml.
            var s = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            var p = Path.Combine(s, @"xml\Printer\AccessCommand\CommandString.xml");
            var xd = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external entities or DTDs the file
            // may reference.
            xd.XmlResolver = null;
            xd.Load(p);
            // Each Commands/Property element supplies a Name attribute and a Value child. Elements
            // without a Value child are skipped, but an element with no Name attribute throws
            // NullReferenceException.
            var nodeList = xd.SelectNodes("Commands/Property");
            if (nodeList != null && nodeList.Count > 0)
                foreach (XmlNode xn in nodeList)
                {
                    var valueNode = xn.SelectSingleNode("Value");
                    if (xn.Attributes == null) continue;
                    // Names are lowercased so that matching against field names ignores case. Two
                    // Property entries whose names differ only by case, or are identical, make
                    // dic.Add throw ArgumentException.
                    var key = xn.Attributes["Name"].Value.ToLowerInvariant();
                    if (valueNode == null) continue;
                    var value = valueNode.InnerText;
                    dic.Add(key, value);
                }
            // Reflection covers every static non-public field of this class, so a Property named
            // getkakinversioncommand fills getKakinVersionCommand. Entries with no matching field
            // are ignored, and fields with no entry keep their initializer.
            var fields = typeof(FxAccessController).GetFields(BindingFlags.Static | BindingFlags.NonPublic);
            // Field names are lowercased with the same invariant rule as the XML names, so both
            // sides compare equal regardless of their original casing.
            foreach (var item in from field in fields where dic.Keys.Contains(field.Name.ToLowerInvariant()) select field)
                item.SetValue(null, dic[item.Name.ToLowerInvariant()]);
        }
        #endregion

        #region 默认认证设定

        public void DeleteDefaultAccessControl(IPrinter printer)
        {
        }
        public void DeleteDefaultAccessControl(IComPjlSender sender, IPrinter printer)
        {
        }
        public void SetDefaultAccessControl(IPrinter printer)
        {
        }
        public void SetDefaultAccessControl(IComPjlSender sender, IPrinter printer)
        {
        }
        #endregion

        #region OPENAPI相关

        /// <summary>
        /// 设置Openapi模式相关
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool SetOpenAPIMode(IPrinter printer, String mode)
        {
            return true;
        }
        /// <summary>
        /// 设置Openapi模式相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool SetOpenAPIMode(IComPjlSender sender, IPrinter printer, String mode)
        {
            return true;
        }

        #endregion

        #region common tool method
        /// <summary>
        /// Returns null when the reply contains FAILED anywhere. Otherwise the reply is split on CR
        /// LF and the first piece matching the pattern is returned; the character class also admits
        /// commas, and * admits an empty piece. Example: a:b\r\n1A\r\n returns 1A, while a reply
        /// starting with CR LF returns an empty string. A null argument throws
        /// NullReferenceException, and a reply with no matching piece makes First throw
        /// InvalidOperationException.
        /// </summary>
        private String TryParseMaxCountResultToStr(String result)
        {
            if (!result.Contains("FAILED"))
            {
                return Regex.Split(result, "\\r\\n").First(s => Regex.IsMatch(s, @"^[a-z,A-Z,0-9]*$"));
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Consumes one line of a name=value listing per call, with name, list and
        /// possibleAttributes carried between calls by ref. A line without a leading tab opens a
        /// new name, taken as the trimmed text before =. A tab line adds its text, with every tab
        /// removed, to the current list. An empty line stores the current name. Example: PRINT=,
        /// \tON, \tOFF, then an empty line gives PRINT mapped to ON and OFF.
        /// </summary>
        private static void InitPossibleAttribute(string attr, ref string name, ref List<string> list, ref Dictionary<string, List<string>> possibleAttributes)
        {
            if (string.IsNullOrEmpty(attr))
            {
                // This flush leaves name and list as they are. Another empty line, or a following
                // name, would Add the same key again and throw ArgumentException.
                if (name != null)
                {
                    possibleAttributes.Add(name, list);
                }
                return;
            }
            if (!attr.StartsWith("\t"))
            {
                if (name == null)
                {
                    // For the first name, the caller's list is kept, so it must be empty on entry;
                    // only later names start a new list.
                    name = attr.Split('=')[0].Trim();
                }
                else
                {
                    // A new name first stores the previous name with its list, then starts a fresh
                    // list for itself.
                    possibleAttributes.Add(name, list);
                    name = attr.Split('=')[0].Trim();
                    list = new List<string>();
                }
            }
            else
            {
                // Regex.Replace removes every tab, including any inside the value, not just the
                // leading one.
                list.Add(Regex.Replace(attr, "[\t]", string.Empty));
            }
        }
        #endregion

        #region 打印机设定相关
        /// <summary>
        /// 获取打印机设定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string GetPrinterSetting(IPrinter printer, string key)
        {
            // Looks up the PrinterSetting category under the printer ID converted to text. Returns
            // null when there is no entry, no Info dictionary, or no such key; callers treat null
            // and empty text alike.
            var printerId = printer.GetPrinterID();
            var setting = SettingFactory.GetInstance().GetComponent().GetNormalSetting("PrinterSetting", Convert.ToString(printerId));
            if (setting == null || setting.Info == null)
            {
                return null;
            }
            if (!setting.Info.ContainsKey(key))
            {
                return null;
            }
            return setting.Info[key];
        }
        /// <summary>
        /// 保存打印机设定
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private static void SavePrinterSetting(IPrinter printer, string key, string value)
        {
            var printerId = printer.GetPrinterID();
            // Writes a SettingInfo keyed by printer ID whose Info holds only this one key and
            // value.
            SettingFactory.GetInstance().GetComponent().SetNormalSetting("PrinterSetting", new SettingInfo()
            {
                Key = Convert.ToString(printerId),
                Info = new Dictionary<string, string>(){
                { key,value}}
            });
        }
        /// <summary>
        ///  解密
        /// </summary>
        /// <param name="bytes">要解密的byte流</param>
        /// <returns></returns>
        private static byte[] DecryptedData(byte[] bytes)
        {
            // Every output byte is the XOR of an input pair, so the result is half as long and a
            // trailing odd byte is ignored. Example: input 0x03 0x41 0x10 0x11 gives 0x42 0x01.
            var byteResult = new byte[bytes.Length / 2];
            int i = 0;
            int j = 0;
            for (; i < bytes.Length; i++)
            {
                // Acts only at odd indexes, pairing each byte with the one before it.
                if (i % 2 != 0)
                    byteResult[j++] = (byte)(bytes[i - 1] ^ bytes[i]);
            }
            return byteResult;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="printer">被解密的打印机</param>
        /// <returns>解密的密码</returns>
        public String DecryptedData(IPrinter printer)
        {
            const string category = "PrinterSetting";
            var key = printer.GetPrinterID().ToString(CultureInfo.InvariantCulture);
            var setting = SettingFactory.GetInstance().GetComponent().GetNormalSetting(category, key);
            // Needs a non-empty devicepassword entry. If the setting exists but its Info is null,
            // ContainsKey throws NullReferenceException, unlike the null check in
            // GetPrinterSetting.
            if (setting != null && setting.Info.ContainsKey("devicepassword") && !String.IsNullOrEmpty(setting.Info["devicepassword"]))
            {
                var tempPassword = setting.Info["devicepassword"];
                if (String.IsNullOrEmpty(tempPassword))
                {
                    return string.Empty;
                }
                var xml = new XmlDocument();
                xml.XmlResolver = null;
                // The stored text must be an XML document whose root element's inner text is the
                // encoded password. Malformed XML throws XmlException.
                xml.Load(new StringReader(tempPassword));
                if (xml.DocumentElement != null)
                {
                    // Encoding.Default converts the text to bytes and the XOR result back to a
                    // string, so both steps depend on the system's default encoding.
                    return (Encoding.Default.GetString(DecryptedData(Encoding.Default.GetBytes(xml.DocumentElement.InnerText))));
                }
            }
            // Returns an empty string when no usable password is stored.
            return string.Empty;
        }

        #endregion

        #region FxpinxAttribute

        /// <summary>
        /// Reads only the cached masks and never contacts the device. It returns an empty list
        /// until GetPinPossibleAttributes has stored both keys.
        /// </summary>
        public List<Attribute> GetPinPossibleAttributesFromDB(IPrinter printer)
        {
            var attr = GetPrinterSetting(printer,"fxPinAttributes1");
            var attr2 = GetPrinterSetting(printer, "fxPinAttributes2");
            if(string.IsNullOrEmpty(attr)||string.IsNullOrEmpty(attr2))
            {
                return new List<Attribute>();
            }
            return FxPrinterAttributesToCommon(uint.Parse(attr), uint.Parse(attr2));
        }

        /// <summary>
        /// These DB getters return new empty lists without any lookup.
        /// </summary>
        public List<Attribute> GetCapmHostNamePossibleAttributesDB(IPrinter printer)
        {
            return new List<Attribute>();
        }

        public List<Attribute> GetCapmDocumentPossibleAttributesDB(IPrinter printer)
        {
            return new List<Attribute>();
        }

        public List<Attribute> GetCapmApplicationPossibleAttributesDB(IPrinter printer)
        {
            return new List<Attribute>();
        }



        #endregion

        #region 批量操作相关

        #region 添加相关
        /// <summary>
        /// 批量添加认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="pinId">Pin的Id</param>
        /// <returns>Pin的对象</returns>
        public List<Pin> AddPin(IComPjlSender sender, IPrinter printer, List<string> pinId)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            var pins = new List<Pin>();
            // Each ID is handled on its own. A GaiaException skips that ID silently, and a result
            // code other than 1 also leaves it out, so the list holds only PINs that were created.
            // Non-numeric text throws FormatException from Convert.ToUInt32, which is not caught
            // and ends the whole batch.
            foreach (var item in pinId)
            {
                try
                {
                    uint b = 0;
                    if (ConclusionWebPw(printer))
                    {
                        b = FxManager.AddFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(item), 0, 0, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        b = FxManager.AddFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(item), 0, 0, DecryptedData(printer));
                    }

                    if (b == 1)
                    {
                        // Possible attributes are read per created PIN; after the first, they come
                        // from the settings cache.
                        var attrs = GetPinPossibleAttributes(printer);
                        var pin = new Pin(item, printer.GetBasicProperty("IP")) { attributes = attrs };
                        pins.Add(pin);
                    }

                    }
                    catch (GaiaException)
                { }
            }
            // An empty pinId list yields an empty list. The result gives no sign of which IDs
            // failed.
            return pins;
        }
        /// <summary>
        /// 批量添加登录名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmLoginName"></param>
        /// <returns></returns>
        public List<CapmLoginName> AddCapmLoginName(IComPjlSender sender, IPrinter printer, List<string> capmLoginName)
        {
            return new List<CapmLoginName>();
        }
        /// <summary>
        /// 批量添加应用名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmApplication"></param>
        /// <returns></returns>
        public List<CapmApplication> AddCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplication)
        {
            return new List<CapmApplication>();
        }
        /// <summary>
        /// 批量添加文档名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmDocument"></param>
        /// <returns></returns>
        public List<CapmDocument> AddCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocument)
        {
            return new List<CapmDocument>();
        }
        /// <summary>
        /// 批量添加用户名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="hostName"></param>
        /// <returns></returns>
        public List<CapmHostName> AddCapmHostName(IComPjlSender sender, IPrinter printer, List<string> hostName)
        {
            return new List<CapmHostName>();
        }
        #endregion

        #region 获取相关
        /// <summary>
        /// 批量获取pin
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="pinId"></param>
        /// <returns></returns>
        public List<Pin> GetPin(IComPjlSender sender, IPrinter printer, List<string> pinId)
        {
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            var pinlist = new List<Pin>();
            // Runs the same merge as the single GetPin, once per ID. IDs that raise GaiaException
            // are left out, so the result can be shorter than pinId without saying which ones
            // failed.
            foreach (var item in pinId)
            {
                try
                {
                    // Fetched inside the loop so that each PIN gets freshly built attribute
                    // objects. With one shared list, the ON values set below, and the appended
                    // objects themselves, would be shared between PINs.
                    var snmpFxAttrs = GetPinPossibleAttributes(printer);
                    uint attrNum;
                    uint attrNum2;
                    if (ConclusionWebPw(printer))
                    {
                        FxManager.GetFxPinAttribute(printer.GetBasicProperty("IP"), Convert.ToUInt32(item), out attrNum, out attrNum2, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        FxManager.GetFxPinAttribute(printer.GetBasicProperty("IP"), Convert.ToUInt32(item), out attrNum, out attrNum2, DecryptedData(printer));
                    }
                    var attrs = FxPinAttributesToCommon(attrNum, attrNum2);
                    foreach (var item1 in snmpFxAttrs)
                    {
                        bool found = false;
                        foreach (var item2 in attrs)
                        {
                            if (item2.Name == item1.Name)
                            {
                                item2.PossibleValues = item1.PossibleValues;
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            item1.Value = "ON";
                            attrs.Add(item1);
                        }
                    }
                    var pin = new Pin(item, printer.GetBasicProperty("IP")) { attributes = attrs };
                    pinlist.Add(pin);
                }
                catch (GaiaException)
                { }
            }
            return pinlist;
        }
        /// <summary>
        /// 批量获取登录名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmLoginName"></param>
        /// <returns></returns>
        public List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer, List<string> capmLoginName)
        {
            return new List<CapmLoginName>();
        }

        /// <summary>
        /// 批量获取应用名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmApplication"></param>
        /// <returns></returns>
        public List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplication)
        {
            return new List<CapmApplication>();
        }
        /// <summary>
        /// 批量获取文档名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmDocument"></param>
        /// <returns></returns>
        public List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocument)
        {
            return new List<CapmDocument>();
        }

        /// <summary>
        /// 批量获取用户名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmHostName"></param>
        /// <returns></returns>
        public List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer, List<string> capmHostName)
        {
            return new List<CapmHostName>();
        }
        #endregion

        #region 保存属性相关
        /// <summary>
        ///批量Pin保存信息
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="pinList"></param>
        public List<KeyValuePair<string, string>> SavePin(IComPjlSender sender, IPrinter printer, List<Pin> pinList)
        {
            // Returns null when every PIN was saved. Otherwise it returns (PIN ID, error message)
            // pairs for the PINs whose save raised GaiaException. Other exceptions, such as a
            // non-numeric ID, end the loop.
            var rs = new List<KeyValuePair<string, string>>();
            var factory = ComApiFactory.GetInstance();
            var interfaces = factory.GetComponent();
            var FxManager = interfaces.GetFxManager();
            foreach (var item in pinList)
            {
                try
                {
                    // AttributeCheck runs first and changes the Pin's attribute objects in place,
                    // so the caller's Pin objects show the adjusted values after the call.
                    AttributeCheck(item);
                    uint attr, attr2;
                    CommonAttributesToFx(item.attributes, out attr, out attr2);
                    var pinId = item.GetId();
                    if (ConclusionWebPw(printer))
                    {
                        FxManager.SetFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), attr, attr2, printer.GetBasicProperty("WebPassword"));
                    }
                    else
                    {
                        FxManager.SetFxPin(printer.GetBasicProperty("IP"), Convert.ToUInt32(pinId), attr, attr2, DecryptedData(printer));
                    }
                }
                catch (GaiaException ex)
                {
                    rs.Add(new KeyValuePair<string, string>(item.GetId(), ex.GetErrorMsg()));
                }
            }
            if (rs.Count == 0)
                return null;
            return rs;
        }

        /// <summary>
        /// A feature that is OFF may not keep its colour counterpart ON. PCPRN OFF turns an ON
        /// PCPRNCOL OFF, PRINT OFF does the same for COLOR, SCANTOPRN for SCANTOPRNCOL, and
        /// USBMEMORYTOPRN for USBMEMORYTOPRNCOL. MONO is left alone. Example: PRINT=OFF with
        /// COLOR=ON becomes COLOR=OFF, and CommonAttributesToFx then yields attr 0x1|0x2 = 0x3.
        /// </summary>
        private void AttributeCheck(Pin pinId)
        {
            bool PCPRN = false;
            bool PRINT = false;
            bool SCANTOPRN = false;
            bool USBMEMORYTOPRN = false;
            // The first pass only records which base features are OFF, so the order of attributes
            // in the list does not affect the result. A null attributes list throws
            // NullReferenceException here.
            foreach (var item in pinId.attributes)
            {
                if (item.Name == "PCPRN" && item.Value == "OFF")
                {
                    PCPRN = true;
                }
                if (item.Name == "PRINT" && item.Value == "OFF")
                {
                    PRINT = true;
                }
                if (item.Name == "SCANTOPRN" && item.Value == "OFF")
                {
                    SCANTOPRN = true;
                }
                if (item.Name == "USBMEMORYTOPRN" && item.Value == "OFF")
                {
                    USBMEMORYTOPRN = true;
                }
            }
            //前台黑白有效
            if (PCPRN)
            {
                foreach (var item in pinId.attributes.Where(attribute => attribute.Name == "PCPRNCOL"))
                {
                    if (item.Value == "ON")
                    {
                        item.Value = "OFF";
                        // Only the first ON entry with that name is changed, and later duplicates
                        // keep their value; the three blocks below follow the same rule.
                        break;
                    }
                }
            }
            //显示彩色有效
            if (PRINT)
            {
                foreach (var item in pinId.attributes.Where(attribute => attribute.Name == "COLOR"))
                {
                    if (item.Value == "ON")
                    {
                        item.Value = "OFF";
                        break;
                    }
                }
            }
            //扫描有效彩色
            if (SCANTOPRN)
            {
                foreach (var item in pinId.attributes.Where(attribute => attribute.Name == "SCANTOPRNCOL"))
                {
                    if (item.Value == "ON")
                    {
                        item.Value = "OFF";
                        break;
                    }
                }
            }
            //USB打印彩色有效
            if (USBMEMORYTOPRN)
            {
                foreach (var item in pinId.attributes.Where(attribute => attribute.Name == "USBMEMORYTOPRNCOL"))
                {
                    if (item.Value == "ON")
                    {
                        item.Value = "OFF";
                        break;
                    }
                }
            }
        }
        /// <summary>
        ///  保存登录名信息
        /// </summary>
        /// <param name="capmLoginNameList"></param>
        /// <param name="printer"></param>
        public List<KeyValuePair<string, string>> SaveCapmLoginName(IComPjlSender sender, IPrinter printer, List<CapmLoginName> capmLoginNameList)
        {
            return new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        ///保存应用名信息
        /// </summary>
        /// <param name="capmApplicatonList"></param>
        /// <param name="printer"></param>
        public List<KeyValuePair<string, string>> SaveCapmApplication(IComPjlSender sender, IPrinter printer, List<CapmApplication> capmApplicatonList)
        {
            return new List<KeyValuePair<string, string>>();

        }

        /// <summary>
        /// 保存文档名信息
        /// </summary>
        /// <param name="capmDocumentList"></param>
        /// <param name="printer"></param>
        public List<KeyValuePair<string, string>> SaveCapmDocument(IComPjlSender sender, IPrinter printer, List<CapmDocument> capmDocumentList)
        {
            return new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        ///保存用户名信息
        /// </summary>
        /// <param name="capmHostNameList"></param>
        /// <param name="printer"></param>
        public List<KeyValuePair<string, string>> SaveCapmHostName(IComPjlSender sender, IPrinter printer, List<CapmHostName> capmHostNameList)
        {
            return new List<KeyValuePair<string, string>>();

        }
        #endregion

        #region 删除相关
        /// <summary>
        /// 批量删除指纹
        /// </summary>
        /// <param name="printer">待删指纹的打印机</param>
        /// <param name="pinList">指纹列表</param>
        public List<KeyValuePair<string, string>> DeletePin(IComPjlSender sender, IPrinter printer, List<string> pinList)
        {
            var rs = new List<KeyValuePair<string, string>>();
            // Each ID is parsed outside the try, so non-numeric or negative text throws and stops
            // the batch. A GaiaException for an ID is collected as (ID, message) instead. Returns
            // null when nothing failed.
            foreach (var item in pinList)
            {
                var pinId = Convert.ToUInt32(item);
                var factory = ComApiFactory.GetInstance();
                var interfaces = factory.GetComponent();
                var FxManager = interfaces.GetFxManager();
                try
                {
                    // An ID of 0 deletes every PIN through DeleteAllPin(printer). IDs after it in
                    // the list are still processed one by one, and any GaiaException they raise is
                    // recorded.
                    if (pinId == 0) DeleteAllPin(printer);
                    else
                    {
                        if (ConclusionWebPw(printer))
                        {
                            FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, printer.GetBasicProperty("WebPassword"));
                        }
                        else
                        {
                            FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, DecryptedData(printer));
                        }
                    }
                }
                catch (GaiaException ex)
                {
                    rs.Add(new KeyValuePair<string, string>(item, ex.GetErrorMsg()));
                }
            }
            if (rs.Count == 0)
                return null;
            return rs;
        }
        /// <summary>
        /// 删除认证信息
        /// </summary>
        /// <param name="printer">指定打印机</param>
        /// <param name="pinList">指定要删除Pin的Id</param>
        public List<KeyValuePair<string, string>> DeletePin(IPrinter printer, List<string> pinList)
        {
            var rs = new List<KeyValuePair<string, string>>();
            // Same per-ID parsing, 0 handling and error collection as the sender overload above.
            foreach (var item in pinList)
            {
                var pinId = Convert.ToUInt32(item);
                var factory = ComApiFactory.GetInstance();
                var interfaces = factory.GetComponent();
                var FxManager = interfaces.GetFxManager();
                try
                {
                    if (pinId == 0) DeleteAllPin(printer);
                    else
                    {
                        if (ConclusionWebPw(printer))
                        {
                            FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, printer.GetBasicProperty("WebPassword"));
                        }
                        else
                        {
                            FxManager.DeleteFxPin(printer.GetBasicProperty("IP"), pinId, DecryptedData(printer));
                        }
                    }
                }
                catch (GaiaException ex)
                {
                    rs.Add(new KeyValuePair<string, string>(item, ex.GetErrorMsg()));
                }
            }
            if (rs.Count == 0)
                return null;
            return rs;
        }

        /// <summary>
        ///删除登录名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmLoginNameList"></param>
        public List<KeyValuePair<string, string>> DeleteCapmLoginName(IComPjlSender sender, IPrinter printer, List<string> capmLoginNameList)
        {
            // Returns a new empty list without contacting the printer. Callers should note that
            // this empty list differs from the null the PIN batch methods return when all succeed.
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// 删除应用名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmApplicationList"></param>
        public List<KeyValuePair<string, string>> DeleteCapmApplication(IComPjlSender sender, IPrinter printer, List<string> capmApplicationList)
        {
            return new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        ///  删除文档名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmDocumentList"></param>
        public List<KeyValuePair<string, string>> DeleteCapmDocument(IComPjlSender sender, IPrinter printer, List<string> capmDocumentList)
        {
            return new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// 删除用户名
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="capmHostNameList"></param>
        public List<KeyValuePair<string, string>> DeleteCapmHostName(IComPjlSender sender, IPrinter printer, List<string> capmHostNameList)
        {
            return new List<KeyValuePair<string, string>>();
        }
        #endregion
        #endregion

        #region rapid设定相关
        /// <summary>
        /// 是否有密码
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        private bool ConclusionWebPw(IPrinter printer)
        {
            // Any non-empty WebPassword basic property wins over the stored device password, even
            // if it is only whitespace.
            var webPassword = printer.GetBasicProperty("WebPassword");
            if (!string.IsNullOrEmpty(webPassword))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Pjl相关
        /// <summary>
        /// PJL相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string PjlDinquire(IComPjlSender sender, IPrinter printer, string key)
        {
            // Clears sender, then sends the inquire template with key as format argument 0. An
            // empty reply raises JA_WSCONNECTERR, while a reply containing FAILED returns null
            // instead of throwing.
            sender.ResetResponse();
            var response = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(pjlDinquireCommand, key));
            if (string.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            response = TryParseMaxCountResultToStr(response);
            return response;
        }
        /// <summary>
        /// PJL相关
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string PjlDinquire(IPrinter printer, string key)
        {
            // Same formatting and reply handling as the sender overload, sent by IP without a
            // sender.
            var response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(pjlDinquireCommand, key));
            if (string.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
            response = TryParseMaxCountResultToStr(response);
            return response;
        }
        /// <summary>
        /// PJL相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        public void PjlDefault(IComPjlSender sender, IPrinter printer, string key,string value)
        {
            sender.ResetResponse();
            // key and value are format arguments 0 and 1. The reply is checked only for being
            // non-empty and is not parsed, so any returned text counts as success.
            var response = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(pjlDefaultCommand,key,value),false);
            if (string.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
        }
        /// <summary>
        /// PJL相关
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="key"></param>
        public void PjlDefault(IPrinter printer, string key, string value)
        {
            // Same command and check as the sender overload, sent by IP without a sender.
            var response = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(pjlDefaultCommand, key, value),false);
            if (string.IsNullOrEmpty(response))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.ConnectErr, GaiaLevel.WarningLvl);
            }
        }
        #endregion
    }
}
