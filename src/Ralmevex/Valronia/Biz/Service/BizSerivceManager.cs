/*
 * Process-wide singleton that builds its BizConfigurationController on first use. StartAllServices
 * loads each configured assembly, creates the named class by reflection, sets its IP and Port from
 * the configuration and starts it. StopAllServices disposes every started service and clears the
 * instance, so the next GetInstance builds a fresh manager and reads the configuration again.
 */
using System;
using System.Reflection;

namespace Ralmevex.Valronia.Biz.Service
{
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.WinService;

    public class BizSerivceManager
    {
        private static volatile BizSerivceManager instance;
        private List<BizService> services;

        private BizConfigurationController controller;

        private BizSerivceManager()
        {
            this.services = new List<BizService>();
            this.controller = new BizConfigurationController();
        }

        public static BizSerivceManager GetInstance()
        {
            if (instance == null)
            {
                // Double-checked locking on the type object; the volatile field makes the outer
                // null check see a fully built instance.
                lock (typeof(BizSerivceManager))
                {
                    if (instance == null)
                    {
                        instance = new BizSerivceManager();
                    }
                }
            }
            return instance;
        }

        public void StartAllServices()
        {
            foreach (BizServiceConfiguration item in this.controller.GetServiceConfiguration())
            {
                Assembly assembly = Assembly.Load(item.Assembly);
                Type type = assembly.GetType(item.Class);

                // A class name that is not found gives a null type and CreateInstance throws; a
                // type that does not derive from BizService gives null here and is skipped.
                BizService service = Activator.CreateInstance(type) as BizService;

                if (service != null)
                {
                    service.IP = item.GetProperty("IP");
                    service.Port = item.GetProperty("Port");
                    
                    // Only started services are added, so StopAllServices disposes only these; if
                    // Start throws, the loop stops and later entries are not started.
                    service.Start();

                    this.services.Add(service);
                }
            }
        }

        public void StopAllServices()
        {
            foreach (BizService item in this.services)
            {
                item.Dispose();
            }
            this.services = null;
            instance = null;
            this.controller = null;
        }
    }
}
