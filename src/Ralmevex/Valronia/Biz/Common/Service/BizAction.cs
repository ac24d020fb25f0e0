using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Common.Service
{
    /// <summary>
    /// IBizService 接口的抽象类
    /// </summary>
    [LogAttribute]
    public abstract class BizAction : System.ContextBoundObject
    {
    }
}
