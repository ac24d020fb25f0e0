using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// A EmptyInterceptor.
    /// </summary>
    public class EmptyInterceptor : IPrinterInterceptor
    {
        #region --- privates ---

        /// <summary>
        /// The name.
        /// </summary>
        private string name = "EmptyInterceptor";


        /// <summary>
        /// The round type.
        /// </summary>
        private string roundType = string.Empty;
        #endregion

        #region --- interface ---

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>
        /// 名稱。
        /// </returns>
        public string GetName()
        {
            // Defaults to "EmptyInterceptor" until a non-empty name is set.
            return this.name;
        }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">名稱。</param>
        public void SetName(string name)
        {
            // Null or empty names are ignored so the name never becomes blank.
            if (!string.IsNullOrEmpty(name))
            {
                this.name = name;
            }
        }

        /// <summary>
        /// Does the execute.
        /// </summary>
        /// <param name="printer">printer.</param>
        /// <returns>
        /// 執行结果。
        /// </returns>
        public object DoExecute(Printer printer)
        {
            // Pass-through interceptor: returns the printer unchanged with no side effect.
            return printer;
        }



        /// <summary>
        /// Gets the type of the round.
        /// </summary>
        /// <returns>
        /// 回合別類型。
        /// </returns>
        public string GetRoundType()
        {
            return this.roundType;
        }

        /// <summary>
        /// Sets the type of the round.
        /// </summary>
        /// <param name="type">回合別類型。</param>
        public void SetRoundType(string type)
        {
            // Unlike SetName, any value including null is accepted.
            this.roundType = type;
        }
        #endregion
    }
}
