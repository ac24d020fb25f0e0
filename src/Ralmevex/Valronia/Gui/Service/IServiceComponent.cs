using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Gui.Service
{
    /// <summary>
    /// The service component (006 ServiceComponent) as handed out by ServiceFactory.GetComponent.
    /// </summary>
    public interface IServiceComponent : IComponentProcess
    {
    }
}
