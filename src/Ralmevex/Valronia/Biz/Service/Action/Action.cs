/*
 * Base for units of work that run through the scheduler component. Run registers the instance as
 * an action item, has the scheduler execute it, removes the item, and turns a non-success outcome
 * into a FaultException. Execution ends in the subclass's DoExecute, reached through the
 * actionHandler delegate; DoExecute stores its output with SetResult, and callers read it back
 * with GetResult. The class also carries static helpers that pair each byte of a string with a
 * random byte in a Base64 form, and undo that pairing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 活动的抽象类
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true)]
    public abstract class Action : AbstractActionEvent, IExecute
    {
        /// <summary>
        /// Output written by SetResult and read by GetResult and GetData; it stays null until a
        /// subclass sets it.
        /// </summary>
        private object result;

        /// <summary>
        /// Delegate called by Execute; the constructor points it at DoExecute, so a subclass can
        /// replace it to change what runs.
        /// </summary>
        protected ActionHandler actionHandler;

        protected ActionObserver observer;

        /// <summary>
        /// Get last exception.
        /// </summary>
        protected GaiaException exception;

        /// <summary>
        /// Action 类构造函数
        /// </summary>
        protected Action()
        {
            actionHandler = DoExecute;
        }

        #region IServiceAction 成员

        /// <summary>
        /// 执行活动
        /// </summary>
        [FaultContract(typeof(int))]
        public void Run()
        {
            var schedule = SchedulerFactory.GetInstance().GetComponent();

            var actionItem = schedule.CreateAction(this);

            schedule.AddAction(actionItem);
            // ExecuteAction returns the outcome as a GaiaException instead of throwing it, and the
            // outcome is kept in the exception field for subclasses.
            exception = schedule.ExecuteAction(actionItem.ActionName, this);

            // The item is removed before the outcome is checked, so a failed run does not stay
            // registered with the scheduler; if ExecuteAction itself throws, this line is skipped.
            schedule.DeleteAction(actionItem.ActionName);

            // A null outcome or GaiaError.Success counts as success; otherwise the fault text is
            // the error message with the inner exception's message in parentheses, e.g. "Delete
            // failed (Timeout)".
            if (exception != null && exception.GetError() != GaiaError.Success)
            {
                var errMsg = exception.GetErrorMsg();
                if (exception.GetException() != null)
                {
                    errMsg = string.Format("{0} ({1})", errMsg, exception.GetException().Message);
                }
                throw new FaultException(errMsg);
            }
        }

        /// <summary>
        /// 设置活动执行结果
        /// </summary>
        /// <param name="res">执行结果</param>
        public void SetResult(object res)
        {
            result = res;
        }

        /// <summary>
        /// 获取执行结果
        /// </summary>
        /// <returns>执行结果</returns>
        public T GetResult<T>()
        {
            // A direct cast: a null result read as a value type throws NullReferenceException, and
            // a result of another type throws InvalidCastException.
            return (T)result;
        }

        /// <summary>
        /// 初始化活动
        /// </summary>
        public void Initialize()
        {
            return;
        }

        /// <summary>
        /// 发放活动资源
        /// </summary>
        public void Release()
        {
            return;
        }

        /// <summary>
        /// 获取活动资料
        /// </summary>
        /// <returns>活动资料</returns>
        public object GetData()
        {
            return result;
        }

        /// <summary>
        /// 处理实际的Action请求
        /// </summary>
        /// <param name="actionEvent">活动事件</param>
        /// <param name="executeTime">激活时间</param>
        public void Execute(AbstractActionEvent actionEvent, DateTime executeTime)
        {
            // do the real execute
            actionHandler(this);
        }

        /// <summary>
        /// 处理实际的Action请求
        /// </summary>
        /// <param name="act">BizAction</param>
        public abstract void DoExecute(Action act);

        #endregion

        #region Common

        /// <summary>
        /// 从字典中获取指定键值的对应值。
        /// </summary>
        /// <param name="dictionary">字典</param>
        /// <param name="key">指定键值</param>
        /// <returns>值</returns>
        public string GetDictionaryValueByKey(Dictionary<string, string> dictionary, string key)
        {
            string value = string.Empty;
            // A missing key yields an empty string, not null; a null dictionary or key throws.
            if (dictionary.ContainsKey(key))
            {
                value = dictionary[key];
            }
            return value;
        }

        #endregion

        /// <summary>
        /// 获取可用的执行观察者。
        /// </summary>
        protected ActionObserver GetObserver()
        {
            // Makes ten passes and sleeps 100 ms on each pass while the observer has no Exception,
            // so it waits about one second at most. It does not exit early: once Exception is set
            // it only stops sleeping, and it returns the observer either way.
            for (int i = 0; i < 10; i++)
            {
                if (observer.Exception == null)
                {
                    Thread.Sleep(100);
                }
            }

            return observer;
        }

        /// <summary>
        /// 生成分享文件接口用密码解密方法。
        /// </summary>
        /// <param name="szString">解密前数据</param>
        /// <returns>解密后数据</returns>
        public static string DecryptedPasswordData(string szString)
        {
            // Null or empty input returns an empty string; input that is not valid Base64 throws
            // FormatException.
            if (string.IsNullOrEmpty(szString))
            {
                return string.Empty;
            }

            byte[] myOriBytes = Convert.FromBase64String(szString);
            // Each output byte comes from one pair of input bytes; with an odd byte count the last
            // byte is dropped, e.g. 5 bytes give 2.
            byte[] myDecryptBytes = new byte[myOriBytes.Length / 2];

            int i = 0;
            int j = 0;
            for (; i < myOriBytes.Length; i++)
            {
                // Acts on the second byte of each pair and XORs it with the first, undoing the
                // encryption step: the pair (0x10, 0x51) gives 0x41.
                if (i % 2 != 0)
                {
                    myDecryptBytes[j++] = (byte)(myOriBytes[i - 1] ^ myOriBytes[i]);
                }
            }

            // Encoding.Default must match the encoding used in EncryptedPasswordData, or
            // multi-byte characters come back wrong.
            return Encoding.Default.GetString(myDecryptBytes);
        }

        /// <summary>
        /// 生成分享文件接口用密码加密方法。
        /// </summary>
        /// <param name="szString">加密前数据</param>
        /// <returns>加密后数据</returns>
        public static string EncryptedPasswordData(string szString)
        {
            if (string.IsNullOrEmpty(szString))
            {
                return string.Empty;
            }

            // Surrounding whitespace is removed before encoding, so decrypting returns the trimmed
            // string.
            szString = szString.Trim();

            byte[] myOriBytes = Encoding.Default.GetBytes(szString);
            // Each data byte becomes a random byte followed by that byte XOR the data byte, so the
            // output is always twice the input byte count.
            byte[] myEncryptBytes = new byte[myOriBytes.Length * 2];

            Random random = new Random();
            int i = 0;
            int j = 0;
            for (; i < myOriBytes.Length; i++)
            {
                // Random.Next(1, 255) yields 1 to 254, so the random byte itself is never zero.
                int data = random.Next(1, 255);
                myEncryptBytes[j] = (byte)(data & 255);
                myEncryptBytes[j + 1] = (byte)(myEncryptBytes[j] ^ myOriBytes[i]);
                if (myEncryptBytes[j + 1].Equals(0)) //	防止base64时会出现"\0"导致截取字符串发生错误
                {
                    // Stepping i back and skipping j += 2 retries the same data byte with a new
                    // random byte. A zero appears only when the random byte equals the data byte,
                    // e.g. both 0x41, and a zero data byte never triggers a retry.
                    i--;
                    continue;
                }
                j += 2;
            }

            return Convert.ToBase64String(myEncryptBytes);
        }
    }
}
