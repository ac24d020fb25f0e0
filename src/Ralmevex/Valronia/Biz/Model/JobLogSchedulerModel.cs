/*
 * Data holder for scheduler entries as a string dictionary plus two string lists.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Model
{
	public class JobLogSchedulerModel
	{
		public Dictionary<string, string> schedulerList { get; set; }
        public List<string> timeList { get; set; }
        public List<string> updataTimeList { get; set; }

	}
}
