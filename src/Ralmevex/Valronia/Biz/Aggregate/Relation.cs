/*
 * Holds relation strings of the form "left=right" and finds the column names they mention that a
 * given column list lacks.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Relation
    {
        private List<string> relationList;
        public Relation(List<string> list)
        {
            this.relationList = list;
        }

        /// <summary>
        /// Returns the stored list itself, so the caller's changes to it show up in later
        /// GetColumns calls.
        /// </summary>
        public List<string> GetRelation()
        {
            return relationList;
        }

        public List<ColumnData> GetColumns(List<ColumnData> list)
        {
            List<ColumnData> result = new List<ColumnData>();
            if (relationList != null)
            {
                foreach (string r in relationList)
                {
                    // Split never yields null pieces, so every piece passes the null check,
                    // including empty ones from inputs such as "A=". Each piece is kept only if
                    // ColumnData.Equals finds no match in the input list or in the result so far.
                    // A null relation list gives an empty result.
                    string[] keys = r.Split("=".ToCharArray()[0]);
                    foreach (string key in keys)
                    {
                        if (key != null)
                        {
                            ColumnData column = new ColumnData()
                            {
                                Data = key
                            };

                            if (!list.Any((s => s.Equals(column))))
                            {
                                if (!result.Any((m) => m.Equals(column)))
                                {
                                    result.Add(column);
                                }
                            }
                        }
                    }
                }
            }

            return result;

        }
    }
}
