/*
 * Engine state with two values; Stop is zero, so it is the default.
 */
namespace Ralmevex.Valronia.Biz.Authentication
{
    /// <summary>
    /// 公用变量，引擎的枚举状态
    /// </summary>
    public enum EngineState
    {
        Stop = 0,
        Running = 1
    }
}
