using System;

using System.Linq;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the observer which receive the statement from state. 
    /// </summary>
    public class SystemObserverImpl : ISystemObserver
    {

        private SystemController controller;
        private String key;
        private bool excuteSuccess;
        /// <summary>
        /// Keys ending in "I" or "F" count as the start and stop steps. A success on any other key
        /// is still recorded as an error.
        /// </summary>
        private static readonly string init = "I";
        private static readonly string final = "F";
        private Log log = Log.GetLogger();

        /// <summary>
        /// Create the ISystemObserver instance of the stop or start server.
        /// </summary>
        /// <param name="controller">The instance of the system controller.</param>
        public SystemObserverImpl(SystemController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Gets or sets the key which attached to the Factory instance being used.
        /// </summary>
        /// <value>The key be used.</value>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Set the event which return from attached factory to the controller.
        /// </summary>
        /// <param name="e">The exception return from iSubject.</param>
        public void SetEvent(GaiaException e)
        {
            // A null result is treated as a failure.
            if (e != null)
            {
                excuteSuccess = e.GetError() == GaiaError.Success;

                if (excuteSuccess)
                {
                    // The key must be set before a success is reported, or EndsWith throws.
                    if (key.EndsWith(init))
                    {
                        controller.SetSuccessState(Key);
                    }
                    else if (key.EndsWith(final))
                    {
                        controller.SetSuccessState(Key);
                    }
                    else
                    {
                        controller.SetErrorState(Key);
                    }
                }
                else
                {
                    controller.SetErrorState(Key);
                }
            }
            else
            {
                controller.SetErrorState(Key);
            }
        }

        
    }
}
