/*
 * Reads the upper limit from the target printer through PrinterEx.GetKakinNumMaxName and caches it
 * in the inherited upperLimit field, opening the printer connection just for that read and closing
 * it afterward. The constructor stores the given printer in the inherited printer field that this
 * read uses.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	public class NamePinManager : RestrictionManager
	{
        /// <summary>
        /// 上限値取得
        /// </summary>
        public override	int	GetUpperLimit()
		{
            // Zero means the limit has not been read yet, so a printer that reports zero is
            // queried again on every call.
            if (upperLimit == 0)
            {
                string err = printer.Connect();
                // Connect returns an empty string on success; any other text becomes the message
                // of the exception thrown below.
                if (string.Empty.Equals(err))
                {
                    try
                    {
                        upperLimit = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.GetKakinNumMaxName(Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception e)
                    {
                        // プリンタ切断
                        printer.Disconnect();
                        // Disconnect has already run here, so the connection is closed on both
                        // failure paths; a GaiaException is rethrown unchanged and any other error
                        // is wrapped as UNEXPECTED_ERROR.
                        if (e is GaiaException)
                        {
                            throw;
                        }
                        // その他のエラー
                        throw new GaiaException("AccessControl GetUpperLimit Failed", GaiaError.UNEXPECTED_ERROR, GaiaLevel.ERROR);
                    }
                    // プリンタ切断
                    printer.Disconnect();
                }
                else
                {
                    // 接続失敗の場合
                    throw new GaiaException(err);
                }
            }

            return upperLimit;
        }

        public override List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            return null;
        }

        /// <summary>
        /// 名前登録取得
        /// </summary>
        public override List<AccessRestriction> AcquireList()
        {
            return null;
        }

        /// <summary>
        /// 名前登録削除
        /// </summary>
        public override void DeleteList(List<AccessRestriction> arList)
        {
        }

        /// <summary>
        /// 名前登録新規
        /// </summary>
        public override void AddList(List<AccessRestriction> arList)
        {
        }

        /// <summary>
        /// 名前登録更新
        /// </summary>
        public override void ModifyList(List<AccessRestriction> arList)
        {
        }

        public NamePinManager(TargetPrinter prn)
            : base(prn)
        {
            // A null printer leaves the printer field as the base constructor set it.
            if (null != prn)
            {
                this.printer = prn;
            }
        }

	}
}
