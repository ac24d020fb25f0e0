/*
 * Maps the mail server settings between the Gui and Biz models in both directions. The settings
 * cover SMTP sending, POP receiving, the Collect* lookup fields and a set of selection, save and
 * display options. Each method builds a fresh target object in one initializer and assigns every
 * listed property straight across, so the two property lists must be kept in step. A property
 * added to one list but not the other is lost on a round trip. Only the sender address changes its
 * name between the two layers.
 */
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    /// <summary>
    /// メールサーバーモデル拡張クラス
    /// </summary>
    public static class MailServerModelEx
    {
        /// <summary>
        /// Bizの方へ変換する
        /// </summary>
        /// <param name="obj">Guiの値</param>
        /// <returns>Bizの値</returns>
        public static Biz.Models.MailServerModel ToBizMailServerModel(this Gui.Models.MailServerModel obj)
        {
            // The Gui FromMailAddress becomes the Biz MailAddress; all other properties keep their
            // names. Values are assigned as they are, passwords included, with no conversion or
            // validation. A null obj throws NullReferenceException at the first read.
            Biz.Models.MailServerModel model = new Biz.Models.MailServerModel()
            {
                MailAddress=obj.FromMailAddress,
                MailName=obj.MailName,
                SmtpServerAddress=obj.SmtpServerAddress,
                SmtpPort=obj.SmtpPort,
                SmtpServerUserName=obj.SmtpServerUserName,
                SmtpServerPassword=obj.SmtpServerPassword,
                SmtpRetryTimes=obj.SmtpRetryTimes,
                IsSmtpTLSSSLSupport=obj.IsSmtpTLSSSLSupport,
                IsSmtpCRAMMD5Support=obj.IsSmtpCRAMMD5Support,
                SmtpTestAddressee=obj.SmtpTestAddressee,
                SmtpTestResult=obj.SmtpTestResult,
                PopServerAddress=obj.PopServerAddress,
                PopPort=obj.PopPort,
                PopServerUserName=obj.PopServerUserName,
                PopServerPassword=obj.PopServerPassword,
                PopReceiveInterval=obj.PopReceiveInterval,
                IsPopTLSSSLSupport=obj.IsPopTLSSSLSupport,
                IsPopAPOPSupport=obj.IsPopAPOPSupport,
                CollectCurrentUser=obj.CollectCurrentUser,
                CollectDomainName=obj.CollectDomainName,
                CollectLogonName=obj.CollectLogonName,
                CollectPassword=obj.CollectPassword,
                CollectPort=obj.CollectPort,
                CollectBaseDN=obj.CollectBaseDN,
                CollectSerachUserFlag=obj.CollectSerachUserFlag,
                 SelKeys = obj.SelKeys,
                 SaveMode = obj.SaveMode,
                 ShowItems = obj.ShowItems,
                 UnShowItems = obj.UnShowItems,
                 MailAuth =obj.MailAuth
            };
            // The result is a new Biz instance; obj is only read.
            return model;
        }

        /// <summary>
        /// Guiの方へ変換する
        /// </summary>
        /// <param name="obj">Bizの値</param>
        /// <returns>Guiの値</returns>
        public static Gui.Models.MailServerModel ToGuiMailServerModel(this Biz.Models.MailServerModel obj)
        {
            // Reverse mapping: Biz MailAddress goes back into Gui FromMailAddress, so Gui to Biz
            // to Gui returns the same sender address. The property list matches the Biz conversion
            // one for one, down to SelKeys, SaveMode, ShowItems, UnShowItems and MailAuth at the
            // end.
            Gui.Models.MailServerModel model = new Gui.Models.MailServerModel()
            {
                FromMailAddress = obj.MailAddress,
                MailName = obj.MailName,
                SmtpServerAddress = obj.SmtpServerAddress,
                SmtpPort = obj.SmtpPort,
                SmtpServerUserName = obj.SmtpServerUserName,
                SmtpServerPassword = obj.SmtpServerPassword,
                SmtpRetryTimes = obj.SmtpRetryTimes,
                IsSmtpTLSSSLSupport = obj.IsSmtpTLSSSLSupport,
                IsSmtpCRAMMD5Support = obj.IsSmtpCRAMMD5Support,
                SmtpTestAddressee = obj.SmtpTestAddressee,
                SmtpTestResult = obj.SmtpTestResult,
                PopServerAddress = obj.PopServerAddress,
                PopPort = obj.PopPort,
                PopServerUserName = obj.PopServerUserName,
                PopServerPassword = obj.PopServerPassword,
                PopReceiveInterval = obj.PopReceiveInterval,
                IsPopTLSSSLSupport = obj.IsPopTLSSSLSupport,
                IsPopAPOPSupport = obj.IsPopAPOPSupport,
                CollectCurrentUser = obj.CollectCurrentUser,
                CollectDomainName = obj.CollectDomainName,
                CollectLogonName = obj.CollectLogonName,
                CollectPassword = obj.CollectPassword,
                CollectPort = obj.CollectPort,
                CollectBaseDN = obj.CollectBaseDN,
                CollectSerachUserFlag = obj.CollectSerachUserFlag,
                SelKeys = obj.SelKeys,
                SaveMode = obj.SaveMode,
                ShowItems = obj.ShowItems,
                UnShowItems = obj.UnShowItems,
                MailAuth = obj.MailAuth
            };
            // The result is a new Gui instance; obj is only read.
            return model;
        }
    }
}
