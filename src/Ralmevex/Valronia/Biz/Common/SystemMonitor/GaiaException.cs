/*
 * Carries an error message, an optional inner exception, a GaiaError category and a GaiaLevel
 * through the system monitor. The constructors that take a GaiaError also log the message as the
 * object is built, unless the message is exactly "No Error". Logging goes to the ISystemMonitor
 * obtained from SystemMonitorFactory, or to the static Log.WriteLog when that lookup yields null.
 * The message is kept in its own field and is not passed to the base Exception, so callers read it
 * through GetErrorMsg. GetObjectData and the protected constructor carry all four fields across
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the System Monitor EXception Class.
    /// </summary>
    [Serializable]
    public class GaiaException : Exception
    {
        private static volatile object _fileLock = new object();
        [DataMember]
        private string errorMessage;

        private readonly Exception exception;
        [DataMember]
        private GaiaError error;

        [DataMember]
        private GaiaLevel level;

        private readonly ISystemMonitor _systemMonitor;

        /// <summary>
        /// 异常类的默认构造函数
        /// </summary>
        public GaiaException()
        {
            // Resolves the monitor through the factory singleton, whose parameterless
            // GetSystemMonitorComponent creates a SystemController on first use.
            _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
        }

        /// <summary>
        /// 构造一个只包含异常信息的异常对象，供客户端调用
        /// </summary>
        /// <param name="message">异常信息</param>
        /// <param name="error">GAIA之定义错误信息</param>
        /// <param name="level">级别</param>
        public GaiaException(string message, GaiaError error, GaiaLevel level)
        {
            _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
            errorMessage = message;
            this.error = error;
            this.level = level;
            // A message of exactly "No Error" is stored but not logged; the message must not be
            // null, since Equals is called on it.
            if (message.Equals("No Error"))
            {
                return;
            }

            // Second lookup if the first returned null; when both give null the message goes to
            // the static Log instead.
            if (_systemMonitor == null)
            {
                _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
            }

            if (_systemMonitor != null)
            {
                _systemMonitor.WriteLog("GaiaException", "GaiaException----->", message);
            }
            else
            {
                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GaiaException----->", message);
            }
        }

        /// <summary>
        /// 构造一个个包括异常信息和异常对象的异常对象
        /// </summary>
        /// <param name="message">异常信息</param>
        /// <param name="e">异常对象</param>
        /// <param name="error">GAIA之定义错误信息</param>
        /// <param name="level">级别</param>
        public GaiaException(string message, Exception e, GaiaError error, GaiaLevel level)
        {
            errorMessage = message;
            exception = e;
            this.error = error;
            this.level = level;
            if (message.Equals("No Error"))
            {
                return;
            }

            // This constructor has not assigned the read-only monitor field before this point, so
            // the lookup always runs here.
            if (_systemMonitor == null)
            {
                _systemMonitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
            }

            if (_systemMonitor != null)
            {
                // Unlike the three-argument constructor, the caller's message is appended to the
                // second argument and the inner exception's Message is what gets logged, so e must
                // be non-null here.
                _systemMonitor.WriteLog("GaiaException", "GaiaException----->" + message, e.Message);
            }
            else
            {
                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GaiaException----->" + message, e.Message); 
            }
        }

        /// <summary>
        /// An exception with an error and the default level.
        /// </summary>
        public GaiaException(string message, GaiaError error)
            : this(message, error, default(GaiaLevel))
        {
        }

        /// <summary>
        /// An exception with an inner exception, an error and the default level.
        /// </summary>
        public GaiaException(string message, Exception e, GaiaError error)
            : this(message, e, error, default(GaiaLevel))
        {
        }

        /// <summary>
        /// Writes the error message to the log.
        /// </summary>
        public void Logger()
        {
            // Logs through the static Log directly, never through the monitor, using the stored
            // message.
            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GaiaException----->", GetErrorMsg());
        }

        /// <summary>
        /// 构造一个只包含异常信息的异常对象
        /// </summary>
        /// <param name="message">异常信息</param>
        public GaiaException(string message)
        {
            // The message-only constructors neither look up the monitor nor log, and they leave
            // error and level at their enum defaults.
            errorMessage = message;
        }

        /// <summary>
        /// 构造一个既包含异常信息又包含异常对象的异常类
        /// </summary>
        /// <param name="message">异常信息</param>
        /// <param name="e">异常对象</param>
        public GaiaException(string message, Exception e)
        {
            errorMessage = message;
            exception = e;
        }

        /// <summary>
        /// 反序列化构造函数
        /// </summary>
        protected GaiaException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the names written by GetObjectData; error and level were stored as enum
            // member names, so renaming a member makes Enum.Parse fail for data serialized under
            // the old name.
            errorMessage = info.GetString("errorMessage");
            exception = (Exception)info.GetValue("exception", typeof(Exception));
            error = (GaiaError)System.Enum.Parse(typeof(GaiaError), info.GetString("error"));
            level = (GaiaLevel)System.Enum.Parse(typeof(GaiaLevel), info.GetString("level"));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
        SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info,
            StreamingContext context)
        {
            // Enums are written as their names to match the parsing in the protected constructor,
            // and the keys used here and there must stay identical.
            info.AddValue("errorMessage", errorMessage);
            info.AddValue("exception", exception);
            info.AddValue("error", error.ToString());
            info.AddValue("level", level.ToString());
            base.GetObjectData(info, context);
        }
       
        /// <summary>
        /// 取得错误类型
        /// </summary>
        /// <returns></returns>
        public GaiaError GetError()
        {
            return error;
        }

        /// <summary>
        /// 取得错误等级
        /// </summary>
        /// <returns></returns>
        public GaiaLevel GetLevel()
        {
            return level;
        }

        /// <summary>
        /// 取得异常错误信息
        /// </summary>
        /// <returns></returns>
        public string GetErrorMsg()
        {
            return errorMessage;
        }

        /// <summary>
        /// 取得异常对象
        /// </summary>
        /// <returns></returns>
        public Exception GetException()
        {
            return exception;
        }
    }
}
