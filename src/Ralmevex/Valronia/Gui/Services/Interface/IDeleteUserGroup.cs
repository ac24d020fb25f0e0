/*
 * Contract for deleting one user group by integer id.
 */
using System;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	public interface IDeleteUserGroup : IDisposable
	{
		void DeleteUserGroup(int group);
	}
}
