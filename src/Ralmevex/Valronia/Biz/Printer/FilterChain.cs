/*
 * Holds an ordered list of Filter objects and runs them against a printer, passing the printer
 * only when every filter returns true. Evaluation stops at the first filter that returns false,
 * through an explicit loop or through Enumerable.All. The list exists only after the first
 * AddFilter call, and most Chain overloads throw a GaiaException when it is still missing. The
 * overloads that take a printer-type name skip filtering for the Discovery type, and the SNMP one
 * instead runs only the deep-sleep filters.
 */
using System.Collections.Generic;
using System.Linq;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// フィルタチェーンクラス
    /// </summary>
    public class FilterChain
    {
        /// <summary>
        /// 顧客機固有フィルタのリスト
        /// </summary>
        private List<Filter> filters;

        /// <summary>
        /// フィルタを追加します。
        /// </summary>
        /// <param name="filter">追加するフィルタ</param>
        public void AddFilter(Filter filter)
        {
            // Rejecting null here means the Chain loops never call a method on a null filter.
            if (filter == null)
            {
                throw new GaiaException("filter is null", GaiaError.PARAM_NULL_ERR, GaiaLevel.ERROR);
            }

            // The list is created lazily, so a chain that never had a filter added throws in Chain
            // instead of passing.
            if (filters == null)
            {
                filters = new List<Filter>();
            }

            this.filters.Add(filter);
        }

        /// <summary>
        /// Chainの引数にプリンタを渡して、登録したFilterを実行。
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <returns>フィルタ処理のリザルト</returns>
        public bool Chain(Printer printer)
        {
            if (filters == null)
            {
                throw new GaiaException("filters is null", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            // Filters run in the order they were added, and the first false result ends the loop
            // without running the rest.
            foreach (var filter in this.filters)
            {
                var result = filter.Chain(printer);

                if (!result)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Chainの引数にプリンタを渡して、登録したFilterを実行。
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <param name="pinterTypePropertyInfoName">pintertypeプロパティ名，Discoveryならフィルタ処理をスキップ</param>
        /// <returns>フィルタ処理のリザルト</returns>
        internal bool Chain(Printer printer, string pinterTypePropertyInfoName)
        {
            // For the Discovery printer type the filters are bypassed and the printer passes.
            if (pinterTypePropertyInfoName.Equals(PrinterMetaFixedNode.Discovery.ToString()))
            {
                return true;
            }

            return this.Chain(printer);
        }

        /// <summary>
        /// フィルタチェーンするにあたり、SNMPセンダーが必要なfilter.Chianのインスタンス
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <param name="sender">SNMP送信情報</param>
        /// <returns>フィルタ処理のリザルト</returns>
        internal bool Chain(Printer printer, IComSnmpSender sender)
        {
            if (filters == null)
            {
                throw new GaiaException("filters is null", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            // All short-circuits on the first false, so later filters are not run, matching the
            // explicit loop above.
            return filters.All(filter => filter.Chain(printer, sender));
        }

        /// <summary>
        /// フィルタチェーンするにあたり、PJLセンダーが必要なfilter.Chianのインスタンス
        /// </summary>
        /// <param name="printer">アクセスコントローラ対象の設定アイテム情報</param>
        /// <param name="sender">PJL送信情報</param>
        /// <returns>フィルタ処理のリザルト</returns>
        internal bool Chain(Printer printer, IComPjlSender sender)
        {
            if (filters == null)
            {
                throw new GaiaException("filters is null", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
            }

            return filters.All(filter => filter.Chain(printer, sender));
        }

        internal bool Chain(Printer printer, string pinterTypePropertyInfoName, IComSnmpSender sender)
        {
            var result = true;

            if (pinterTypePropertyInfoName.Equals(PrinterMetaFixedNode.Discovery.ToString()))
            {
                foreach (var filter in filters)
                {
                    // Filters are matched by the text of ToString, which is the type's full name
                    // unless overridden. The returned result is the last matching filter's, and it
                    // stays true when no filter matches.
                    if (filter.ToString().Contains("DeepSleepFilter"))
                    {
                        result = filter.Chain(printer, sender);
                    }
                }

                return result;
            }

            return this.Chain(printer, sender);
        }
    }
}
