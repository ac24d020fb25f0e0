/*
 * Lazily creates one process-wide factory that loads and holds a single access-control component.
 * GetComponent(string) resolves a type name, instantiates it under a lock and stores it. The
 * parameterless GetComponent then returns that stored object. ClearInstance empties the slot so
 * another type can be loaded. Failures surface as GaiaException.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.AccessControl
{
	public class AccessControlFactory : AbstractComponentFactory
	{
		private static AccessControlFactory accessControlFactory = null;
		private static object mainLock = new Object();
		private static object instanceLock = new Object();
		private IComponentProcess instance;

		public static new AccessControlFactory GetInstance()
		{
			try
			{
				// The outer check skips locking once the factory exists. The inner check stops two
				// threads that both passed it from each creating one.
				if (null == accessControlFactory)
				{
					lock (mainLock)
					{
						if (null == accessControlFactory)
						{
							accessControlFactory = new AccessControlFactory();
						}
					}
				}

				return accessControlFactory;
			}
			catch
			{
				throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_OBJECT, GaiaLevel.LEVEL_PROCESS);
			}
		}

		public void ClearInstance()
		{
			instance = null;
		}

		public IAccessControlComponent GetComponent()
		{
			// This throws until GetComponent(string) has stored an instance.
			if (null == instance)
			{
				throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_OBJECT, GaiaLevel.LEVEL_PROCESS);
			}

			return instance as IAccessControlComponent;
		}

		public override IComponentProcess GetComponent(string concreteClassName)
		{
			try
			{
				if (string.IsNullOrEmpty(concreteClassName))
				{
					throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_PARAMETER, GaiaLevel.LEVEL_PROCESS);
				}
				// A second load without ClearInstance first is rejected.
				if (instance != null)
				{
					throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_PARAMETER, GaiaLevel.LEVEL_PROCESS);
				}

				Type backupAccessControlType = Type.GetType(concreteClassName);

				if (instance != null)
				{
					throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_PARAMETER, GaiaLevel.LEVEL_PROCESS);
				}

				lock (instanceLock)
				{
					if (instance != null)
					{
						throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_PARAMETER, GaiaLevel.LEVEL_PROCESS);
					}
					// Passing true allows a non-public parameterless constructor. An unresolved
					// name (null type) or a failed cast throws here and is rewrapped below.
					instance = (IComponentProcess)Activator.CreateInstance(backupAccessControlType, true);
				}

				if (null == instance)
				{
					throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_OBJECT, GaiaLevel.LEVEL_PROCESS);
				}

				return instance;
			}
			catch (Exception ex)
			{
				// Rethrowing keeps the original error code; any other exception becomes
				// GAIA_ERR_INVALID_OBJECT.
				if (ex is GaiaException)
				{
					throw;
				}

				throw new GaiaException(string.Empty, GaiaError.GAIA_ERR_INVALID_OBJECT, GaiaLevel.LEVEL_PROCESS);
			}
		}
	}
}
