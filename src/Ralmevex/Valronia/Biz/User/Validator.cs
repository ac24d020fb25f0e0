namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// Pairs a standard value and an error message with an IExecuter that decides whether a value
    /// passes.
    /// </summary>
    public class Validator : IValidator
    {
        /// <summary>
        /// 標準値
        /// </summary>
        private string standard;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// IExecuter
        /// </summary>
        private IExecuter executer;

        /// <summary>
        /// Validatorのインスタンスを生成します。
        /// </summary>
        /// <param name="standard">標準値</param>
        /// <param name="errorMessage">エラーメッセージ</param>
        /// <param name="excuter">IExecuter</param>
        public Validator(string standard, string errorMessage, IExecuter excuter)
        {
            this.standard = standard;
            this.errorMessage = errorMessage;
            this.executer = excuter;
        }

        /// <summary>
        /// バリデートチェック
        /// </summary>
        /// <param name="value">チェック値</param>
        public bool Check(string value)
        {
            // Null and empty values always pass, so a required-value rule cannot be enforced here.
            // This also keeps executers such as Maxlength from seeing a null value.
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            // The standard is passed as an unparsed string, and each executer decides how to read
            // it.
            return this.executer.Execute(value, standard);
        }

        /// <summary>
        /// 標準値を取る
        /// </summary>
        public string GetStandard()
        {
            return this.standard;
        }

        /// <summary>
        /// IExecuterを取る
        /// </summary>
        public IExecuter GetExecuter()
        {
            return this.executer;
        }

        /// <summary>
        /// エラーメッセージを取る
        /// </summary>
        public string GetErrorMessage()
        {
            return this.errorMessage;
        }
    }
}
