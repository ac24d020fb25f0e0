/*
 * Wraps a generated SOAP client for an output management service. It builds a plain-HTTP binding
 * on demand, logs in lazily and keeps the session token in m_token, which all later calls share.
 * Most public operations follow the same sequence: create the client through Init if it is absent,
 * call Login if no token is held, open the channel if it is not opened, then call the service. A
 * fault whose FaultType is "ERR_EBS_INVALID_TOKEN" causes a fresh Login and one retry, and any
 * other fault is rethrown. Operations that return a result code throw a plain Exception unless it
 * is NORMAL. Dispose logs out when a token is held, which also closes the client, then disposes
 * the client and clears the stored connection values.
 */
using System;
using System.ServiceModel;
using Velrotro.ZenroRix.OutputManagement.Proxy;
using ServiceModel = System.ServiceModel;
using resultType = Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType;

class ClientAgent : IDisposable
{
	/// <summary>
	/// Session token from the last successful Login; null means not logged in, and every operation
	/// except GetUserInfo(sessionTokenType) calls Login while it is null.
	/// </summary>
	private sessionTokenType m_token; //Global use
	private string m_ipaddress;
	private string m_port;
	private string m_loginname;
	private string m_loginpwd;

	/// <summary>
	/// Created by Init on first use, closed by Logout, and disposed and set to null by Dispose.
	/// </summary>
	private OutputManagementServicePortTypeClient m_client;

	private void Init()
	{
		Uri u = null;
		EndpointAddress ep = null;
		ServiceModel.BasicHttpBinding bhb = null;

		// The values are concatenated as given, so a port such as "80a" makes the Uri constructor
		// throw UriFormatException.
		u = new Uri("http://" + m_ipaddress + ":" + m_port + "/OutputManagementService/");
		ep = new EndpointAddress(u , new ServiceModel.Channels.AddressHeader[0]);

		bhb = new ServiceModel.BasicHttpBinding();
		bhb.Name = "OutputManagementServiceSoapBinding";
		// Close, open, receive and send timeouts are all one minute.
		bhb.CloseTimeout = new TimeSpan(0,1,0);
		bhb.OpenTimeout =  new TimeSpan(0,1,0);
		bhb.ReceiveTimeout = new TimeSpan(0,1,0);
		bhb.SendTimeout =  new TimeSpan(0,1,0);
		bhb.AllowCookies = false;
		bhb.BypassProxyOnLocal = false;
		bhb.HostNameComparisonMode = ServiceModel.HostNameComparisonMode.StrongWildcard;
		// In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize; a response
		// larger than 65536 bytes is rejected.
		bhb.MaxBufferSize = 65536;
		bhb.MaxBufferPoolSize = 512 * 1024;
		bhb.MaxReceivedMessageSize = 65536;
		bhb.MessageEncoding = ServiceModel.WSMessageEncoding.Text;
		bhb.TextEncoding = System.Text.Encoding.UTF8;
		bhb.TransferMode = ServiceModel.TransferMode.Buffered;
		bhb.UseDefaultWebProxy = true;
		bhb.ReaderQuotas.MaxDepth = 32;
		// A single string value longer than 8 * 1024 = 8192 characters in a response fails
		// deserialization under this quota.
		bhb.ReaderQuotas.MaxStringContentLength=8 * 1024;
		bhb.ReaderQuotas.MaxArrayLength = 16384;
		bhb.ReaderQuotas.MaxBytesPerRead = 4096;
		bhb.ReaderQuotas.MaxNameTableCharCount = 16384;
		// With security mode None, messages travel over plain HTTP, and the message credential
		// type set below is not applied.
		bhb.Security.Mode = ServiceModel.BasicHttpSecurityMode.None;
		bhb.Security.Transport.ClientCredentialType = ServiceModel.HttpClientCredentialType.None;
		bhb.Security.Transport.ProxyCredentialType = ServiceModel.HttpProxyCredentialType.None;
		bhb.Security.Transport.Realm = "";
		bhb.Security.Message.ClientCredentialType = ServiceModel.BasicHttpMessageCredentialType.UserName;
		bhb.Security.Message.AlgorithmSuite = ServiceModel.Security.SecurityAlgorithmSuite.Default;

		m_client = new OutputManagementServicePortTypeClient(bhb,ep);

		//Clean up
		if (u != null)
		{
			u = null;
		}
		if (ep != null)
		{
			ep = null;
		}
		if (bhb != null)
		{
			bhb = null;
		}
	}

	/// <summary>
	/// Sends the stored login name and password and stores the returned token in m_token, replacing
	/// any previous token. It creates and opens the client itself, so operations can call it again
	/// after an invalid-token fault.
	/// </summary>
	private void Login()
	{
		userAuthenticationType ua = null;
		login l = null;
		loginResponse lr = null;

		try
		{
			ua = new userAuthenticationType();
			ua.LoginName = m_loginname;
			ua.Password = m_loginpwd;

			l = new login();
			l.Authentication = ua;

			if (m_client == null)
			{
				Init();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			lr = m_client.login(l);

			//Token
			m_token = lr.Token;
		}
		catch (Exception e)
		{
			// m_token is assigned only after login returns, so on any failure it keeps its
			// previous value.
			throw e;
		}
		finally
		{
			//Clean up
			if (ua != null)
			{
				(ua as IDisposable)?.Dispose();
			}
			if (l != null)
			{
				(l as IDisposable)?.Dispose();
			}
			if (lr != null)
			{
				(lr as IDisposable)?.Dispose();
			}
		}

	}

	/// <summary>
	/// Sends logout only when a token is held and treats a non-NORMAL result as a failure. Every
	/// exception in the try, including service faults, is caught and ignored, so the finally block
	/// always runs the cleanup.
	/// </summary>
	private void Logout()
	{
		logout l = null;
		logoutResponse lr = null;

		try
		{
			if (m_token != null)
			{
				l = new logout();
				lr = m_client.logout(m_token,l);

				if (lr.Result != resultType.NORMAL) // Normal End
				{
					throw new Exception();
				}
			}
		}
		catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType>) //SessionTimeOut?
		{
		}
		catch (Exception) //Nomal End
		{
		}
		finally //Clean up
		{
			// The client is closed whether or not the logout call succeeded.
			m_client.Close();

			if (l != null)
			{
				(l as IDisposable)?.Dispose();
			}
			if (lr != null)
			{
				(lr as IDisposable)?.Dispose();
			}
			//Token Set Null
			if (m_token != null)
			{
				(m_token as IDisposable)?.Dispose();
				// Clearing the token here means Dispose's second token check normally finds null.
				m_token = null;
			}
		}

	}



	/// <summary>
	/// Rejects any null or empty argument with ArgumentException and only stores the values; no
	/// connection or login happens until the first operation.
	/// </summary>
	public ClientAgent(string ipaddress, string port, string username, string password)
	{
		//Argument Check
		if (ipaddress == null || ipaddress == "")
		{
			throw new ArgumentException();
		}
		if (port == null || port == "")
		{
			throw new ArgumentException();
		}
		if (username == null || username == "")
		{
			throw new ArgumentException();
		}
		if (password == null || password == "")
		{
			throw new ArgumentException();
		}

		//Copy
		m_ipaddress = ipaddress;
		m_port = port;
		m_loginname = username;
		m_loginpwd = password;
	}

	protected virtual void Dispose(bool disposing)
	{
	  if (disposing)
	  {
			if (m_token != null)
			{
				// Logout needs the open client, so it runs before the client is disposed below.
				Logout();
			}
			if (m_token != null)
			{
				(m_token as IDisposable)?.Dispose();
				m_token = null;
			}
			if (m_client != null)
			{
				((IDisposable)m_client).Dispose();
				m_client = null;
			}

			//Input paremeter clean up
 			if (m_ipaddress != null)
			{
				m_ipaddress = null;
			}
			if (m_port != null)
			{
				m_port = null;
			}
			if (m_loginname != null)
			{
				m_loginname = null;
			}
			if (m_loginpwd != null)
			{
				m_loginpwd = null;
			}
	  }
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}


	/// <summary>
	/// Requests the setting of type "Authentication". The as-cast yields null if the service
	/// returns a SecuritySetting of another type.
	/// </summary>
	public authenticationSettingType GetSecuritySetting()
	{
		getSecuritySetting gss = null;
		getSecuritySettingResponse gssr= null;
		authenticationSettingType rtn = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			gss = new getSecuritySetting();
			gss.Type = "Authentication";

			try
			{
				gssr = m_client.getSecuritySetting(m_token,gss);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				// Only this fault type leads to a re-login and a single retry; a second
				// invalid-token fault from the retry propagates to the caller.
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					gssr = m_client.getSecuritySetting(m_token,gss);
				}
				else
				{
					throw e;
				}
			}
			rtn = gssr.SecuritySetting as authenticationSettingType;
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (gss != null)
			{
				(gss as IDisposable)?.Dispose();
			}
			if (gssr != null)
			{
				(gssr as IDisposable)?.Dispose();
			}
			if (rtn != null)
			{
				(rtn as IDisposable)?.Dispose();
			}
		}

		return rtn;
	}

	/// <summary>
	/// Sends authset inside a setSecuritySetting request. After a re-login the same request object
	/// is resent.
	/// </summary>
	public void SetSecuritySetting(authenticationSettingType authset)
	{
		setSecuritySettingResponse ssr = null;

		setSecuritySetting ss = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			ss = new setSecuritySetting();
			ss.SecuritySetting = authset;
			try
			{
				ssr = m_client.setSecuritySetting(m_token,ss);
				if (ssr.Result != resultType.NORMAL)
				{
					// This plain Exception is not a FaultException, so it skips the re-login
					// branch and reaches the caller through the outer catch.
					throw new Exception();
				}
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					ssr = m_client.setSecuritySetting(m_token,ss);
					if (ssr.Result != resultType.NORMAL)
					{
						throw new Exception();
					}
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (ss != null)
			{
				(ss as IDisposable)?.Dispose();
			}
			if (ssr != null)
			{
				(ssr as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Returns the role name list from the response; it is read after the finally block, which only
	/// disposes objects that implement IDisposable.
	/// </summary>
	public string[] GetRoleNames()
	{
		getRoleNamesResponse rnr = null;
		getRoleNames rn = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			rn = new getRoleNames();

			try
			{
				rnr = m_client.getRoleNames(m_token,rn);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					rnr = m_client.getRoleNames(m_token,rn);
				}
				else
				{
					throw e;
				}
			}

		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (rn != null)
			{
				(rn as IDisposable)?.Dispose();
			}
			if (rnr != null)
			{
				(rnr as IDisposable)?.Dispose();
			}
		}

		return rnr.NameList;
	}

	public basicUserInfoType[] GetUserList()
	{
		getUserListResponse ulr = null;
		getUserList ul = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			ul = new getUserList();

			try
			{
				ulr = m_client.getUserList(m_token,ul);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					ulr = m_client.getUserList(m_token,ul);
				}
				else
				{
					throw e;
				}
			}

		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (ul != null)
			{
				(ul as IDisposable)?.Dispose();
			}
			if (ulr != null)
			{
				(ulr as IDisposable)?.Dispose();
			}
		}

		return ulr.UserList;
	}

	/// <summary>
	/// Uses the caller's token instead of m_token. It never logs in or retries on an invalid token,
	/// and it passes an empty id array.
	/// </summary>
	public userInfoType[] GetUserInfo(sessionTokenType token)
	{
		getUserInfoResponse uir = null;
		try
		{
			if (m_client == null)
			{
				Init();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			uir = m_client.getUserInfo(token,new string[0]);

			return uir.UserInfoList;
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (uir != null)
			{
				(uir as IDisposable)?.Dispose();
			}
		}

	}

	/// <summary>
	/// Passes the ids as given, without a null check, using the shared token with the usual
	/// re-login and retry.
	/// </summary>
	public userInfoType[] GetUserInfo(string[] userids)
	{
		getUserInfoResponse uir = null;
		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			try
			{
				uir = m_client.getUserInfo(m_token,userids);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					uir = m_client.getUserInfo(m_token,userids);
				}
				else
				{
					throw e;
				}
			}

			return uir.UserInfoList;
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (uir != null)
			{
				(uir as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Fetches the setting of the named role; rolename is sent unchecked.
	/// </summary>
	public roleSettingType GetRole(string rolename)
	{
		getRoleResponse gr = null;
		getRole g = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			g = new getRole();
			g.RoleName = rolename;

			try
			{
				gr = m_client.getRole(m_token,g);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					gr = m_client.getRole(m_token,g);
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			if (g != null)
			{
				(g as IDisposable)?.Dispose();
			}

			if (gr != null)
			{
				(gr as IDisposable)?.Dispose();
			}
		}

		return gr.RoleSetting;
	}

	/// <summary>
	/// Sends uinfo in a createUser request; either the first call or the retry must return NORMAL,
	/// or a plain Exception is thrown.
	/// </summary>
	public void CreateUser(userInfoType uinfo)
	{
		createUser cu = null;
		createUserResponse cur = null;
		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			cu = new createUser();
			try
			{
				cu.UserInfo = uinfo;
				cur = m_client.createUser(m_token,cu);
				if (cur.Result != resultType.NORMAL)
				{
					throw new Exception();
				}
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					cu.UserInfo = uinfo;
					cur = m_client.createUser(m_token,cu);
					if (cur.Result != resultType.NORMAL)
					{
						throw new Exception();
					}
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			if (cu != null)
			{
				(cu as IDisposable)?.Dispose();
			}
			if (cur != null)
			{
				(cur as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Deletes the user with the given id; a non-NORMAL result throws a plain Exception from either
	/// attempt.
	/// </summary>
	public void DeleteUser(string userid)
	{
		deleteUser du = null;
		deleteUserResponse dur = null;
		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			du = new deleteUser();
			du.UserID = userid;

			try
			{
				dur = m_client.deleteUser(m_token,du);
				if (dur.Result != resultType.NORMAL)
				{
					throw new Exception();
				}
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					dur = m_client.deleteUser(m_token,du);
					if (dur.Result != resultType.NORMAL)
					{
						throw new Exception();
					}
				}
				else
				{
					throw e;
				}
			}

		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			if (du != null)
			{
				(du as IDisposable)?.Dispose();
			}
			if (dur != null)
			{
				(dur as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Sends the whole list in one request, so a single non-NORMAL result fails the call for every
	/// entry in it.
	/// </summary>
	public void SetUserInfo(userInfoType[] uinfolist)
	{
		setUserInfoResponse sur = null;
		setUserInfo su = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			su = new setUserInfo();
			su.UserInfoList = uinfolist;

			try
			{
				sur = m_client.setUserInfo(m_token,su);
				if (sur.Result != resultType.NORMAL)
				{
					throw new Exception();
				}
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					sur = m_client.setUserInfo(m_token,su);
					if (sur.Result != resultType.NORMAL)
					{
						throw new Exception();
					}
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			if (su != null)
			{
				(su as IDisposable)?.Dispose();
			}
			if (sur != null)
			{
				(sur as IDisposable)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Returns the BasicInfo part of the response; the request carries no parameters.
	/// </summary>
	public deviceBasicInfoType GetBasicDeviceInfo()
	{
		getBasicDeviceInfoResponse bdir = null;
		getBasicDeviceInfo bdi = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			bdi = new getBasicDeviceInfo();

			try
			{
				bdir = m_client.getBasicDeviceInfo(m_token, bdi);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					bdir = m_client.getBasicDeviceInfo(m_token,bdi);
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (bdi != null)
			{
				(bdi as IDisposable)?.Dispose();
			}
			if (bdir != null)
			{
				(bdir as IDisposable)?.Dispose();
			}
		}

		return bdir.BasicInfo;
	}

	/// <summary>
	/// Always asks for the component named "HDD"; the proxy returns the array directly, so there is
	/// no response object to clean up.
	/// </summary>
	public abstractComponentType[] GetComponentInfo()
	{
		getComponentInfo gci = null;
		abstractComponentType[] rtn = null;

		try
		{
			if (m_client == null)
			{
				Init();
			}

			if (m_token == null)
			{
				Login();
			}

			// Lazy Open
			if (m_client.State != ServiceModel.CommunicationState.Opened)
			{
				m_client.Open();
			}

			gci = new getComponentInfo();
			gci.Name = "HDD";

			try
			{
				rtn = m_client.getComponentInfo(m_token,gci);
			}
			catch (ServiceModel.FaultException<Velrotro.ZenroRix.OutputManagement.Proxy.eBridgeServiceExceptionType> e) //SessionTimeOut?
			{
				if (e.Detail.FaultType == "ERR_EBS_INVALID_TOKEN")
				{
					Login();
					rtn = m_client.getComponentInfo(m_token,gci);
				}
				else
				{
					throw e;
				}
			}
		}
		catch (Exception e)
		{
			throw e;
		}
		finally
		{
			//Clean up
			if (gci != null)
			{
				(gci as IDisposable)?.Dispose();
			}
		}



		return rtn;
	}
}
