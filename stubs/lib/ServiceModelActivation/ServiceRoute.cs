// Stand-in for System.ServiceModel.Activation.ServiceRoute (WCF services routed inside IIS/ASP.NET), which Mono's
// System.ServiceModel.Activation lacks: without it BizService.Init does not even load. Services are self-hosted
// here (the route table is empty, so BizService never takes the IIS branch); a route that is added routes nothing.
using System;
using System.ServiceModel.Activation;
using System.Web;
using System.Web.Routing;

namespace System.ServiceModel.Activation
{
    public class ServiceRoute : RouteBase
    {
        public ServiceRoute(string routePrefix, ServiceHostFactoryBase serviceHostFactory, Type serviceType)
        {
        }

        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            return null;
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }
    }
}
