using System;

namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// The Concrete Abstract Factory is to construct the System Monitor Implementation.
    /// </summary>
    public class SystemMonitorFactory
    {
        private static object mainLock = new object();
        private static object instanceLock = new object();
        /// <summary>
        /// The lazily created process-wide singleton. StopServer resets it to null.
        /// </summary>
        private static SystemMonitorFactory systemMonitorFactory;
        private ISystemMonitorComponent systemMonitorInstance;

        private SystemMonitorFactory()
        {

        }

        /// <summary>
        /// Get the instance of the SystemMonitorFactory.
        /// </summary>
        /// <returns>The object of the System Monitor Factory</returns>
        public static SystemMonitorFactory GetInstance()
        {
            // Double-checked creation, so only the first callers pay for the lock.
            if (systemMonitorFactory == null)
            {
                lock (mainLock)
                {
                    if (systemMonitorFactory == null)
                    {
                        systemMonitorFactory = new SystemMonitorFactory();
                    }
                }
            }
            return systemMonitorFactory;
        }

        /// <summary>
        /// Create the Gaia System Monitor Instance.
        /// </summary>
        /// <param name="concreteClassName">The concrete class name id the System Monitor.</param>
        /// <returns>The object of the System Monitor.</returns>
        public ISystemMonitorComponent GetSystemMonitorComponent(string concreteClassName)
        {
            try
            {
                if (concreteClassName == null)
                {
                    throw new GaiaException(string.Empty, GaiaError.Parameter, GaiaLevel.Middle);
                }

                // Type.GetType resolves an unqualified name only in the calling assembly or
                // mscorlib, so other assemblies need an assembly-qualified name.
                Type concreteClassType = Type.GetType(concreteClassName);

                if (concreteClassType == null)
                {
                    throw new GaiaException(string.Empty, GaiaError.PreCondition, GaiaLevel.Middle);
                }

                systemMonitorInstance = (ISystemMonitorComponent)Activator.CreateInstance(concreteClassType);
                if (systemMonitorInstance == null)
                {
                    throw new GaiaException(string.Empty, GaiaError.PostCondition, GaiaLevel.Middle);
                }

                return systemMonitorInstance;
            }
            catch (Exception ex)
            {
                // Gaia exceptions pass through unchanged. Any other failure, such as a bad cast or
                // a constructor error, is wrapped as a high-level PostCondition error.
                if (ex is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException(string.Empty, ex, GaiaError.PostCondition, GaiaLevel.High);
                }

            }
        }

        /// <summary>
        /// Create the Gaia System Monitor Instance.
        /// </summary>
        /// <returns>The object of the System Monitor.</returns>
        public ISystemMonitorComponent GetSystemMonitorComponent()
        {
            // Creates the default controller lazily, and only when no component is cached yet.
            if (systemMonitorInstance == null)
            {
                lock (instanceLock)
                {
                    if (systemMonitorInstance == null)
                    {
                        systemMonitorInstance = new Ralmevex.Valronia.Biz.SystemMonitor.SystemController();
                    }
                }
            }
            return systemMonitorInstance;
        }

        /// <summary>
        /// Drops both cached references, so the next GetInstance builds a fresh factory and
        /// component.
        /// </summary>
        internal void StopServer()
        {
            systemMonitorFactory = null;
            systemMonitorInstance = null;
        }

    }
}
