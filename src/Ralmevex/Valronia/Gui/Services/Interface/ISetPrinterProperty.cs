/*
 * Declares disposable printer-update operations keyed by printer id: single properties,
 * dictionaries of values and string settings.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface ISetPrinterProperty:IDisposable
    {
        /// <summary>
        /// Sets one named string value and returns the resulting IPrinter, as SetPrinterDictionary
        /// does for a whole map.
        /// </summary>
        IPrinter SetPrinterProperty(int id, string name, string value);

        /// <summary>
        /// 指定IDのプリンタの機差情報を更新する
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        IPrinter SetPrinterDictionary(int id, Dictionary<string, string> data);

        /// <summary>
        /// Paired with GetPrinterSetting, which takes the same id and key and returns a string.
        /// </summary>
        void SetPrinterSetting(int id, string key, string value);

        string GetPrinterSetting(int id, string key);

        /// <summary>
        /// 指定中空のプリンタ情報を更新する
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool TrySetPrinterDictionary(int printerId, Dictionary<string, string> data);
    }
}
