/*
 * Passes when the value has at least as many characters as the standard read as an integer; "abc"
 * against "3" passes, "ab" fails, and a non-numeric standard makes Int32.Parse throw.
 */
using System;



namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// 比较最小长度
    /// </summary>
    public class Minlength : IExecuter
    {
        public bool Execute(string value, string standard)
        {
            if (value.Length >= Int32.Parse(standard))
            {
                return true;
            }

            return false;
        }
    }

}
