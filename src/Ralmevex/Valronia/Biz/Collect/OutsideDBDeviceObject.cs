/*
 * A DeviceObject whose GetData always returns null instead of a list, so callers must handle a
 * null result.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Collect
{
    public class OutsideDBDeviceObject:DeviceObject 
    {
        public override List<ICollectData> GetData()
        {
            return null;
        }
    }
}
