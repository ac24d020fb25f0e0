/*
 * Returns true when value matches the regular expression in standard, and returns true when
 * standard is null or empty.
 */
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.User
{
	public class Email : IExecuter
	{
		public bool Execute(string value, string standard)
		{
			if (string.IsNullOrEmpty(standard)) return true;

			string pattern = standard;
			Regex regex = new Regex(pattern);
			return regex.IsMatch(value);
		}
	}
}
