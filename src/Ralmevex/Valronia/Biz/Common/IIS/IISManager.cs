/*
 * Creates, removes and tunes IIS sites and application pools through the ServerManager API, with
 * each site and its pool sharing one name. Every public method opens its own ServerManager and
 * commits its own changes, so no state is shared between calls. StartIIS stops any site already
 * serving the requested port, deletes any same-named site and pool, then rebuilds both. StopIIS
 * deletes them, ChangeIIS raises a pool's idle timeout within limits, and appPool_Recycle brings a
 * pool and site back up. Progress and caught failures go to ServiceManager.WriteLog.
 */
using System;
using Microsoft.Web.Administration;
using Ralmevex.Valronia.Biz.Common.WinService;

namespace Ralmevex.Valronia.Biz.Common.IIS
{
   public class IISManager
   {
       #region 操作IIS
       /// <summary>
       /// 关闭IIS服务
       /// </summary>
       /// <param name="siteName">关闭的站点名称</param>
       public static void StopIIS(string siteName)
       {
           // Major version 5 on NT means Windows 2000, XP or Server 2003. The method returns
           // before a ServerManager is created, so nothing is removed on those systems.
           if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 5) // Win2003不支持，直接返回
               return;
           ServerManager i_server = new ServerManager();
           Site i_site = i_server.Sites[siteName];
           if (i_site != null)
           {
               try
               {
                   i_site.Stop();
                   i_site.Delete();
                   i_server.CommitChanges();
               }
               catch
               {
                   // 站点尚在运行时调用StopServer()会抛执行异常
               }
           }

           // The pool is looked up by the site's own name because StartIIS creates both under
           // siteName. A null check is still needed because the pool may not exist.
           ApplicationPool i_appPool = i_server.ApplicationPools[siteName];
           if (i_appPool != null) // 之前的程序版本pool尚未生成，需要判定
           {
               try
               {
                   i_appPool.Stop();
                   i_appPool.Delete();
                   i_server.CommitChanges();
               }
               catch
               {
                   // 程序池尚在运行时调用StopServer()会抛执行异常
               }
           }
       }
       protected static string _get_port(Site site)
       {
           if (site == null) return "0";
           string strPort = "";
           try
           {
               // 模式1: [netTcp] *:808:*I
               // 模式2: [http] *:1516:777.7.90.154

               foreach (Microsoft.Web.Administration.Binding b in site.Bindings)
               {
                   ServiceManager.WriteLog(string.Format("Site \"{0}\" ==>BindingInformation <<{1}>>.", site.Name, b.BindingInformation));

                   string strInfo = b.BindingInformation;
                   int index1 = strInfo.IndexOf(':');
                   int index2 = strInfo.LastIndexOf(':');
                   if (index1 != -1 && index2 != -1)
                   {
                       if (index1 == index2)
                       {
                           // 模式1: [netTcp] *:808:*
                           for (int i = index1 + 1; i < strInfo.Length; i++)
                           {
                               if (strInfo[i] >= '0' && strInfo[i] <= '9')
                                   strPort += strInfo[i];
                           }
                       }
                       else
                       {
                           // 模式2: [http] *:1516:777.7.90.154
                           // 模式3: [http] interface:port: _dev001
                           strPort = strInfo.Substring(index1 + 1, index2 - index1 - 1);
                       }
                   }
               }
           }
           catch { }

           if (string.IsNullOrEmpty(strPort)) strPort = "0";
           return strPort;
       }
       /// <summary>
       /// Parses a single binding string the same way as _get_port, but returns "" rather than "0"
       /// when there is no colon or no digits. For example, "*:8080:" gives "8080".
       /// </summary>
       private static string _binding_port(string strInfo)
       {
           int index1 = strInfo.IndexOf(':');
           int index2 = strInfo.LastIndexOf(':');
           if (index1 == -1) return "";
           if (index1 != index2) return strInfo.Substring(index1 + 1, index2 - index1 - 1);
           string digits = "";
           for (int i = index1 + 1; i < strInfo.Length; i++)
               if (strInfo[i] >= '0' && strInfo[i] <= '9') digits += strInfo[i];
           return digits;
       }
       /// <summary>
       /// idelTime is in minutes, since the TimeSpan arguments are hours, minutes and seconds.
       /// portNumber is only logged. When no pool has this name, the method still returns true.
       /// </summary>
       public static bool ChangeIIS(string siteName, string portNumber, int idelTime)
       {
           ServiceManager.WriteLog("------IISManager::ChangeIIS begin, with " + siteName + " : " + portNumber + " ------.");
           ServerManager m_server = new ServerManager();
           try
           {
               ApplicationPool i_appPool = m_server.ApplicationPools[siteName];
               if (i_appPool != null)
               {
                  TimeSpan newIdleTimeout = new TimeSpan(0,idelTime,0);
                  TimeSpan recycleTime = i_appPool.Recycling.PeriodicRestart.Time;
                  TimeSpan idleTimeout = i_appPool.ProcessModel.IdleTimeout;
                  // The change is made only when the new timeout is strictly longer than the
                  // current one and strictly shorter than the periodic recycle time. With a
                  // current timeout of 20 minutes, a recycle time of 1740 minutes and idelTime 30,
                  // the timeout is set to 30. An equal value returns false.
                  if(newIdleTimeout>idleTimeout&&recycleTime>newIdleTimeout){
                  i_appPool.ProcessModel.IdleTimeout = newIdleTimeout;
                  m_server.CommitChanges();
                  ServiceManager.WriteLog(string.Format("Application Pool {0} idelTime chenge succeed.", siteName));
                  ServiceManager.WriteLog(string.Format("idelTime is {0} idelTime chenge.", idelTime));
                  return true;}
                  else
                  {
                   ServiceManager.WriteLog(string.Format("Application Pool {0} idelTime chenge falied", siteName));
                   ServiceManager.WriteLog(string.Format("idelTime is {0} idelTime chenge.", idelTime));
                   return false;
                  }
               }
               return true;
           }
           catch
           {
               ServiceManager.WriteLog("An exception occured during change Application Pool \"" + siteName + "\".");
               return false;
           }

       }
       /// <summary>
       /// 启动IIS服务
       /// </summary>
       /// <param name="siteName">启动的站点名称</param>
       /// <param name="portNumber">启动的端口号</param>
       public static void StartIIS(string siteName, string portNumber)
       {
           ServiceManager.WriteLog("------IISManager::StartIIS begin, with " + siteName + " : " + portNumber + " ------.");
           ServerManager m_server = new ServerManager();

           // Each existing site whose port matches is stopped so the new site can bind that port.
           // The port check uses both _get_port and every individual binding, so any matching
           // binding counts. An exception on one site is logged and the loop moves on.
           foreach (Site existSite in m_server.Sites)
           {
               try
               {
                   string existPort = _get_port(existSite);
                   ServiceManager.WriteLog(string.Format("Site \"{0}\" ==> port : {1}.", existSite.Name, existPort));

                   bool onPort = portNumber == existPort;
                   foreach (Microsoft.Web.Administration.Binding b in existSite.Bindings)
                       if (_binding_port(b.BindingInformation) == portNumber) onPort = true;
                   if (onPort)
                       existSite.Stop();
               }
               catch
               {
                   string errmsg = string.Format("An exception occured at Site \"{0}\" .", existSite.Name);
                   ServiceManager.WriteLog(errmsg);
               }
           }

           #region Create Site
           // Removes any same-named site first, so the Sites.Add call below does not meet a
           // duplicate name. The "deleted" log line is written even when no such site existed.
           try
           {
               Site i_site = m_server.Sites[siteName];
               if (i_site != null)
               {
                   i_site.Stop();
                   i_site.Delete();
                   m_server.CommitChanges();
               }
               ServiceManager.WriteLog(string.Format("Site {0} deleted.", siteName));
           }
           catch
           {
               ServiceManager.WriteLog("An exception occured during delete Site \"" + siteName + "\".");
               // No op, Site not been created.
           }
           // The same-named pool is removed as well, so ApplicationPools.Add below creates a fresh
           // pool.
           try
           {
               ApplicationPool i_appPool = m_server.ApplicationPools[siteName];
               if (i_appPool != null)
               {
                   i_appPool.Stop();
                   i_appPool.Delete();
                   m_server.CommitChanges();
                   ServiceManager.WriteLog(string.Format("Application Pool {0} deleted.", siteName));
               }
           }
           catch
           {
               ServiceManager.WriteLog("An exception occured during delete Application Pool \"" + siteName + "\".");
               // No op, Site not been created.
           }

           string dirBase = AppDomain.CurrentDomain.BaseDirectory;
           // AppDomain.BaseDirectory normally ends with a separator, so GetParent returns the base
           // folder itself and .Parent goes one level up. For example, "C:\app\bin\" becomes
           // "C:\app", which serves as the site's physical path.
           dirBase = System.IO.Directory.GetParent(dirBase).Parent.FullName;

           //===========>
           m_server.ApplicationPools.Add(siteName);
           ApplicationPool i_siteAppPool = m_server.ApplicationPools[siteName];
           // The pool runs as LocalSystem with the v4.0 runtime in integrated mode as a 64-bit
           // process. These settings are written by the CommitChanges calls below.
           i_siteAppPool.ProcessModel.IdentityType = ProcessModelIdentityType.LocalSystem;
           i_siteAppPool.ManagedRuntimeVersion = "v4.0";
           i_siteAppPool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
           i_siteAppPool.Enable32BitAppOnWin64 = false;
           m_server.CommitChanges();
           m_server.CommitChanges(); // 注册两次消息，否则有时启动程序后，站点无法生效。
           ServiceManager.WriteLog(string.Format("Application Pool {0} added. Handle = {1}", siteName, i_siteAppPool));
           // <===========

           m_server.Sites.Add(siteName, "http", "*:" + portNumber + ":", dirBase);
           Site i_site2 = m_server.Sites[siteName];
           // Sites.Add creates the root application at index 0, and it is attached here to the
           // pool created above.
           i_site2.Applications[0].ApplicationPoolName = siteName;
           m_server.CommitChanges();

           Configuration config = m_server.GetApplicationHostConfiguration();
           // The classic ASP section is scoped to this site. enableParentPaths lets its pages use
           // "../" relative paths.
           ConfigurationSection aspSection = config.GetSection("system.webServer/asp", siteName);
           aspSection.SetAttributeValue("enableParentPaths", true);
           m_server.CommitChanges();
           ServiceManager.WriteLog(string.Format("Site : {0} added. Handle = {1}", siteName, i_site2));
           #endregion
       }
       /// <summary>
       /// Starts the pool if it is not already running, recycles it, then starts the site if it is
       /// stopped. These calls act on runtime state only, so nothing is committed. A failure is
       /// logged with its stack trace and not rethrown.
       /// </summary>
       public static void appPool_Recycle(string siteName)
       { 
           ServerManager iisServer = new ServerManager();
           Site site = iisServer.Sites[siteName];
           ApplicationPool pool = iisServer.ApplicationPools[siteName];
           try
           {
                if(pool!=null)

               {
                   if (pool.State != ObjectState.Started)
                   {
                       pool.Start();
                   }
                   ServiceManager.WriteLog("iis_restart-->app Poll Recycle: " + pool.State.ToString());
                   pool.Recycle();
                   ServiceManager.WriteLog("iis_restart-->app Poll Recycle: " + pool.State.ToString());
               }
          

                 if (site != null && site.State!= ObjectState.Started) {

                     site.Start();
                     ServiceManager.WriteLog("iis_restart-->Site Start: " + site.State.ToString());
                 }
          
           }
           catch (Exception e)
           {
               ServiceManager.WriteLog("IISManager-->appPool_Recycle: Exception ===>"+e.Message);
               ServiceManager.WriteLog(e.StackTrace);
           }
       }
       #endregion
   }
}
