namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// Alert Log
    /// </summary>
    public class AlertLog
    {
        /// <summary>
        /// log 'value key'
        /// </summary>
        public int PrinterId { get; set; }

        /// <summary>
        /// log content
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// log 'value'
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// code exec count
        /// </summary>
        public string Count { get; set; }

        /// <summary>
        /// log name
        /// </summary>
        public string LogName { get; set; }

        /// <summary>
        /// get text
        /// </summary>
        /// <returns>text</returns>
        public override string ToString()
        {
            // ToString yields only the log text, so display and string concatenation never show
            // the code or count.
            return Text;
        }

        /// <summary>
        /// get log name
        /// </summary>
        /// <returns>string</returns>
        public string GetLogName()
        {
            // Returns the same value as LogName.
            return LogName;
        }
    }
}
