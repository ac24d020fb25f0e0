/*
 * Base class for authentication engines. Start and Stop only record a state, and the defaults
 * accept every request, returning CheckSuccess and Success with a null user. Subclasses override
 * the two virtual steps.
 */
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public abstract class Engine
    {
        /// <summary>
        /// Shared by every request that uses the same engine instance.
        /// </summary>
        private EngineState state;

        public EngineState State
        {
            get
            {
                return state;
            }
            set
            {
                this.state = value;
            }
        }


        public void Start()
        {
            this.state = EngineState.Running;
        }

        public void Stop()
        {
            this.state = EngineState.Stop;
        }

        public virtual AuthenticateResult ExecuteAuthenticate(AuthenticateObject authenticateObject, out IUser user)
        {
            user = null;
            return AuthenticateResult.Success;
        }

        public virtual AuthenticateResult CheckAuthenticateObject(AuthenticateObject authenticateObject)
        {
            return AuthenticateResult.CheckSuccess;
        }


    }
}
