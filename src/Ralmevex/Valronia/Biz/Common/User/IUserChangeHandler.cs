/*
 * Callback interface that receives the user affected by a change.
 */
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Common.User
{
	public interface IUserChangeHandler
    {
        void DoUserChange(IUser user);
    }
}
