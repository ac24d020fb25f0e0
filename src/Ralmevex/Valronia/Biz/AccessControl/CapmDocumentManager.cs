/*
 * Manages one printer's document restrictions over a device connection. It reads the device's
 * document limit and its document list, and applies batches of delete, add and modify requests. A
 * succeeded or failed result, with a message, is written back into each request's attribute map
 * through CreateResult. Connect returns an empty string on success or an error message otherwise,
 * and each device-facing step is paired with Disconnect. The upper limit, the acquired list and
 * the attribute registrations are cached in inherited fields and refetched only while empty. The
 * three batch methods call GetAclRestriction with false because they already hold the connection,
 * and use its registrations to fill document attributes before saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// -------------------------------------------------------------------------
    /// <summary>アプリレストリクションの管理クラス</summary>
    /// -------------------------------------------------------------------------
    public class CapmDocumentManager : RestrictionManager
    {
        /// ------------------------------------
        /// <summary>上限値を取得する。</summary>
        /// <returns>上限値</returns>
        /// ------------------------------------
        override public int GetUpperLimit()
        {
            // Zero means not fetched yet. A fetched non-zero limit is kept and returned on later
            // calls without connecting. A device answer of zero leaves the field at zero, so the
            // next call connects and asks again.
            if (upperLimit == 0)
            {
                // An empty string means the connection opened. Any other text is the error
                // message, which the else arm below throws as a GaiaException, leaving upperLimit
                // unchanged.
                string ret = printer.Connect();
                if (ret == string.Empty)
                {
                    // The device object is looked up by PrinterID through PrinterFactory, not
                    // taken from printer.GetPrinter() as the other methods in this class do.
                    try
                    {
                        // 上限値を取得
                        upperLimit = PrinterEx.GetCapmDocumentMaxCount(PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception e)
                    {
                        // Disconnect runs before any rethrow, so a failed query does not leave the
                        // connection open. A GaiaException keeps its own message; any other
                        // exception is replaced by a generic Lv4 informer error.
                        printer.Disconnect();
                        if (e is GaiaException)
                            throw;

                        // 例外受け取り
                        throw new GaiaException("AccessControl GetUpperLimit Failed", GaiaError.Informer, GaiaLevel.Lv4);
                    }

                    // 切断
                    printer.Disconnect();
                }
                else
                    throw new GaiaException(ret);
            }

            // After the first non-zero answer this returns the cached value without touching the
            // device.
            return upperLimit;
        }

        /// ------------------------------------
        /// <summary>アプリレストリクションを取得</summary>
        /// <returns>アプリレストリクションの一覧</returns>
        /// ------------------------------------
        override public List<AccessRestriction> AcquireList()
        {
            // realRestrictions works as a cache and is read from the device only while empty. A
            // printer that reports no documents is therefore queried again on every call. Callers
            // always receive the field itself, not a copy.
            if (realRestrictions.Count == 0)
            {
                // Declared outside the try because it is assigned inside it and read within the
                // same block.
                List<CapmDocument> documents;

                // 接続
                string ret = printer.Connect();
                // As in GetUpperLimit, a non-empty Connect message is thrown as a GaiaException
                // and the cache is left empty.
                if (ret == string.Empty)
                {
                    try
                    {
                        // 一覧を取得
                        documents = PrinterEx.GetCapmDocument(printer.GetPrinter());
                        
                        // documentsから、AcessRestrictionに詰め替え
                        // アプリはdocumentが取得できない場合はnullで返ってくる
                        // なので、nullなのかどうかだけの判定で十分
                        if (documents != null)
                        {
                            // Each device document with a non-null attribute list becomes one
                            // AccessRestriction; a document whose attribute list is null is
                            // skipped entirely and adds nothing.
                            foreach (CapmDocument document in documents)
                            {
                                List<Attribute> attributes = document.GetAllAttributes();
                                if (attributes != null)
                                {
                                    // The new restriction is bound to the same printer object as
                                    // this manager, so its later operations target the same
                                    // device.
                                    AccessRestriction add = new AccessRestriction(printer);
                                    // The category key is set to the document value first, so
                                    // every acquired entry can be told apart from other
                                    // restriction categories by that key.
                                    add.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_DOCUMENT);
                                    // The document name is stored under the ID key before the
                                    // device attributes are copied in.
                                    add.Attributes.Add(Resources.STR_XML_ID, document.GetName());

                                    // Every attribute name and value from the device is copied in
                                    // the order the device returned them.
                                    foreach (Attribute attribute in attributes)
                                    {
                                        add.Attributes.Add(attribute.Name, attribute.Value);
                                    }

                                    // Entries are appended straight into the cache, so on failure
                                    // the catch below must clear them.
                                    realRestrictions.Add(add);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The connection is closed before any rethrow so the catch never leaves it
                        // open.
                        printer.Disconnect();
                        // Clearing drops the restrictions added before the failure. A partly
                        // filled list is never cached, and the next call reads the device again.
                        realRestrictions.Clear();
                        if (e is GaiaException)
                            throw;

                        // 例外受け取り
                        throw new GaiaException(string.Empty, GaiaError.Informer, GaiaLevel.Lv4);
                    }

                    // 切断
                    printer.Disconnect();
                }
                else
                    throw new GaiaException(ret);
            }

            // Returned on every call, including when the device reported no documents, in which
            // case the list is empty.
            return realRestrictions;
        }

        /// ------------------------------------
        /// <summary>アプリレストリクションを削除する。</summary>
        /// <param name="arList">管理クラス変数へ格納アプリレストリクションリストを渡す</param>
        /// ------------------------------------
        override public void DeleteList(List<AccessRestriction> arList)
        {
            // When the printer lacks the CapmExtension feature bit, or the list is empty, the
            // method returns at once and writes no result into any entry. AddList and ModifyList
            // open with the same guard.
            if (!(printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension)) ||
                (arList.Count == 0))
                return;

            // 接続
            string ret = string.Empty;
            // If connecting fails, the final else arm marks every entry in arList as failed with
            // the Connect message and nothing is sent to the device.
            ret = this.GetPrinter().Connect();
            if (ret == string.Empty)
            {
                // 1. 処理対象抽出
                bool bRetSucceed = true;
                // 削除しに行くことが可能な通常名一覧取得
                List<string> nameList = new List<string>();

                // Only entries that carry the delete-name key and are not reserved for their
                // category go to the device delete. Reserved entries are handled later by
                // re-saving them. Entries without the key get no result from this method once the
                // connection is open.
                foreach (AccessRestriction ar in arList)
                {
                    if ((ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)) &&
                        (!printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_DELETE])))
                    {
                        // Names are collected in arList order; the same name appearing twice is
                        // added twice.
                        nameList.Add(ar.Attributes[Resources.STR_XML_NAME_DELETE]);
                    }
                }
                // 2. 抽出した結果で処理実行
                // 1件でもあったら出力
                if (nameList.Count > 0)
                {
                    // The delete result is read three ways below. A null return with no exception
                    // means every name in nameList was deleted. An exception means all of them
                    // failed. A non-null list starts a per-name check that re-reads the device.
                    List<KeyValuePair<string, string>> dicRetNames = null;

                    // 削除実行
                    try
                    {
                        // The whole batch of non-reserved names goes to the device in one call.
                        dicRetNames = PrinterEx.DeleteCapmDocument(printer.GetPrinter(), nameList);
                    }
                    catch (Exception e)
                    {
                        // Only a GaiaException supplies a message. Any other exception leaves ret
                        // as the empty Connect result, so the failure results then carry an empty
                        // message.
                        bRetSucceed = false;
                        if (e is GaiaException)
                            ret = ((GaiaException)e).GetErrorMsg();
                    }
                    // 成功と判断していいならば、処理対象アプリレストリクションに対してのみ成功と判断
                    if ((bRetSucceed) && (dicRetNames == null))
                    {
                        // 結果一覧へ格納(成功)
                        foreach (AccessRestriction ar in arList)
                        {
                            // Each entry is matched back to nameList by its delete name, and any
                            // exception from the lookup counts as no match. Reserved entries are
                            // not in nameList, so their result comes from the reserved-document
                            // steps further down.
                            string name;
                            try
                            {
                                // An entry that lacks the name key is treated as unmatched
                                // and gets no result here.
                                name = nameList.Find(nameParam =>
                                    {
                                        return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)) && (ar.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam);
                                    });
                            }
                            catch
                            {
                                name = null;
                            }
                            // A null name means the entry was not part of this delete batch, so no
                            // result is written for it here.
                            if (name != null)
                            {
                                // ret is still the empty Connect result on this path, so the
                                // success results carry an empty message.
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, ret);
                            }
                        }
                    }
                    // この判断に入るときは、retにエラー文字列が存在しているはず
                    else if (!bRetSucceed)
                    {
                        // 結果一覧へ格納(失敗)
                        foreach (AccessRestriction ar in arList)
                        {
                            // The loop runs over arList rather than nameList, so two entries
                            // sharing a delete name both receive the failure.
                            string name = null;
                            try
                            {
                                name = nameList.Find(nameParam =>
                                {
                                    return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)) && (ar.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam);
                                });
                            }
                            catch
                            {
                                name = null;
                            }
                            if (name != null)
                            {
                                // ret holds the GaiaException message captured above, or stays
                                // empty if some other exception type was thrown.
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, ret);
                            }
                        }
                    }
                    else
                    {
                        // retStr holds an error from the follow-up document read. nameDocumentList
                        // gathers the names whose entry is to be checked against the device again.
                        string retStr = string.Empty;
                        List<string> nameDocumentList = new List<string>();

                        // (削除dictionaryにキー有り、アプリレストリクション一覧にnameがある)
                        foreach (string name in nameList)
                        {
                            bool bExist = true;
                            // 削除dictionaryにキー有り
                            // 存在しない場合、削除成功とする
                            try
                            {
                                dicRetNames.Find(rParam => rParam.Key == name);
                            }
                            catch
                            {
                                // 存在しない
                                bExist = false;
                            }

                            // arDifferent is the first entry in arList whose delete name equals
                            // this name. Any exception while searching is treated as no entry.
                            AccessRestriction arDifferent = null;
                            try
                            {
                                arDifferent = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_DELETE] == name);
                            }
                            catch
                            {
                                arDifferent = null;
                            }

                            // アプリレストリクション一覧にnameがある
                            if (arDifferent != null)
                            {
                                // Only names that reach the else arm are re-read from the device
                                // below; the if arm records success directly with an empty
                                // message.
                                if (!bExist)
                                {
                                    // DBのドキュメントとともに、APIから削除されているのならば削除成功
                                    CreateResult(arDifferent.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr);
                                }
                                else
                                {
                                    // 存在しているのであれば、ドキュメントを抽出する
                                    nameDocumentList.Add(arDifferent.Attributes[Resources.STR_XML_NAME_DELETE]);
                                }
                            }
                        }

                        // 取り出しドキュメントが存在するのであれば文字列の取り出しを行う
                        if (nameDocumentList.Count > 0)
                        {
                            // Stays null if the read throws, which sends control to one of the two
                            // fallback arms below.
                            List<CapmDocument> documents = null;

                            // ドキュメント抽出
                            try
                            {
                                // Only the names still to be checked are requested, so the device
                                // reports which of them remain. A name that is still returned is
                                // taken as not deleted.
                                documents = PrinterEx.GetCapmDocument(printer.GetPrinter(), nameDocumentList);
                            }
                            catch(Exception e)
                            {
                                // Only a GaiaException message is kept. It decides between the two
                                // fallback arms when no documents come back.
                                if(e is GaiaException)
                                    retStr = ((GaiaException)e).GetErrorMsg();
                            }

                            // The per-name arm below needs at least one returned document. A null
                            // or empty result goes to the fallback arms instead.
                            if ((documents != null) && (documents.Count > 0))
                            {
                                // 抽出結果より結果書き込み
                                {
                                    // The loop runs over all of nameList, not only the re-read
                                    // names. Every name with a matching entry gets a result from
                                    // this read: succeeded when the device no longer returns the
                                    // document, failed when it still does.
                                    foreach (string name in nameList)
                                    {
                                        CapmDocument tmpDocument;
                                        try
                                        {
                                            tmpDocument = documents.Find(clnParam => clnParam.GetName() == name);
                                        }
                                        catch
                                        {
                                            // A lookup exception is treated as the document being
                                            // absent, which leads to a success result for that
                                            // name.
                                            tmpDocument = null;
                                        }

                                        AccessRestriction arDifferent;
                                        try
                                        {
                                            arDifferent = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_DELETE] == name);
                                        }
                                        catch
                                        {
                                            arDifferent = null;
                                        }

                                        // A name with no matching entry in arList gets no result,
                                        // even if its document was found.
                                        if (arDifferent != null)
                                        {
                                            // Example: nameList holds A and B, and the device
                                            // still returns only B. A is recorded as succeeded and
                                            // B as failed, both with the empty retStr.
                                            if (tmpDocument == null)
                                            {
                                                // 成功
                                                CreateResult(arDifferent.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr);
                                            }
                                            else
                                            {
                                                // 失敗
                                                CreateResult(arDifferent.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (retStr == string.Empty)
                            {
                                // ドキュメントが取得できていない
                                // 違う問題が起きているので、リストは成功にしておく
                                {
                                    // No error and no documents returned means none of the
                                    // requested names is still present, so every matched entry is
                                    // recorded as succeeded.
                                    foreach (string name in nameList)
                                    {
                                        AccessRestriction arDifferent;
                                        try
                                        {
                                            arDifferent = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_DELETE] == name);
                                        }
                                        catch
                                        {
                                            arDifferent = null;
                                        }

                                        // The entry is found by exact delete-name match; names
                                        // with no entry are skipped silently.
                                        if (arDifferent != null)
                                        {
                                            // 結果一覧へ格納(成功)

                                            // 削除
                                            CreateResult(arDifferent.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // エラーが返っている(全滅とみなす)
                                {
                                    // The re-read threw a GaiaException, so the outcome cannot be
                                    // checked, and every matched name is recorded as failed with
                                    // that message.
                                    foreach (string name in nameList)
                                    {
                                        AccessRestriction arDifferent;
                                        try
                                        {
                                            arDifferent = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_DELETE] == name);
                                        }
                                        catch
                                        {
                                            arDifferent = null;
                                        }

                                        if (arDifferent != null)
                                        {
                                            // 結果一覧へ格納(失敗)
                                            CreateResult(arDifferent.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // retStr_ is the message for the reserved-document steps. It is set only when
                // reading the registrations, or the save further below, throws a GaiaException.
                string retStr_ = string.Empty;
                List<AclRegistration> aclRetList;
                // The argument is false because the connection opened above is still held. The
                // registrations supply the attribute values written into reserved documents.
                try
                {
                    // 現在の情報を取得し、登録する
                    aclRetList = GetAclRestriction(false);
                }
                catch (Exception e)
                {
                    // A null list here makes every reserved entry below fail with retStr_ instead
                    // of being saved.
                    aclRetList = null;
                    if(e is GaiaException)
                        retStr_ = ((GaiaException)e).GetErrorMsg();
                }

                // 3. 予約文書(削除)抽出
                List<CapmDocument> rsvList = new List<CapmDocument>();
                // Reserved documents are not passed to the device delete. Each reserved entry is
                // rebuilt under its delete name with the printer's IP property, given attribute
                // values, and saved back in step 4.
                foreach (AccessRestriction ar in arList)
                {
                    CapmDocument tmpDoc;
                    // The key check comes first, so entries without a delete name never reach the
                    // reserved-name test or the indexer.
                    if ((ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)) &&
                        (printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_DELETE])))
                    {
                        // 作成
                        tmpDoc = new CapmDocument(ar.Attributes[Resources.STR_XML_NAME_DELETE], this.printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        // A constructor never yields null, so this condition is false only when
                        // the registrations could not be read. Those entries are then marked
                        // failed with retStr_.
                        if ((tmpDoc != null) && (aclRetList != null))
                        {
                            // null is passed where AddList and ModifyList pass the entry's own
                            // attribute map, so the request's attribute values are not handed to
                            // the converter here.
                            List<AclRegistration> attList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(null, aclRetList);
                            foreach (AclRegistration attribute in attList)
                            {
                                tmpDoc.SetAttribute(attribute.GetName(), attribute.GetValue());
                            }
                            // Only documents that received attributes are queued; the save below
                            // sends this whole list at once.
                            rsvList.Add(tmpDoc);
                        }
                        else
                        {
                            // 作成失敗は失敗
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr_);
                        }
                    }
                }

                // 4. 予約文書メソッド実行
                if (rsvList.Count > 0)
                {
                    // The save is read like the delete. A null return with no exception is full
                    // success, an exception is full failure, and a returned list of pairs names
                    // the documents that failed, each with a message.
                    List<KeyValuePair<string, string>> rsvRetNames = null;
                    bool bRsvResult = true;
                    try
                    {
                        // All reserved documents are saved in one call on the same open
                        // connection.
                        rsvRetNames = PrinterEx.SaveCapmDocument(printer.GetPrinter(), rsvList);
                    }
                    catch (Exception e)
                    {
                        // Any exception marks the whole reserved batch as failed; only a
                        // GaiaException adds its message.
                        bRsvResult = false;
                        if (e is GaiaException)
                            retStr_ = ((GaiaException)e).GetErrorMsg();
                    }

                    if ((bRsvResult) && (rsvRetNames == null))
                    {
                        // 結果一覧へ格納(成功)
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmDocument tmpDoc;
                            try
                            {
                                // Entries are matched by delete name against the saved documents.
                                // Entries with no reserved document, or whose lookup throws, get
                                // no result from this loop.
                                tmpDoc = rsvList.Find(clnParam => ar.Attributes[Resources.STR_XML_NAME_DELETE] == clnParam.GetName());
                            }
                            catch
                            {
                                tmpDoc = null;
                            }

                            // Entries handled by the non-reserved delete are not in rsvList, so
                            // their earlier result is not overwritten here.
                            if (tmpDoc != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr_);
                            }
                        }
                    }
                    else if (!bRsvResult)
                    {
                        // 結果一覧へ格納(失敗)
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmDocument tmpDoc;
                            try
                            {
                                // The same matching as in the success loop, so exactly the entries
                                // that were saved receive the failure.
                                tmpDoc = rsvList.Find(clnParam => ar.Attributes[Resources.STR_XML_NAME_DELETE] == clnParam.GetName());
                            }
                            catch
                            {
                                tmpDoc = null;
                            }

                            if (tmpDoc != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, retStr_);
                            }
                        }
                    }
                    else
                    {
                        // dictionaryの内、戻り値であるnullではなく処理対象のものへ結果を格納する
                        foreach (CapmDocument doc in rsvList)
                        {
                            // A document's name appearing as a key among the returned pairs means
                            // its save failed, and that pair's value becomes the result message.
                            // Names that are absent are recorded as succeeded with an empty
                            // message.
                            bool bTmpRsvResult = false;
                            string tmpRsvRetStr = string.Empty;
                            // Only the first pair with a matching key is used; the break stops the
                            // search there.
                            foreach (KeyValuePair<string, string> rsvit in rsvRetNames)
                            {
                                if (rsvit.Key == doc.GetName())
                                {
                                    bTmpRsvResult = true;
                                    tmpRsvRetStr = rsvit.Value;
                                    break;
                                }
                            }

                            AccessRestriction tmpARes;
                            try
                            {
                                tmpARes = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_DELETE] == doc.GetName());
                            }
                            catch
                            {
                                tmpARes = null;
                            }

                            // Example: rsvList holds A and B, and rsvRetNames holds only the pair
                            // (B, message). A is recorded as succeeded with an empty message, and
                            // B as failed with that message.
                            if (tmpARes != null)
                            {
                                if (!bTmpRsvResult)
                                {
                                    // 結果一覧へ格納(成功)
                                    CreateResult(tmpARes.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, tmpRsvRetStr);
                                }
                                else
                                {
                                    // 結果一覧へ格納(失敗)
                                    CreateResult(tmpARes.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, tmpRsvRetStr);
                                }
                            }
                        }
                    }
                }

                // 切断
                this.GetPrinter().Disconnect();
            }
            else
            {
                // 結果一覧へ格納(失敗)
                foreach (AccessRestriction ar in arList)
                {
                    // Connect failed, so nothing was sent. Every entry gets a failed result with
                    // the Connect message, whether reserved or not and with or without a delete
                    // name.
                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, ret);
                }
            }
        }

        /// ------------------------------------
        /// <summary>アプリレストリクションを登録する。</summary>
        /// <param name="arList">管理クラス変数へ格納アプリレストリクションリストを渡す</param>
        /// ------------------------------------
        override public void AddList(List<AccessRestriction> arList)
        {
            // Same guard as DeleteList: without the CapmExtension feature bit, or with an empty
            // list, nothing is sent and no entry gets a result.
            if (!(printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension)) ||
                (arList.Count == 0))
            {
                return;
            }

            // 接続
            string ret = string.Empty;
            ret = this.GetPrinter().Connect();
            // If connecting fails, the final else arm fails every entry with the Connect message.
            if (ret == string.Empty)
            {
                // 1. 処理対象抽出
                // 保存対象のドキュメントのみ抽出する
                // 追加しに行くことが可能な通常名一覧取得
                List<string> nameAddList = new List<string>();
                // Non-reserved entries with the add-name key are created on the device by
                // AddCapmDocument. Reserved ones skip that call; they are only built locally and
                // saved in the final step.
                foreach (AccessRestriction ar in arList)
                {
                    if ((ar.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)) &&
                        (!printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_ADD])))
                    {
                        nameAddList.Add(ar.Attributes[Resources.STR_XML_NAME_ADD]);
                    }
                }

                // 2. 抽出した結果で処理実行
                List<CapmDocument> retListdocuments = null;

                // documentへ格納するために必須となるアプリレストリクション一覧取得
                List<AclRegistration> aclRegList;

                // The registrations are read before anything is sent to the device. If they cannot
                // be read, every entry fails, the connection is closed, and the method returns
                // without changing the device.
                try
                {
                    // 現在の情報を取得し、タイムライン登録情報の準備をする
                    aclRegList = GetAclRestriction(false);
                }
                catch (Exception e)
                {
                    // ret was empty after Connect, so for an exception other than GaiaException
                    // the failure results carry an empty message.
                    if (e is GaiaException)
                        ret = ((GaiaException)e).GetErrorMsg();
                    foreach (AccessRestriction arFaiture in arList)
                    {
                        CreateResult(arFaiture.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, ret);
                    }
                    this.GetPrinter().Disconnect();
                    return;
                }

                // With no non-reserved names the add call is skipped entirely, and only reserved
                // documents can reach the final save.
                if (nameAddList.Count > 0)
                {
                    try
                    {
                        // The returned documents are the objects that attribute values are written
                        // onto before the single final save. An exception leaves retListdocuments
                        // null.
                        retListdocuments = PrinterEx.AddCapmDocument(printer.GetPrinter(), nameAddList);
                    }
                    catch (Exception e)
                    {
                        // ret becomes non-empty only for a GaiaException, and that is what selects
                        // the all-failed arm below.
                        if(e is GaiaException)
                            ret = ((GaiaException)e).GetErrorMsg();
                    }

                    // Three cases follow. If documents came back, each requested name gets
                    // attributes on its returned or rebuilt document. If nothing came back without
                    // an error, every document is built locally. If a GaiaException occurred, all
                    // non-reserved names fail.
                    if ((retListdocuments != null) && (retListdocuments.Count > 0))
                    {
                        // 抽出した属性付与
                        foreach (string nameAdd in nameAddList)
                        {
                            AccessRestriction ar;
                            try
                            {
                                // Entries are found by add name with an explicit key check in the
                                // predicate, so entries lacking the key are passed over rather
                                // than making the search throw.
                                ar = arList.Find(arParam =>
                                {
                                    return (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)) && (nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]);
                                });
                            }
                            catch
                            {
                                ar = null;
                            }

                            // dictionaryで列挙するのではなく、追加対象で列挙する
                            // 追加対象が増やせるようにする
                            if (ar != null)
                            {
                                // The device's returned document for this name is preferred, so
                                // its existing state is kept and only the converted values are set
                                // on it.
                                CapmDocument documentAdd;
                                try
                                {
                                    documentAdd = retListdocuments.Find(clnParam => nameAdd == clnParam.GetName());
                                }
                                catch
                                {
                                    documentAdd = null;
                                }

                                // A requested name missing from the returned documents is built
                                // locally with the printer's IP property and appended, so it is
                                // still included in the final save.
                                if (documentAdd == null)
                                {
                                    // 取得の対象外(APIからは追加されない)のため、作り直す
                                    documentAdd = new CapmDocument(nameAdd, this.printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));

                                    if (documentAdd != null)
                                    {
                                        // Dictionaryから渡すべき情報を選択する
                                        List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegList);

                                        // 作成した属性を付与する
                                        foreach (AclRegistration tmpDoc in tmpList)
                                        {
                                            documentAdd.SetAttribute(tmpDoc.GetName(), tmpDoc.GetValue());
                                        }

                                        // Appending to retListdocuments while iterating
                                        // nameAddList is allowed, because the list being
                                        // enumerated is nameAddList.
                                        retListdocuments.Add(documentAdd);
                                    }
                                    else
                                    {
                                        // ドキュメントNULL。ドキュメント作成失敗
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, ret);
                                    }
                                }
                                else
                                {
                                    // Dictionaryから渡すべき情報を選択する
                                    List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegList);

                                    // 作成した属性を付与する
                                    foreach (AclRegistration tmpDoc in tmpList)
                                    {
                                        // The returned document is the same object held in
                                        // retListdocuments, so these values are sent by the final
                                        // save without re-adding it.
                                        documentAdd.SetAttribute(tmpDoc.GetName(), tmpDoc.GetValue());
                                    }
                                }
                            }
                        }
                    }
                    else if (ret == string.Empty)
                    {
                        // retListが取得できていない場合は、ドキュメントを作成する
                        if (retListdocuments == null)
                        {
                            // A null list is replaced here so locally built documents, and
                            // reserved ones later, have a list to go into.
                            retListdocuments = new List<CapmDocument>();
                        }
                        {
                            // Every non-reserved name with a matching entry is built from scratch,
                            // as if the device had created nothing.
                            foreach (string nameAdd in nameAddList)
                            {
                                AccessRestriction ar;
                                try
                                {
                                    ar = arList.Find(arParam =>
                                    {
                                        return (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)) && (nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]);
                                    });
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    // The document is identified by the add name and the printer's
                                    // IP property, as in every other place this class builds
                                    // documents.
                                    CapmDocument documentAdd = new CapmDocument(nameAdd, this.printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));

                                    if (documentAdd != null)
                                    {
                                        // Dictionaryから渡すべき情報を選択する
                                        List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegList);

                                        // 作成した属性を付与する
                                        foreach (AclRegistration tmpDoc in tmpList)
                                        {
                                            documentAdd.SetAttribute(tmpDoc.GetName(), tmpDoc.GetValue());
                                        }

                                        // These documents are saved in the final step together
                                        // with any reserved ones.
                                        retListdocuments.Add(documentAdd);
                                    }
                                    else
                                    {
                                        // 失敗とする
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, ret);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // リスト取得に失敗。失敗
                        {
                            // ret holds the GaiaException message from AddCapmDocument. These
                            // names are marked failed and are not saved, while reserved entries
                            // are still processed below.
                            foreach (string nameAdd in nameAddList)
                            {
                                AccessRestriction ar;
                                try
                                {
                                    ar = arList.Find(arParam =>
                                    {
                                        return (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)) && (nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]);
                                    });
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    // 失敗とする
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, ret);
                                }
                            }
                        }
                    }
                }

                // 予約文書抽出
                foreach (AccessRestriction ar in arList)
                {
                    // Reserved entries bypass AddCapmDocument. Each is built locally under its add
                    // name, given attributes converted from its own map and the registrations, and
                    // appended to the list saved below.
                    if ((ar.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)) &&
                        (printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_ADD])))
                    {
                        CapmDocument tmpDoc = null;

                        // ドキュメント取得
                        tmpDoc = new CapmDocument(ar.Attributes[Resources.STR_XML_NAME_ADD], this.printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));

                        if (tmpDoc != null)
                        {
                            // retListdocuments can still be null here, when no non-reserved names
                            // were requested or when the add call threw.
                            if (retListdocuments == null)
                            {
                                retListdocuments = new List<CapmDocument>();
                            }

                            // 属性付与
                            List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegList);
                            foreach (AclRegistration tmpDoc2 in tmpList)
                            {
                                // aclRegList is known to be non-null here, because a failed
                                // registration read returned from the method earlier.
                                tmpDoc.SetAttribute(tmpDoc2.GetName(), tmpDoc2.GetValue());
                            }



                            // 一覧に追加
                            retListdocuments.Add(tmpDoc);
                        }
                        else
                        {
                            // ドキュメント作成に失敗した場合は失敗結果を格納
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, string.Empty);
                        }
                    }
                }

                // 追加、修正最終実行
                {
                    // 3. 保存処理実行
                    if ((retListdocuments != null) && (retListdocuments.Count > 0))
                    {
                        // One save covers the returned, rebuilt and reserved documents together.
                        // Its result is read in the same three cases as the deletes, keyed by each
                        // entry's add name.
                        bool bRetSucceed = true;
                        string retStr = string.Empty;
                        List<KeyValuePair<string, string>> retDic = null;
                        // 保存実行
                        try
                        {
                            // If the list stayed null or empty, this save is skipped, and entries
                            // not already failed get no result.
                            retDic = PrinterEx.SaveCapmDocument(printer.GetPrinter(), retListdocuments);
                        }
                        catch (Exception e)
                        {
                            // Any exception fails every saved document; only a GaiaException
                            // provides the message.
                            bRetSucceed = false;
                            if(e is GaiaException)
                                retStr = ((GaiaException)e).GetErrorMsg();
                        }

                        // 成功失敗判断
                        if ((bRetSucceed) && (retDic == null))
                        {
                            // 成功の場合は追加処理実行
                            {
                                // Success is written for each entry in arList whose add name
                                // matches a saved document. Entries whose lookup throws, or that
                                // were failed earlier, get no result here.
                                foreach (AccessRestriction ar in arList)
                                {
                                    CapmDocument tmpDoc;
                                    try
                                    {
                                        tmpDoc = retListdocuments.Find(clsParam => ar.Attributes[Resources.STR_XML_NAME_ADD] == clsParam.GetName());
                                    }
                                    catch
                                    {
                                        tmpDoc = null;
                                    }

                                    // Non-reserved names that already failed at the add call are
                                    // not in retListdocuments, so they keep their earlier failure.
                                    if (tmpDoc != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, retStr);
                                    }
                                }
                            }
                        }
                        else if (!bRetSucceed)
                        {
                            // 失敗の場合は追加処理実行
                            {
                                // The failure loop uses the same matching as the success loop, so
                                // the same set of entries is affected.
                                foreach (AccessRestriction ar in arList)
                                {
                                    CapmDocument tmpDoc;
                                    try
                                    {
                                        tmpDoc = retListdocuments.Find(clsParam => ar.Attributes[Resources.STR_XML_NAME_ADD] == clsParam.GetName());
                                    }
                                    catch
                                    {
                                        tmpDoc = null;
                                    }

                                    if (tmpDoc != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, retStr);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // dictionaryの内、戻り値であるnullではなく処理対象のものへ結果を格納する
                            foreach (CapmDocument doc in retListdocuments)
                            {
                                // Example: saving documents X and Y, with retDic holding only the
                                // pair (Y, message), records X as succeeded with an empty message
                                // and Y as failed with that message.
                                bool bTmpResult = false;
                                string tmpRetStr = string.Empty;
                                foreach (KeyValuePair<string, string> dicres in retDic)
                                {
                                    if (dicres.Key == doc.GetName())
                                    {
                                        bTmpResult = true;
                                        // 処理の結果を設定する
                                        tmpRetStr = dicres.Value;
                                        break;
                                    }
                                }
                                // The predicate indexes the add-name key directly. Any exception
                                // counts as no match, and that document then gets no result.
                                AccessRestriction ar;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes[Resources.STR_XML_NAME_ADD] == doc.GetName());
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    if (!bTmpResult)
                                    {
                                        // 結果一覧へ格納(成功)
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, tmpRetStr);
                                    }
                                    else
                                    {
                                        // 結果一覧へ格納(失敗)
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, tmpRetStr);
                                    }
                                }
                            }
                        }
                    }
                }

                // 切断
                this.GetPrinter().Disconnect();
            }
            else
            {
                // 結果一覧へ格納(失敗)
                foreach (AccessRestriction ar in arList)
                {
                    // Connect failed before any request, so every entry is failed with the Connect
                    // message.
                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, ret);
                }
            }
        }

        /// ------------------------------------
        /// <summary>アプリレストリクションを修正する。</summary>
        /// <param name="arList">管理クラス変数へ格納アプリレストリクションリストを渡す</param>
        /// ------------------------------------
        override public void ModifyList(List<AccessRestriction> arList)
        {
            // Same guard as DeleteList and AddList: without the feature bit, or with an empty
            // list, nothing is sent and no results are written.
            if (!(printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension)) ||
                (arList.Count == 0))
            {
                return;
            }

            // 接続
            string ret = string.Empty;
            ret = this.GetPrinter().Connect();
            if (ret == string.Empty)
            {
                // 現在の情報を取得し、タイムライン登録情報の準備をする
                List<CapmDocument> documents = new List<CapmDocument>();

                List<AclRegistration> lastAttribute;
                // Registrations are needed to convert each entry's values. If they cannot be read,
                // every entry is failed and the method disconnects and returns before any save.
                try
                {
                    lastAttribute = GetAclRestriction(false);
                }
                catch (Exception e)
                {
                    if (e is GaiaException)
                        ret = ((GaiaException)e).GetErrorMsg();
                    foreach (AccessRestriction arFaiture in arList)
                    {
                        CreateResult(arFaiture.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, ret);
                    }
                    this.GetPrinter().Disconnect();
                    return;
                }

                // Every entry with the modify-name key is rebuilt locally, reserved or not, with
                // the printer's IP property and attributes converted from its own map.
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY))
                    {
                        // ドキュメント作成
                        CapmDocument tmpDoc;
                        try
                        {
                            // Unlike AddList and DeleteList, construction is wrapped in try, so a
                            // constructor exception fails only this entry and the loop continues.
                            tmpDoc = new CapmDocument(ar.Attributes[Resources.STR_XML_NAME_MODIFY], printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        }
                        catch
                        {
                            // ドキュメント作成に失敗した場合は失敗結果を格納
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, string.Empty);
                            continue;
                        }

                        // Dictionaryから渡すべき情報を選択する
                        List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, lastAttribute);
                        
                        // 作成した属性を付与する
                        foreach (AclRegistration tmpDoc2 in tmpList)
                        {
                            tmpDoc.SetAttribute(tmpDoc2.GetName(), tmpDoc2.GetValue());
                        }

                        // documents登録
                        documents.Add(tmpDoc);
                    }
                }

                // An empty documents list, when no entry had the modify-name key or every
                // construction failed, skips the save and writes no further results.
                if (documents.Count > 0)
                {
                    bool bRetSucceed = true;
                    string retStr = string.Empty;
                    // 保存処理実行
                    List<KeyValuePair<string, string>> retDic = null;
                    try
                    {
                        // All rebuilt documents are saved in one call; no add call precedes it, so
                        // documents that do not exist on the device are expected to come back in
                        // retDic.
                        retDic = PrinterEx.SaveCapmDocument(printer.GetPrinter(), documents);
                    }
                    catch (Exception e)
                    {
                        bRetSucceed = false;
                        if (e is GaiaException)
                            retStr = ((GaiaException)e).GetErrorMsg();
                    }

                    // A null return with no exception means every document saved, and each entry
                    // whose modify name matches one of them is recorded as succeeded.
                    if ((bRetSucceed) && (retDic == null))
                    {
                        // 成功の場合は追加処理実行
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                CapmDocument tmpDoc;
                                try
                                {
                                    // The predicate checks the key before indexing, so entries
                                    // without a modify name never match and get no result here.
                                    tmpDoc = documents.Find(clnParam =>
                                        {
                                            return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)) && (ar.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName());
                                        });
                                }
                                catch
                                {
                                    tmpDoc = null;
                                }

                                if (tmpDoc != null)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retStr);
                                }
                            }
                        }
                    }
                    else if (!bRetSucceed)
                    {
                        {
                            // Any exception fails every document that was sent; the message is
                            // present only for a GaiaException.
                            foreach (AccessRestriction ar in arList)
                            {
                                CapmDocument tmpDoc;
                                try
                                {
                                    tmpDoc = documents.Find(clnParam =>
                                    {
                                        return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)) && (ar.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName());
                                    });
                                }
                                catch
                                {
                                    tmpDoc = null;
                                }

                                if (tmpDoc != null)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        // 保存に失敗した文書のうち、予約文書でないものは追加してから保存する
                        string addString = string.Empty;
                        // 追加後に保存する文書名の一覧
                        List<string> namePrevs = new List<string>();

                        // dictionaryの内、戻り値であるnullではなく処理対象のものへ結果を格納する
                        foreach (CapmDocument doc in documents)
                        {
                            // A document named in retDic failed to save. Reserved ones among them
                            // are recorded as failed with the pair's value, and names absent from
                            // retDic are recorded as succeeded.
                            bool bTmpRsvResult = false;
                            string retTmpStr = string.Empty;
                            foreach (KeyValuePair<string, string> rsvit in retDic)
                            {
                                if (rsvit.Key == doc.GetName())
                                {
                                    bTmpRsvResult = true;
                                    retTmpStr = rsvit.Value;
                                    break;
                                }
                            }

                            AccessRestriction ar;
                            try
                            {
                                // The predicate indexes the modify-name key without a check. Any
                                // exception counts as no match, and the document is then skipped.
                                ar = arList.Find(arParam =>
                                {
                                    return (arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == doc.GetName());
                                });
                            }
                            catch
                            {
                                ar = null;
                            }

                            if (ar != null)
                            {
                                // Only failed non-reserved names are queued in namePrevs, so the
                                // retry below never touches reserved documents.
                                if (!bTmpRsvResult)
                                {
                                    // 結果一覧へ格納(成功)
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr);
                                }
                                else
                                {
                                    // 取得した文書が予約文書の場合
                                    if (printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_MODIFY]))
                                    {
                                        // 結果一覧へ格納(失敗)
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr);
                                    }
                                    else
                                    {
                                        // 予約文書でない場合は、追加処理を実行する
                                        namePrevs.Add(ar.Attributes[Resources.STR_XML_NAME_MODIFY]);
                                    }
                                }
                            }
                        }

                        // 追加処理実行
                        if (namePrevs.Count > 0)
                        {
                            // Stays null if the add call throws, which sends every queued name to
                            // the failure arm at the end.
                            List<CapmDocument> addListdocuments = null;
                            try
                            {
                                // addString is set only by a GaiaException from AddCapmDocument.
                                // It is the message used for queued names that cannot be created.
                                addListdocuments = PrinterEx.AddCapmDocument(printer.GetPrinter(), namePrevs);
                            }
                            catch (Exception e)
                            {
                                if(e is GaiaException)
                                    addString = ((GaiaException)e).GetErrorMsg();
                            }

                            // Only documents returned by AddCapmDocument are given attributes and
                            // saved. Queued names it did not return are dealt with after the save.
                            if ((addListdocuments != null) && (addListdocuments.Count > 0))
                            {
                                {
                                    // 抽出した属性付与
                                    foreach (CapmDocument doc in addListdocuments)
                                    {
                                        AccessRestriction ar;
                                        try
                                        {
                                            ar = arList.Find(arParam =>
                                            {
                                                return (arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == doc.GetName());
                                            });
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }

                                        if (ar != null)
                                        {
                                            // Dictionaryから渡すべき情報を選択する
                                            List<AclRegistration> tmpList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, lastAttribute);
                                            
                                            // 作成した属性を付与する
                                            foreach (AclRegistration tmpDoc in tmpList)
                                            {
                                                // Attributes are written onto the returned objects
                                                // themselves, so the save below sends these values.
                                                doc.SetAttribute(tmpDoc.GetName(), tmpDoc.GetValue());
                                            }
                                        }
                                    }
                                }

                                // The second save is read like the first: null is full success, an
                                // exception is full failure, and a returned list names the
                                // failures.
                                bool bTmpRsvResult = true;
                                string retTmpStr = string.Empty;

                                // 追加に対する保存を行う…
                                List<KeyValuePair<string, string>> retPrevDic = null;
                                try
                                {
                                    // Only the documents created by the add call are saved here;
                                    // documents that succeeded in the first save are not sent
                                    // again.
                                    retPrevDic = PrinterEx.SaveCapmDocument(printer.GetPrinter(), addListdocuments);
                                }
                                catch (Exception e)
                                {
                                    bTmpRsvResult = false;
                                    if (e is GaiaException)
                                        retTmpStr = ((GaiaException)e).GetErrorMsg();
                                }

                                // 成否判定
                                if ((bTmpRsvResult) && (retPrevDic == null))
                                {
                                    // 結果一覧へ格納(成功)
                                    foreach (AccessRestriction ar in arList)
                                    {
                                        CapmDocument tmpDoc;
                                        try
                                        {
                                            // Results here go to entries whose modify name matches
                                            // a document returned by AddCapmDocument.
                                            tmpDoc = addListdocuments.Find(clnParam =>
                                                {
                                                    return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)) && (ar.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName());
                                                });
                                        }
                                        catch
                                        {
                                            tmpDoc = null;
                                        }

                                        if (tmpDoc != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr);
                                        }
                                    }
                                }
                                else if (!bTmpRsvResult)
                                {
                                    // 結果一覧へ格納(失敗)
                                    foreach (AccessRestriction ar in arList)
                                    {
                                        CapmDocument tmpDoc;
                                        try
                                        {
                                            // The same matching as the success loop, so exactly
                                            // the created documents' entries are marked failed.
                                            tmpDoc = addListdocuments.Find(clnParam =>
                                            {
                                                return (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)) && (ar.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName());
                                            });
                                        }
                                        catch
                                        {
                                            tmpDoc = null;
                                        }

                                        if (tmpDoc != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr);
                                        }
                                    }
                                }
                                else
                                {
                                    // Example: addListdocuments holds A and B, and retPrevDic
                                    // holds only the pair (B, message). A is recorded as succeeded
                                    // and B as failed with that message.
                                    foreach (CapmDocument doc in addListdocuments)
                                    {
                                        // dictionaryの内、戻り値であるnullではなく処理対象のものへ結果を格納する
                                        bool bTmpRsvResult2 = false;
                                        string retTmpStr2 = string.Empty;
                                        foreach (KeyValuePair<string, string> rsvit in retPrevDic)
                                        {
                                            if (rsvit.Key == doc.GetName())
                                            {
                                                bTmpRsvResult2 = true;
                                                retTmpStr2 = rsvit.Value;
                                                break;
                                            }
                                        }

                                        AccessRestriction ar;
                                        try
                                        {
                                            ar = arList.Find(arParam =>
                                            {
                                                return (arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == doc.GetName());
                                            });
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }

                                        if (ar != null)
                                        {
                                            // A document absent from retPrevDic counts as saved,
                                            // and its result message is empty.
                                            if (!bTmpRsvResult2)
                                            {
                                                // 結果一覧へ格納(成功)
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr2);
                                            }
                                            else
                                            {
                                                // 結果一覧へ格納(失敗)
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, retTmpStr2);
                                            }
                                        }
                                    }

                                    // 存在していなかったものへ成功失敗を登録しておく
                                    foreach (string namePrev in namePrevs)
                                    {
                                        // Queued names that AddCapmDocument did not return are
                                        // recorded as failed with addString. On this path
                                        // addString is empty, because the add call returned
                                        // documents rather than throwing.
                                        CapmDocument tmpDoc = null;
                                        try
                                        {
                                            tmpDoc = addListdocuments.Find(clnParam => clnParam.GetName() == namePrev);
                                        }
                                        catch
                                        {
                                            tmpDoc = null;
                                        }

                                        // 失敗したもの
                                        if (tmpDoc == null)
                                        {
                                            AccessRestriction ar;
                                            try
                                            {
                                                ar = arList.Find(arParam =>
                                                {
                                                    return (arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == namePrev);
                                                });
                                            }
                                            catch
                                            {
                                                ar = null;
                                            }

                                            if (ar != null)
                                            {
                                                // 結果一覧へ格納(失敗)
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, addString);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // 結果一覧へ格納(失敗)
                                foreach (string namePrev in namePrevs)
                                {
                                    // AddCapmDocument returned nothing or threw, so every queued
                                    // name fails with addString, which holds the GaiaException
                                    // message or is empty.
                                    AccessRestriction ar;
                                    try
                                    {
                                        ar = arList.Find(arParam =>
                                        {
                                            return (arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == namePrev);
                                        });
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }

                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, addString);
                                    }
                                }
                            }
                        }
                    }
                }

                // 切断
               this.GetPrinter().Disconnect();
            }
            else
            {
                // 結果一覧へ格納(失敗)
                foreach (AccessRestriction ar in arList)
                {
                    // Connect failed, so no document was built or sent, and every entry is failed
                    // with the Connect message.
                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, ret);
                }
            }
        }

        /// ------------------------------------
        /// <summary>AccessRestrictionからアプリレストリクションを取得</summary>
        /// <returns>アプリレストリクションの一覧</returns>
        /// ------------------------------------
        override public List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            // 初回接続の場合はリストに値を保存した状態で送る

            // 初回接続のみ処理をしたいので、これで初回接続判定する
            if (registrations.Count == 0)
            {
                // registrations is filled once per manager. It comes first from the XML stored in
                // the database under this printer's ID, formatted with the invariant culture so
                // the key does not depend on culture settings. Only if nothing is stored is it
                // read from the device.
                XmlElement documentElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), Resources.STR_XML_DOCUMENTATTRIBUTE, null, null);
                // Nothing is stored yet, so the possible values are read from the device and then
                // persisted. A manager whose registrations are empty then finds them in the
                // database instead of querying the device.
                if (documentElement == null)
                {
                    // ドキュメント一覧を取得
                    string ret = string.Empty;
                    // With bConnect false the caller already holds the connection. ret stays
                    // empty, and neither Connect nor Disconnect is called in this method.
                    if (bConnect)
                    {
                        // 接続
                        ret = printer.Connect();
                    }
                    if (ret == string.Empty)
                    {
                        // ドキュメント属性一覧作成
                        try
                        {
                            // Each device attribute becomes one registration carrying its name,
                            // its possible values and its current value.
                            List<Attribute> attributes = PrinterEx.GetAllCapmDocumentPossibleValues(printer.GetPrinter());
                            // A null attribute list leaves registrations empty and writes nothing
                            // to the database, so the next call tries the device again.
                            if (attributes != null)
                            {
                                // 登録されている属性を取得
                                foreach (Attribute attribute in attributes)
                                {
                                    AclRegistration reg = new AclRegistration();
                                    reg.SetName(attribute.Name);
                                    reg.SetPossibleValues(attribute.PossibleValues);
                                    reg.SetValue(attribute.Value);
                                    // Registrations are added to the cached field directly, so the
                                    // conversion to XML below reads this same list.
                                    registrations.Add(reg);
                                }

                                // 取得したDocumentの属性をXmlElementに変換して、DBに登録
                                XmlDocument xmlDocument = new XmlDocument();
                                // The element is created from a new XmlDocument only to hold the
                                // converted attributes for storage.
                                documentElement = xmlDocument.CreateElement(Resources.STR_XML_DOCUMENTATTRIBUTE);
                                XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(registrations, documentElement, xmlDocument);
                                // If this write throws, registrations already holds the device
                                // values. Later calls then return them without another device read
                                // or database write.
                                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printer.PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), Resources.STR_XML_DOCUMENTATTRIBUTE, documentElement);
                            }
                        }
                        catch (Exception e)
                        {
                            // The connection is closed only if this call opened it; a caller-held
                            // connection is left open.
                            if (bConnect)
                            {
                                printer.Disconnect();
                            }
                            // A GaiaException is rethrown as is; anything else becomes a generic
                            // Lv4 informer error.
                            if (e is GaiaException)
                                throw;

                            // 例外受け取り
                            throw new GaiaException("AccessControl GetAclRestriction Failed", GaiaError.Informer, GaiaLevel.Lv4);
                        }
                        // Disconnects only on the path where this call connected, mirroring the
                        // catch block.
                        if (bConnect)
                        {
                            // 切断
                            printer.Disconnect();
                        }
                    }
                    else
                        throw new GaiaException(ret);
                }
                else
                {
                    // DBからアプリレストリクションを取得
                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(documentElement, registrations);
                }
            }

            // Once registrations is non-empty, it is returned without touching the database or the
            // device, even when bConnect is true.
            return registrations;
        }

        /// -------------------------------------------------------------------------
        /// <summary>コンストラクタ</summary>
        /// <param name="prn">プリンタ情報インスタンス</param>
        /// -------------------------------------------------------------------------
        public CapmDocumentManager(TargetPrinter prn) : base(prn)
        {
            // The base constructor also receives prn. A null prn leaves printer as the base class
            // set it.
            if (prn != null)
            {
                printer = prn;
            }
        }
    }
}
