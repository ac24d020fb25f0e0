namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    public class LessThan : Operation
    {
        /// <summary>   
        /// 构造函数
        /// </summary>   
        /// <param name = "standard" > The standard.</param>   
        public LessThan(string standard)
            : base(standard)
        {
        }

        /// <summary>   
        /// Validates the specified inner.
        /// </summary>   
        /// <param name = "inner" > The inner.</param>   
        /// <returns> </returns>   
        public override bool Validate(string inner)
        {
            // Both values parse with the current culture; a null, unparsable or overflowing value
            // on either side returns false.
            try
            {
                //小于
                decimal innerValue = decimal.Parse(inner);
                decimal standard = decimal.Parse(this.standard);
                // Strict comparison: "5" against "5" is false.
                return innerValue < standard;
            }
            catch
            {
                return false;
            }
        }
    }
}
