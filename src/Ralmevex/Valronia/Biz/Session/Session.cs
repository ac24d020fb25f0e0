/*
 * Keeps one session's state as a list of name-value pairs, guarded by locking on the session
 * object. SetProperty replaces a value, AddProperty gathers objects into a List<object> under one
 * name, and GetAndDelProperty hands that list back and removes it. Destroy runs the handlers
 * registered through RegistDestroyHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
namespace Ralmevex.Valronia.Biz.Session
{
	public class Property
	{
		public string Name { get; set; }
		public Object Value { get; set; } 
	}

	public class Session:ISession
	{
		
		private readonly List<Property> properties;
		private event DestroyHandler Notifier;


		private readonly string sessionID;

		public Session(string id)
		{
			sessionID = id;
			properties = new List<Property>();
		}

		public object GetProperty(string name)
		{
			// Reads under the session lock; an absent name yields null.
			object retObj;
			lock(this)
			{
				retObj = properties.Where(property => property.Name == name).Select(property => property.Value).FirstOrDefault();
			}

			
			// A missing User falls back to the first user named Guest with kind Guest, or null if
			// there is none.
			if(("User" == name) && (null == retObj))
			{
				
				IUserComponent userComponent= UserFactory.GetInstance().GetComponent();
				List<IUser> userList = userComponent.GetUser();

				return userList.FirstOrDefault(user => (user.GetUserName() == "Guest") && (user.GetUserKind() == UserKind.Guest));
			}

			return retObj;
		}

		/// <summary>
		/// Callers must already hold the lock; the first match wins.
		/// </summary>
		private Property GetPropertyObject(string name)
		{
			return properties.FirstOrDefault(property => property.Name == name);
		}

		public void SetProperty(string name, object value)
		{
			lock(this)
			{
				// Monitor locks are re-entrant, so this nested lock succeeds; removing first keeps
				// one entry per name.
				RemoveProperty(name);
				properties.Add(new Property() { Name = name, Value = value });
			}
			
		}

		
		public void RemoveProperty(string name)
		{
			lock(this)
			{
				Property prop = GetPropertyObject(name);

				if(prop != null)
					properties.Remove(prop);
			}
		}

		public string GetSessionID()
		{
			return sessionID;
		}

		public void RegistDestroyHandler(DestroyHandler handler)
		{
			Notifier += handler;
		}	

		public void AddProperty(string name, object obj)
		{
			lock(this)
			{
				Property prop = GetPropertyObject(name);
				if(null == prop)
				{
					properties.Add(new Property() { Name = name, Value = new List<object>() { obj } });
				}
				else
				{
					// A non-list value, such as one stored by SetProperty, makes obj be dropped;
					// an object already in the list is not added twice.
					List<object> printerList = prop.Value as List<object>;
					if((null != printerList) && (!printerList.Contains(obj)))
					printerList.Add(obj);
				}
			}
		}
		public List<object> GetAndDelProperty(string name)
		{
			lock(this)
			{
				Property prop = GetPropertyObject(name);
				if(null == prop)
				{
					return new List<object>();
				}

				// A non-list value yields null here, yet the entry is still removed.
				List<object> retObj = prop.Value as List<object>;
				
				RemoveProperty(name);
				return retObj;
			}
		}
		public void Destroy()
		{
			// Notifier is null when no handler was registered.
			if(null != Notifier)
				Notifier();
		}
	}
	public delegate void DestroyHandler();	
}
