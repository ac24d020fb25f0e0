/*
 * Contract for reading and saving per-user customization items, which are grouped by string key
 * into lists of key-value pairs and carry a Boolean flag on each call. It also covers lookup by
 * string id and saving an XML customization built from a PrinterInfoModel.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface ICustomizeService
        : IDisposable
    {
        Dictionary<string, List<KeyValuePair<string, string>>> GetCustomizeItems(int userId, string customType, Boolean defaultFlag);

        void SaveCustomizeItems(int userId, string keys, string customType, Boolean flag);

        void SaveAggCustomizeItems(int userId, string keys, string customType, Boolean flag);

        Dictionary<string, List<KeyValuePair<string, string>>> GetDBCustomizeItems(string id);

        void SaveCustomizeXML(int userID, string xmlID, PrinterInfoModel model, Boolean flag);
    }
}
