namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This abstract class is used to provide the abstract structure of the 
    /// Abstract Component Factory.
    /// </summary>
    public abstract class AbstractComponentFactory
    {
        /// <summary>
        /// Create the instance, which can be used in the project.
        /// </summary>
        /// <param name="concreteClassName">The name of the class.</param>
        /// <returns>The object of the AbstractComponentFactory.</returns>
        public abstract IComponentProcess GetComponent(string concreteClassName);

        /// <summary>
        /// The instance of the Abstract Component Facotyr.
        /// </summary>
        /// <returns>The object of the AbstractComponentFactory.</returns>
        public static AbstractComponentFactory GetInstance()
        {
            // Always returns null, so callers must not rely on this for an instance.
            return null;
        }
    }
}
