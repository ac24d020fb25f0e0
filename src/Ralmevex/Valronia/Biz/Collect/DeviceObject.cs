/*
 * Abstract base for sources that produce collected data through GetData.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Collect
{
    public abstract class DeviceObject
    {
        public abstract List<ICollectData> GetData();
    }
}
