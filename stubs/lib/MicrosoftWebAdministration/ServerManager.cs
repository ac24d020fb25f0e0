// Stand-in for Microsoft.Web.Administration (IIS management), which can't be had here: IIS does not run on this
// machine, so every ServerManager starts with no sites and no application pools and the IIS branches of IISManager,
// SystemController and the Biz service actions find nothing to do. Only the members those classes call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public enum ObjectState { Starting, Started, Stopping, Stopped, Unknown }

    public enum ProcessModelIdentityType { LocalSystem, LocalService, NetworkService, SpecificUser, ApplicationPoolIdentity }

    public enum ManagedPipelineMode { Integrated, Classic }

    public class NamedCollection<T> : List<T> where T : class
    {
        private readonly Func<T, string> name;

        internal NamedCollection(Func<T, string> name)
        {
            this.name = name;
        }

        public T this[string key]
        {
            get { return this.FirstOrDefault(item => string.Equals(name(item), key, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class ServerManager
    {
        public ServerManager()
        {
            Sites = new SiteCollection();
            ApplicationPools = new ApplicationPoolCollection();
        }

        public SiteCollection Sites { get; private set; }

        public ApplicationPoolCollection ApplicationPools { get; private set; }

        /// <summary>
        /// This does nothing here, while Microsoft.Web.Administration writes the pending changes to
        /// the IIS configuration files, so nothing changed through this stub outlasts its
        /// ServerManager.
        /// </summary>
        public void CommitChanges()
        {
        }

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration();
        }
    }

    public class SiteCollection : NamedCollection<Site>
    {
        internal SiteCollection() : base(s => s.Name)
        {
        }

        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            var site = new Site { Name = name };
            site.Bindings.Add(new Binding { Protocol = bindingProtocol, BindingInformation = bindingInformation });
            site.Applications.Add(new Application { Path = "/", PhysicalPath = physicalPath });
            Add(site);
            return site;
        }
    }

    public class ApplicationPoolCollection : NamedCollection<ApplicationPool>
    {
        internal ApplicationPoolCollection() : base(p => p.Name)
        {
        }

        public ApplicationPool Add(string name)
        {
            var pool = new ApplicationPool { Name = name };
            Add(pool);
            return pool;
        }
    }

    public class Site
    {
        public Site()
        {
            Bindings = new List<Binding>();
            Applications = new List<Application>();
            State = ObjectState.Stopped;
        }

        public string Name { get; set; }

        public List<Binding> Bindings { get; private set; }

        public List<Application> Applications { get; private set; }

        public ObjectState State { get; private set; }

        /// <summary>
        /// This only sets State, while the library asks IIS to start the site.
        /// </summary>
        public ObjectState Start() { return State = ObjectState.Started; }

        public ObjectState Stop() { return State = ObjectState.Stopped; }

        public void Delete() { State = ObjectState.Unknown; }
    }

    public class Binding
    {
        public string Protocol { get; set; }

        public string BindingInformation { get; set; }
    }

    public class Application
    {
        public string Path { get; set; }

        public string PhysicalPath { get; set; }

        public string ApplicationPoolName { get; set; }
    }

    public class ApplicationPool
    {
        public ApplicationPool()
        {
            Recycling = new ApplicationPoolRecycling();
            ProcessModel = new ApplicationPoolProcessModel();
            State = ObjectState.Stopped;
        }

        public string Name { get; set; }

        public ApplicationPoolRecycling Recycling { get; private set; }

        public ApplicationPoolProcessModel ProcessModel { get; private set; }

        public string ManagedRuntimeVersion { get; set; }

        public ManagedPipelineMode ManagedPipelineMode { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }

        public ObjectState State { get; private set; }

        public ObjectState Start() { return State = ObjectState.Started; }

        public ObjectState Stop() { return State = ObjectState.Stopped; }

        public ObjectState Recycle() { return State = ObjectState.Started; }

        public void Delete() { State = ObjectState.Unknown; }
    }

    public class ApplicationPoolRecycling
    {
        public ApplicationPoolRecycling() { PeriodicRestart = new ApplicationPoolPeriodicRestart(); }

        public ApplicationPoolPeriodicRestart PeriodicRestart { get; private set; }
    }

    public class ApplicationPoolPeriodicRestart
    {
        public ApplicationPoolPeriodicRestart() { Time = TimeSpan.FromMinutes(1740); }

        public TimeSpan Time { get; set; }
    }

    public class ApplicationPoolProcessModel
    {
        public ApplicationPoolProcessModel() { IdleTimeout = TimeSpan.FromMinutes(20); }

        public TimeSpan IdleTimeout { get; set; }

        public ProcessModelIdentityType IdentityType { get; set; }
    }

    public class Configuration
    {
        /// <summary>
        /// This returns a new, empty section on every call, whatever the paths. The library instead
        /// reads the named section of the IIS configuration, and values set on it are saved by
        /// CommitChanges. Here, attributes set through SetAttributeValue stay only in that one
        /// object.
        /// </summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            return new ConfigurationSection();
        }
    }

    public class ConfigurationSection
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public void SetAttributeValue(string attributeName, object value)
        {
            attributes[attributeName] = value;
        }
    }
}
