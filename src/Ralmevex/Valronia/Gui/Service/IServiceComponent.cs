using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Gui.Service
{
    /// <summary>
    /// The service component (Biz.Service.ServiceComponent) as handed out by ServiceFactory.GetComponent.
    /// </summary>
    public interface IServiceComponent : IComponentProcess
    {
    }
}
