namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This is a template for the plug-ins need to configuration in the config file.
    /// </summary>
    public class AbstractComponentInfo
    {
        private string assembly = string.Empty;
        private string factoryClass = string.Empty;
        private string parameter = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractComponentInfo"/> class.
        /// </summary>
        public AbstractComponentInfo()
        { }

        /// <summary>
        /// Gets or sets the assembly, which will be used in the project.
        /// </summary>
        /// <value>The assembly be used in the project.</value>
        public string Assembly
        {
            get { return assembly; }
            set { assembly = value;}
        }

        /// <summary>
        /// Gets or sets the factory class of the AssemblyClass,
        /// which will used and instantiated in the project.
        /// </summary>
        /// <value>The factory class need used and instantiated.</value>
        public string FactoryClass
        {
            get { return factoryClass; }
            set { factoryClass = value; }
        }

        /// <summary>
        /// Gets or sets the parameter for the assembly instance.
        /// </summary>
        /// <value>The parameter for the assembly object.</value>
        public string Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }
    }
}
