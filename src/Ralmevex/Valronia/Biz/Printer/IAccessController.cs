using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Printer {
    /// <summary>
    /// プリンタアクセス制御機能。
    /// </summary>
    public interface IAccessController {
        /// <summary>
        /// 取得可能なPin属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetPinPossibleAttributes(IPrinter printer);

        /// <summary>
        /// 取得可能なPin属性を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetPinPossibleAttributes(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 取得可能なCapmLoginName属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmLoginNamePossibleAttributes(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmLoginName属性を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmLoginNamePossibleAttributes(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 取得可能なCapmApplication属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmApplicationPossibleAttributes(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmApplication属性を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmApplicationPossibleAttributes(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 取得可能なCapmHostName属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmHostNamePossibleAttributes(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmHostName属性を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmHostNamePossibleAttributes(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 取得可能なCapmDocument属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmDocumentPossibleAttributes(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmDocument属性を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmDocumentPossibleAttributes(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 新規作成したCapmApplicationを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmApplicationName">CapmApplication名</param>
        /// <returns>CapmApplications内の要素</returns>
        CapmApplication AddCapmApplication(IPrinter printer, String capmApplicationName);

        /// <summary>
        /// 新規作成したCapmDocumentを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmDocumentName">CapmDocument名</param>
        /// <returns>CapmDocuments内の要素</returns>
        CapmDocument AddCapmDocument(IPrinter printer, String capmDocumentName);

        /// <summary>
        /// 新規作成したCapmHostNameを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmHostName">CapmHostName</param>
        /// <returns>CapmHostNames内の要素</returns>
        CapmHostName AddCapmHostName(IPrinter printer, String capmHostName);

        /// <summary>
        /// 新規作成したCapmLoginNameを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmLoginName">CapmLoginName</param>
        /// <returns>CapmLoginNames内の要素</returns>
        CapmLoginName AddCapmLoginName(IPrinter printer, String capmLoginName);
        
        /// <summary>
        /// 新規作成したPinを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="pinId">Pin_ID</param>
        /// <returns>Pins内の要素</returns>
        Pin AddPin(IPrinter printer, String pinId);
        
        /// <summary>
        /// CapmApplicationを取得します。
        /// </summary> 
        /// <param name="printer">プリンタ</param>
        /// <param name="capmApplicationName">CapmApplication名</param>
        /// <returns>CapmApplications内の要素</returns>
        CapmApplication GetCapmApplication(IPrinter printer, String capmApplicationName);

        /// <summary>
        /// CapmDocumentを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmDocumentName">CapmDocument名</param>
        /// <returns>CapmDocuments内の要素</returns>
        CapmDocument GetCapmDocument(IPrinter printer, String capmDocumentName);
        
        /// <summary>
        /// CapmHostNameを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmHostName">CapmHostName</param>
        /// <returns>CapmHostNames内の要素</returns>
        CapmHostName GetCapmHostName(IPrinter printer, String capmHostName);

        /// <summary>
        /// CapmLoginNameを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmLoginName">CapmLoginName</param>
        /// <returns>CapmLoginNames内の要素</returns>
        CapmLoginName GetCapmLoginName(IPrinter printer, String capmLoginName);
        
        /// <summary>
        /// Pinを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="pinId">Pin_ID</param>
        /// <returns>Pins内の要素</returns> 
        Pin GetPin(IPrinter printer, String pinId);

        /// <summary>
        /// CapmApplicationを全て取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmApplications内の要素</returns>
        List<CapmApplication> GetCapmApplication(IPrinter printer);

        /// <summary>
        /// CapmApplicationを全て取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmApplications内の要素</returns>
        List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmDocumentを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmDocuments内の要素</returns>
        List<CapmDocument> GetCapmDocument(IPrinter printer);

        /// <summary>
        /// CapmDocumentを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmDocuments内の要素</returns>
        List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmHostNameを全て取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmHostNames内の要素</returns>
        List<CapmHostName> GetCapmHostName(IPrinter printer);

        /// <summary>
        /// CapmHostNameを全て取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmHostNames内の要素</returns>
        List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// CapmLoginNameを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmLoginNames内の要素</returns>
        List<CapmLoginName> GetCapmLoginName(IPrinter printer);
        
        /// <summary>
        /// CapmLoginNameを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmLoginNames内の要素</returns>
        List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// Pinを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>Pins内の要素</returns>
        List<Pin> GetPin(IPrinter printer);

        /// <summary>
        /// Pinを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>Pins内の要素</returns>
        List<Pin> GetPin(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// Pin割り当てリストを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>PinとNameの対応リスト</returns>
        List<KeyValuePair<String, String>> GetNamePinList(IPrinter printer);

        /// <summary>
        /// Pin割り当てリストを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>PinとNameの対応リスト</returns>
        List<KeyValuePair<String, String>> GetNamePinList(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// Pin割り当てリストにPinとNameをセットして登録します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="namePins">Nameに登録するPinのリスト</param>
        /// <returns>Pin割り当てリスト</returns>
        List<KeyValuePair<String, String>> SetNamePin(IPrinter printer, List<KeyValuePair<String, String>> namePins);

        /// <summary>
        /// Pin割り当てリストにPinとNameをセットして登録します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="namePins">Nameに登録するPinのリスト</param>
        /// <returns>Pin割り当てリスト</returns>
        List<KeyValuePair<String, String>> SetNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<String, String>> namePins);

        /// <summary>
        /// Pin割り当てリストを初期化して登録します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void ResetNamePin(IPrinter printer);

        /// <summary>
        /// Pin割り当てリストを初期化して登録します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void ResetNamePin(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// Pin割り当てリストから指定されたPinの割り当てを解除して登録します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="namePin">割り当て解除するPin</param>
        /// <returns>Pin割り当てリスト</returns>
        List<KeyValuePair<String, String>> DeleteNamePin(IPrinter printer, List<KeyValuePair<String, String>> namePin);

        /// <summary>
        /// Pin割り当てリストから指定されたPinの割り当てを解除して登録します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="namePin">割り当て解除するPin</param>
        /// <returns>Pin割り当てリスト</returns>
        List<KeyValuePair<String, String>> DeleteNamePin(IComPjlSender sender, IPrinter printer, List<KeyValuePair<String, String>> namePin);

        /// <summary>
        /// Pinの最大個数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>Pin個数</returns>
        int GetPinMaxCount(IPrinter printer);

        /// <summary>
        /// Pinの最大個数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>Pin個数</returns>
        int GetPinMaxCount(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmApplicationの最大個数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmApplication個数</returns>
        int GetCapmApplicationMaxCount(IPrinter printer);

        /// <summary>
        /// CapmApplicationの最大個数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmApplication個数</returns>
        int GetCapmApplicationMaxCount(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmDocumentの最大個数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmDocument個数</returns>
        int GetCapmDocumentMaxCount(IPrinter printer);

        /// <summary>
        /// CapmDocumentの最大個数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmDocument個数</returns>
        int GetCapmDocumentMaxCount(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmHostNameの最大個数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmHostName個数</returns>
        int GetCapmHostNameMaxCount(IPrinter printer);

        /// <summary>
        /// CapmHostNameの最大個数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmHostName個数</returns>
        int GetCapmHostNameMaxCount(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// CapmLoginNameの最大個数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmLoginName個数</returns>
        int GetCapmLoginNameMaxCount(IPrinter printer);

        /// <summary>
        /// CapmLoginNameの最大個数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>CapmLoginName個数</returns>
        int GetCapmLoginNameMaxCount(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// Kakinバージョンを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>バージョン</returns>
        string GetKakinVersion(IPrinter printer);

        /// <summary>
        /// Kakinバージョンを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>バージョン</returns>
        string GetKakinVersion(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 本体バージョンを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>VELROTRO_SYSTEMバージョン</returns>
        Dictionary<string, string> GetVelrotroSystem(IPrinter printer);

        /// <summary>
        /// 本体バージョンを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>VELROTRO_SYSTEMバージョン</returns>
        Dictionary<string, string> GetVelrotroSystem(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ログ取得専用モードを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>ログ取得専用モード</returns>
        LogMode GetAcquireLogsOnlyMode(IPrinter printer);

        /// <summary>
        /// ログ取得専用モードを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>ログ取得専用モード</returns>
        LogMode GetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ログ取得専用モードを設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ログ取得専用モード設定</param>
        void SetAcquireLogsOnlyMode(IPrinter printer, LogMode mode);

        /// <summary>
        /// ログ取得専用モードを設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ログ取得専用モード設定</param>
        void SetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer, LogMode mode);

        /// <summary>
        /// ログ取得モードを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>ログ取得モード</returns>
        LogMode GetAcquireLogsMode(IPrinter printer);

        /// <summary>
        /// ログ取得モードを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>ログ取得モード</returns>
        LogMode GetAcquireLogsMode(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ログ取得モードを設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ログ取得モード設定</param>
        void SetAcquireLogsMode(IPrinter printer, LogMode mode);

        /// <summary>
        /// ログ取得モードを設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ログ取得モード設定</param>
        void SetAcquireLogsMode(IComPjlSender sender, IPrinter printer, LogMode mode);

        /// <summary>
        /// KakinサーバーIDを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>サーバーID</returns>
        string GetKakinServerId(IPrinter printer);

        /// <summary>
        /// KakinサーバーIDを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>サーバーID</returns>
        string GetKakinServerId(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 印刷ポリシーを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>印刷ポリシー</returns>
        PrintPolicy GetPrintPolicy(IPrinter printer);

        /// <summary>
        /// 印刷ポリシーを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>印刷ポリシー</returns>
        PrintPolicy GetPrintPolicy(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 印刷ポリシーを設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="policy">印刷ポリシー設定</param>
        void SetPrintPolicy(IPrinter printer, PrintPolicy policy);

        /// <summary>
        /// 印刷ポリシーを設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="policy">印刷ポリシー設定</param>
        void SetPrintPolicy(IComPjlSender sender, IPrinter printer, PrintPolicy policy);

        /// <summary>
        /// 認証方式を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>認証方式</returns>
        AuthMode GetDefaultAuthMode(IPrinter printer);

        /// <summary>
        /// 認証方式を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>認証方式</returns>
        AuthMode GetDefaultAuthMode(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 認証方式を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">認証方式設定</param>
        void SetDefaultAuthMode(IPrinter printer, AuthMode mode);

        /// <summary>
        /// 認証方式を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">認証方式設定</param>
        void SetDefaultAuthMode(IComPjlSender sender, IPrinter printer, AuthMode mode);

        /// <summary>
        /// ONブレーク認証モード状態を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>ONブレーク認証モード状態</returns>
        UserAuthMode GetUserAuthMode(IPrinter printer);

        /// <summary>
        /// ONブレーク認証モード状態を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>ONブレーク認証モード状態</returns>
        UserAuthMode GetUserAuthMode(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ONブレーク認証モード状態を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ONブレーク認証モード状態を設定</param>
        void SetUserAuthMode(IPrinter printer, UserAuthMode mode);

        /// <summary>
        /// ONブレーク認証モード状態を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">ONブレーク認証モード状態を設定</param>
        void SetUserAuthMode(IComPjlSender sender, IPrinter printer, UserAuthMode mode);

        /// <summary>
        /// Kakinサーバーにサーバー番号を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="serverId">サーバー番号設定値</param>
        void SetKakinServerId(IPrinter printer, int serverId);

        /// <summary>
        /// Kakinサーバーにサーバー番号を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="serverId">サーバー番号設定値</param>
        void SetKakinServerId(IComPjlSender sender, IPrinter printer, int serverId);

        /// <summary>
        /// ログオーバー時動作モードを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>Kakinログ満杯の動作の設定値</returns>
        LogFullMode GetKakinLogFullMode(IPrinter printer);

        /// <summary>
        /// ログオーバー時動作モードを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>Kakinログ満杯の動作の設定値</returns>
        LogFullMode GetKakinLogFullMode(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ログオーバー時動作モードを設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">Kakinログ満杯の動作の設定値</param>
        void SetKakinLogFullMode(IPrinter printer, LogFullMode mode);

        /// <summary>
        /// ログオーバー時動作モードを設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">Kakinログ満杯の動作の設定値</param>
        void SetKakinLogFullMode(IComPjlSender sender, IPrinter printer, LogFullMode mode);

        /// <summary>
        /// KakinNameの最大数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>Kakin固有の最大値</returns>
        int GetKakinNumMaxName(IPrinter printer);

        /// <summary>
        /// KakinNameの最大数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>Kakin固有の最大値</returns>
        int GetKakinNumMaxName(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// カウンターを返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>LOCKされている時に、間違ったPasswordが入力された回数</returns>
        int GetEditLockCounter(IPrinter printer);

        /// <summary>
        /// カウンターを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>LOCKされている時に、間違ったPasswordが入力された回数</returns>
        int GetEditLockCounter(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// LOCKされている時に、間違ったPasswordが入力された回数を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="counter">カウンタ設定値</param>
        void SetEditLockCounter(IPrinter printer, int counter);

        /// <summary>
        /// LOCKされている時に、間違ったPasswordが入力された回数を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="counter">カウンタ設定値</param>
        void SetEditLockCounter(IComPjlSender sender, IPrinter printer, int counter);

        /// <summary>
        /// 黒用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineBlackDrumLimit(IPrinter printer);

        /// <summary>
        /// 黒用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineBlackDrumLimit(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 黄用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineYellowDrumLimit(IPrinter printer);

        /// <summary>
        /// 黄用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineYellowDrumLimit(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 青用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineCyanDrumLimit(IPrinter printer);

        /// <summary>
        /// 青用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineCyanDrumLimit(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 赤用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineMagentaDrumLimit(IPrinter printer);

        /// <summary>
        /// 赤用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetEngineMagentaDrumLimit(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 無現像回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetClearDrumLimit(IPrinter printer);

        /// <summary>
        /// 無現像回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetClearDrumLimit(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 白用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetWhiteDrumLimit(IPrinter printer);
        
        /// <summary>
        /// 白用ドラムの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetWhiteDrumLimit(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// 無現像色ドットカウンタの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetClearTonerDotCountLimit(IPrinter printer);
        
        /// <summary>
        /// 無現像色ドットカウンタの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetClearTonerDotCountLimit(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// 白用ドットカウンタの限界回転数を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetWhiteTonerDotCountLimit(IPrinter printer);
        
        /// <summary>
        /// 白用ドットカウンタの限界回転数を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>限界回転数</returns>
        string GetWhiteTonerDotCountLimit(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// 1970年1月からプリンタのタイマーがカウントし始めた総経過分をプリンタに設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void SetRelativeTime(IPrinter printer);
        
        /// <summary>
        /// 1970年1月からプリンタのタイマーがカウントし始めた総経過分をプリンタに設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void SetRelativeTime(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ファイルシステム内のファイル情報を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="entry">開始位置</param>
        /// <param name="count">要求数</param>
        /// <returns>該当ファイル情報</returns>
        Dictionary<string, string> GetFsdirlist(IPrinter printer, String name, int entry, int count);

        /// <summary>
        /// ファイルシステム内のファイル情報を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="entry">開始位置</param>
        /// <param name="count">要求数</param>
        /// <returns>該当ファイル情報</returns>
        Dictionary<string, string> GetFsdirlist(IComPjlSender sender, IPrinter printer, String name, int entry, int count);

        /// <summary>
        /// ICカードによるONブレーク認証の動作のオン／オフを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>認証の実行有無</returns>
        String DinquireVelrotroICcardSecondAuthable(IPrinter printer);

        /// <summary>
        /// ICカードによるONブレーク認証の動作のオン／オフを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>認証の実行有無</returns>
        String DinquireVelrotroICcardSecondAuthable(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ジョブフローに使うJavaアプリケーションを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>ジョブフローに使うJavaアプリケーション</returns>
        String DinquireVelrotroJavaFunctionMap(IPrinter printer);

        /// <summary>
        /// ジョブフローに使うJavaアプリケーションを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>ジョブフローに使うJavaアプリケーション</returns>
        String DinquireVelrotroJavaFunctionMap(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ファイルシステム内のファイルの情報を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="offset">ファイルオフセット値</param>
        /// <param name="size">アップロードサイズ値</param>
        /// <returns>該当ファイル情報</returns>
        String FSUpload(IPrinter printer, String name, int offset, int size);

        /// <summary>
        /// ファイルシステム内のファイルの情報を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="offset">ファイルオフセット値</param>
        /// <param name="size">アップロードサイズ値</param>
        /// <returns>該当ファイル情報</returns>
        String FSUpload(IComPjlSender sender, IPrinter printer, String name, int offset, int size);

        /// <summary>
        /// ファイルシステム内にファイルを保存します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="size">保存ファイルのサイズ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="data">保存ファイルデータ</param>
        void FSDownload(IPrinter printer, int size, String name, Byte[] data);

        /// <summary>
        /// ファイルシステム内にファイルを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="size">保存ファイルのサイズ</param>
        /// <param name="name">ファイル名</param>
        /// <param name="data">保存ファイルデータ</param>
        void FSDownload(IComPjlSender sender, IPrinter printer, int size, String name, Byte[] data);

        /// <summary>
        /// ICカードによるONブレーク認証の動作を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">認証の実行有無</param>
        void DefaultVelrotroICcardSecondAuthable(IPrinter printer, String mode);

        /// <summary>
        /// ICカードによるONブレーク認証の動作を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">認証の実行有無</param>
        void DefaultVelrotroICcardSecondAuthable(IComPjlSender sender, IPrinter printer, String mode);

        /// <summary>
        /// プリンタを再起動します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void VelrotroSystemReboot(IPrinter printer);

        /// <summary>
        /// プリンタを再起動します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void VelrotroSystemReboot(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ファイルシステム上にある指定したファイルを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">削除するファイル名</param>
        void FSDelete(IPrinter printer, String name);

        /// <summary>
        /// ファイルシステム上にある指定したファイルを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="name">削除するファイル名</param>
        void FSDelete(IComPjlSender sender, IPrinter printer, String name);

        /// <summary>
        /// NamePw一覧を返します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>NamePw一覧</returns>
        List<KeyValuePair<String, String>> GetNamePwList(IPrinter printer);

        /// <summary>
        /// NamePw一覧を返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>NamePw一覧</returns>
        List<KeyValuePair<String, String>> GetNamePwList(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// NamePw一覧に一覧を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="list">NamePw一覧</param>
        /// <returns>設定後のNamePw一覧</returns>
        List<KeyValuePair<String, String>> SetNamePw(IPrinter printer, List<KeyValuePair<String, String>> list);

        /// <summary>
        /// NamePw一覧に一覧を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="list">NamePw一覧</param>
        /// <returns>設定後のNamePw一覧</returns>
        List<KeyValuePair<String, String>> SetNamePw(IComPjlSender sender, IPrinter printer, List<KeyValuePair<String, String>> list);

        /// <summary>
        /// NamePw一覧に設定した一覧を削除して初期化します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void ResetNamePw(IPrinter printer);

        /// <summary>
        /// NamePw一覧に設定した一覧を削除して初期化します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void ResetNamePw(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// NamePw一覧に設定した一覧を選択し削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="pair">NamePw一覧</param>
        /// <returns>NamePw一覧</returns>
        List<KeyValuePair<String, String>> DeleteNamePw(IPrinter printer, List<KeyValuePair<String, String>> pair);

        /// <summary>
        /// NamePw一覧に設定した一覧を選択し削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="pair">NamePw一覧</param>
        /// <returns>NamePw一覧</returns>
        List<KeyValuePair<String, String>> DeleteNamePw(IComPjlSender sender, IPrinter printer, List<KeyValuePair<String, String>> pair);

        /// <summary>
        /// パスワード認証を行います。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="bytes">PINコード、パスワードバイト配列</param>
        /// <returns>認証結果</returns>
        Boolean CheckPassword(IPrinter printer, Byte[] bytes);

        /// <summary>
        /// パスワード認証を行います。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="bytes">PINコード、パスワードバイト配列</param>
        /// <returns>認証結果</returns>
        Boolean CheckPassword(IComPjlSender sender, IPrinter printer, Byte[] bytes);

        /// <summary>
        /// 寄金システムが識別可能なジョブの最大数を取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>最大数</returns>
        Int32 DinquireNum(IPrinter printer);

        /// <summary>
        /// 寄金システムが識別可能なジョブの最大数を取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>最大数</returns>
        Int32 DinquireNum(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// アクセス制御の初期値を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void SetDefaultAccessControl(IPrinter printer);

        /// <summary>
        /// アクセス制御の初期値を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void SetDefaultAccessControl(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// アクセス制御初期値情報を削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        void DeleteDefaultAccessControl(IPrinter printer);

        /// <summary>
        /// アクセス制御初期値情報を削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        void DeleteDefaultAccessControl(IComPjlSender sender, IPrinter printer);
        
        /// <summary>
        /// CapmLoginNameを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmLoginName">CapmLoginName</param>
        void DeleteCapmLoginName(IPrinter printer, String capmLoginName);

        /// <summary>
        /// CapmDocumentを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmDocumentName">CapmDocument名</param>
        void DeleteCapmDocument(IPrinter printer, String capmDocumentName);

        /// <summary>
        /// HostNameを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmHostName">CapmHostName</param>
        void DeleteCapmHostName(IPrinter printer, String capmHostName);

        /// <summary>
        /// CapmApplicationを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="capmApplicationName">CapmApplication名</param>
        void DeleteCapmApplication(IPrinter printer, String capmApplicationName);
        
        /// <summary>
        /// Idに設定されたPINを削除します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="id">PIN ID情報</param>
        void DeletePin(IPrinter printer, String id);

        /// <summary>
        /// パスワード設定データを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>パスワード設定データ</returns>
        String DecryptedData(IPrinter printer);

        /// <summary>
        /// PINを保存します。
        /// </summary>
        /// <param name="id">PIN ID情報</param>
        /// <param name="attributes">属性リスト</param>
        /// <param name="printer">プリンタ</param>
        void SavePin(String id, ref List<Attribute> attributes, IPrinter printer);

        /// <summary>
        /// CapmApplicationを保存します。
        /// </summary>
        /// <param name="capmApplicationName">CapmApplication名</param>
        /// <param name="attributes">属性リスト</param>
        /// <param name="printer">プリンタ</param>
        void SaveCapmApplication(String capmApplicationName, ref List<Attribute> attributes, IPrinter printer);

        /// <summary>
        /// CapmLoginNameを保存します。
        /// </summary>
        /// <param name="capmLoginName">CapmLoginName</param>
        /// <param name="attributes">属性リスト</param>
        /// <param name="printer">プリンタ</param>
        void SaveCapmLoginName(String capmLoginName, ref List<Attribute> attributes, IPrinter printer);

        /// <summary>
        /// CapmHostNameを保存します。
        /// </summary>
        /// <param name="capmHostName">CapmHostName</param>
        /// <param name="attributes">属性リスト</param>
        /// <param name="printer">プリンタ</param>
        void SaveCapmHostName(String capmHostName, ref List<Attribute> attributes, IPrinter printer);

        /// <summary>
        /// CapmDocumentを保存します。
        /// </summary>
        /// <param name="capmDocumentName">CapmDocument名</param>
        /// <param name="attributes">属性リスト</param>
        /// <param name="printer">プリンタ</param>
        void SaveCapmDocument(String capmDocumentName, ref List<Attribute> attributes, IPrinter printer);

        /// <summary>
        /// CAPM Request被キャプチャーモードを設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">設定値</param>
        /// <returns>設定の成否</returns>
        Boolean SetOpenAPIMode(IPrinter printer, String mode);

        /// <summary>
        /// CAPM Request被キャプチャーモードを設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="mode">設定値</param>
        /// <returns>設定の成否</returns>
        Boolean SetOpenAPIMode(IComPjlSender sender, IPrinter printer, String mode);

        /// <summary>
        /// 指定したキーのデータを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="key">キー名</param>
        /// <returns>データ値</returns>
        String PjlDinquire(IComPjlSender sender, IPrinter printer, String key);

        /// <summary>
        /// 指定したキーのデータを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="key">キー名</param>
        /// <returns>データ値</returns>
        String PjlDinquire(IPrinter printer, String key);

        /// <summary>
        /// 指定したキーに値を設定します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <param name="key">キー名</param>
        /// <param name="value">設定値</param>
        void PjlDefault(IComPjlSender sender, IPrinter printer, String key, String value);

        /// <summary>
        /// 指定したキーに値を設定します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <param name="key">キー名</param>
        /// <param name="value">設定値</param>
        void PjlDefault(IPrinter printer, String key, String value);

        /// <summary>
        /// 指定したキーのデータを取得します。
        /// </summary>
        /// <param name="printer">プリンタ</param>
        /// <returns>指定したキーのデータ</returns>
        String GetVelrotroUser(IPrinter printer);

        /// <summary>
        /// 指定したキーのデータを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ</param>
        /// <returns>指定したキーのデータ</returns>
        String GetVelrotroUser(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// PINを全て削除する
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        void DeleteAllPin(IPrinter printer);

        /// <summary>
        /// PINを全て削除する
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        void DeleteAllPin(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// ジョブログのバージョンを取得する
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>正常:0以上のバージョン 異常:-1 未対応:-2 </returns>
        Int32 GetJobLogVersion(IPrinter printer);

        /// <summary>
        /// ジョブログのバージョンを取得する
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>正常:0以上のバージョン 異常:-1 未対応:-2 </returns>
        Int32 GetJobLogVersion(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// アクセスコントロールに対応しているかを取得する
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>対応有無</returns>
        Boolean SupportAccessControl(IPrinter printer);

        /// <summary>
        /// アクセスコントロールに対応しているかを取得する
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>対応有無</returns>
        Boolean SupportAccessControl(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// 両面印刷モードを設定する。
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="value">設定値</param>
        void SetDuplexMode(IPrinter printer, Int32 value);

        /// <summary>
        /// 両面印刷モードを設定する。
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="value">設定値</param>
        void SetDuplexMode(IComPjlSender sender, IPrinter printer, Int32 value);

        /// <summary>
        /// 機種ベンダーIDを取得する
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>ベンダーID。取得に失敗した場合、-1を返す。</returns>
        Int32 GetVenderId(IPrinter printer);

        /// <summary>
        /// 機種ベンダーIDを取得する
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>ベンダーID。取得に失敗した場合、-1を返す。</returns>
        Int32 GetVenderId(IComPjlSender sender, IPrinter printer);

        /// <summary>
        /// パスワードを登録する
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="password">パスワード</param>
        /// <returns>状態変化の成否</returns>
        Boolean RegistPassword(IPrinter printer, String password);

        /// <summary>
        /// パスワードを登録する
        /// </summary>
        /// <param name="sender">プリンタ通信オブジェクト</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="password">パスワード</param>
        /// <returns>状態変化の成否</returns>
        Boolean RegistPassword(IComPjlSender sender, IPrinter printer, String password);

        /// <summary>
        /// 取得可能なPin属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetPinPossibleAttributesFromDB(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmHostName属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmHostNamePossibleAttributesDB(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmDocument属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmDocumentPossibleAttributesDB(IPrinter printer);

        /// <summary>
        /// 取得可能なCapmApplication属性を返します。
        /// </summary>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>属性リスト</returns>
        List<Attribute> GetCapmApplicationPossibleAttributesDB(IPrinter printer);

        /// <summary>
        /// 新規作成したPinを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="pinId">PinID</param>
        /// <returns>Pins内の要素</returns>
        List<Pin> AddPin(IComPjlSender sender, IPrinter printer, List<String> pinId);

        /// <summary>
        /// 新規作成したCapmLoginNameを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmLoginName">CapmLoginName</param>
        /// <returns>CapmLoginNames内の要素</returns>
        List<CapmLoginName> AddCapmLoginName(IComPjlSender sender, IPrinter printer, List<String> capmLoginName);

        /// <summary>
        /// 新規作成したCapmApplicationを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmApplication">CapmApplication名</param>
        /// <returns>CapmApplications内の要素</returns>
        List<CapmApplication> AddCapmApplication(IComPjlSender sender, IPrinter printer, List<String> capmApplication);

        /// <summary>
        /// 新規作成したCapmDocumentを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmDocument">CapmDocument名</param>
        /// <returns>CapmDocuments内の要素</returns>
        List<CapmDocument> AddCapmDocument(IComPjlSender sender, IPrinter printer, List<String> capmDocument);

        /// <summary>
        /// 新規作成したCapmHostNameを返します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <returns>CapmHostNames内の要素</returns>
        List<CapmHostName> AddCapmHostName(IComPjlSender sender, IPrinter printer, List<String> hostName);

        /// <summary>
        /// Pinを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="pinId">PIN</param>
        /// <returns>Pins内の要素</returns>
        List<Pin> GetPin(IComPjlSender sender, IPrinter printer, List<String> pinId);

        /// <summary>
        /// CapmLoginNameを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmLoginName">CapmLoginName</param>
        /// <returns>CapmLoginNames内の要素</returns>
        List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer, List<String> capmLoginName);

        /// <summary>
        /// CapmApplicationを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmApplication">CapmApplication名</param>
        /// <returns>CapmApplications内の要素</returns>
        List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer, List<String> capmApplication);

        /// <summary>
        /// CapmDocumentを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmDocument">CapmDocument名</param>
        /// <returns>CapmDocuments内の要素</returns>
        List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer, List<String> capmDocument);

        /// <summary>
        /// CapmHostNameを取得します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmHostName">CapmHostName</param>
        /// <returns>CapmHostNames内の要素</returns>
        List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer, List<String> capmHostName);

        /// <summary>
        /// PINを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="pinList">PIN一覧</param>
        /// <returns>設定結果</returns>
        List<KeyValuePair<String, String>> SavePin(IComPjlSender sender, IPrinter printer, List<Pin> pinList);

        /// <summary>
        /// CapmLoginNameを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmLoginNameList">CapmLoginName一覧</param>
        /// <returns>設定結果</returns>
        List<KeyValuePair<String, String>> SaveCapmLoginName(IComPjlSender sender, IPrinter printer, List<CapmLoginName> capmLoginNameList);

        /// <summary>
        /// CapmApplicationを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmApplicatonList">CapmApplication一覧</param>
        /// <returns>設定結果</returns>
        List<KeyValuePair<String, String>> SaveCapmApplication(IComPjlSender sender, IPrinter printer, List<CapmApplication> capmApplicatonList);

        /// <summary>
        /// CapmDocumentを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmDocumentList">CapmDocument一覧</param>
        /// <returns>設定結果</returns>
        List<KeyValuePair<String, String>> SaveCapmDocument(IComPjlSender sender, IPrinter printer, List<CapmDocument> capmDocumentList);

        /// <summary>
        /// CapmHostNameを保存します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmHostNameList">CapmHostName一覧</param>
        /// <returns>設定結果</returns>
        List<KeyValuePair<String, String>> SaveCapmHostName(IComPjlSender sender, IPrinter printer, List<CapmHostName> capmHostNameList);

        /// <summary>
        /// Idに設定されたPINを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="pinList">削除するPIN ID情報</param>
        List<KeyValuePair<String, String>> DeletePin(IComPjlSender sender, IPrinter printer, List<String> pinList);

        /// <summary>
        /// CapmLoginNameを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmLoginNameList">削除するCapmLoginName</param>
        List<KeyValuePair<String, String>> DeleteCapmLoginName(IComPjlSender sender, IPrinter printer, List<String> capmLoginNameList);

        /// <summary>
        /// CapmApplicationを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmApplicationList">削除するCapmApplication名</param>
        List<KeyValuePair<String, String>> DeleteCapmApplication(IComPjlSender sender, IPrinter printer, List<String> capmApplicationList);

        /// <summary>
        /// CapmDocumentを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmDocumentList">削除するCapmDocument名</param>
        List<KeyValuePair<String, String>> DeleteCapmDocument(IComPjlSender sender, IPrinter printer, List<String> capmDocumentList);

        /// <summary>
        /// HostNameを削除します。
        /// </summary>
        /// <param name="sender">プリンタ通信</param>
        /// <param name="printer">プリンタ オブジェクト</param>
        /// <param name="capmHostNameList">削除するCapmHostName</param>
        List<KeyValuePair<String, String>> DeleteCapmHostName(IComPjlSender sender, IPrinter printer, List<String> capmHostNameList);

    }
}
