/*
 * Declares an empty formula class whose only constructor does nothing.
 */
namespace Ralmevex.Valronia.Biz.JobAccount
{
	class JobAccountFormula
	{
		public JobAccountFormula ()
		{
		}
	}
}
