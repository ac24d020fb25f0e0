/*
 * Entry point that passes a single GaiaService instance to ServiceBase.Run, which blocks while the
 * Service Control Manager drives it.
 */
using System.ServiceProcess;

namespace GaiaService
{
    static class Program
    {
        /// <summary>
        /// 该应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[] 
			{ 
				new GaiaService()
			};

            ServiceBase.Run(ServicesToRun);


        }
    }
}
