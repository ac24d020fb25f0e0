/*
 * Contract for deleting one user by integer id.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IDeleteUser : IDisposable
	{
        void DeleteUser(int user);
	}
}
