using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	/// <summary>
	/// Tracking context that supports CLR marshaling library operations.
	/// </summary>
	class marshal_context : IDisposable
	{
		/// <summary>
		///     The context cleanup list
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		private void CleanUp()
		{
			// Entries that are not IDisposable are skipped; each disposable entry is disposed in
			// list order.
			foreach (object cleanup in _clean_up_list)
			{
				IDisposable disposable = cleanup as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public class context_entry
		{
		}
	}

	/// <summary>
	/// Context node holding a native narrow string.
	/// </summary>
	unsafe class context_node_char : context_node_base, IDisposable
	{
		private sbyte* _ptr;

		~context_node_char()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			Module1.DeleteArray(_ptr);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Context node holding a native wide string copied from a managed string.
	/// </summary>
	unsafe class context_node_wchar : context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// StringToHGlobalUni returns IntPtr.Zero for a null string, so the output pointer is then
		/// null.
		/// </summary>
		public context_node_wchar(char** _to_object, string _from_object)
		{
			_ip = Marshal.StringToHGlobalUni(_from_object);
			*_to_object = (char*)_ip.ToPointer();
		}

		~context_node_wchar()
		{
			Dispose(false);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Guards the null-string case, where nothing was allocated.
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
			}
		}

		public void Dispose()
		{
			// Suppressing finalization keeps the finalizer from freeing the same block again.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
