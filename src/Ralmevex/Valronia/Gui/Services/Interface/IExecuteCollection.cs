/*
 * Contract for running a named collection over per-id settings into ICollectData lists keyed by
 * string, a filtered collection, and device-info collection by key.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IExecuteCollection : IDisposable
    {
        Dictionary<string, List<ICollectData>> ExecuteCollection(string name, Dictionary<int, System.Collections.Generic.Dictionary<string, string>> settings);

        void ExecuteAjaxCollection(Dictionary<string, string> filter);

        void CollectDeviceInfo(string searchKey);
    }
}
