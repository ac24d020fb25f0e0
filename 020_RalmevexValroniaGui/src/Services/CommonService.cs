using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Web;

namespace Ralmevex.Valronia.Gui.Services
{
    public class CommonService : System.IDisposable
    {
        protected CompositionContainer container;
        /// <summary>
        /// Shared by all instances and built on first use, which reads HttpContext.Current, so the
        /// first construction must happen during a request.
        /// </summary>
        private static readonly DirectoryCatalog catalog = new DirectoryCatalog(Path.Combine(HttpContext.Current.Server.MapPath("/"), "bin"));
        public CommonService()
        {
            container = new CompositionContainer(catalog);
            // Fills this instance's imports from the bin folder's parts.
            System.ComponentModel.Composition.AttributedModelServices.ComposeParts(container, this);
        }

        ~CommonService()
        {
            Dispose();
        }
        public void Dispose()
        {
            container.Dispose();
        }
    }
}
