/*
 * Passes a value whose character count is within the integer limit given in standard. For example,
 * "abcde" with "5" gives 5 <= 5, which is true.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public class Maxlength : IExecuter
    {

        /// <summary>
        /// 最大値以内はtrueを返す
        /// </summary>
        public bool Execute(string value, string standard)
        {

            if (value.Length <= int.Parse(standard))
            {
                return true;
            }

            return false;
        }
    }
}
