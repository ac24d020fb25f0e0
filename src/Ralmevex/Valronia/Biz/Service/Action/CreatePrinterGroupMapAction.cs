using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Action for create printer group map.
    /// </summary>
    public class CreatePrinterGroupMapAction : Action
    {
        #region private member varibale
        private readonly string mapName;
        #endregion
        /// <summary>
        /// Initialize CreatePrinterGroupMapAction's instance.
        /// </summary>
        /// <param name="mapName"> the name of printer group.</param>
        public CreatePrinterGroupMapAction(string mapName)
        {
            this.mapName = mapName;
        }
        /// <summary>
        /// The result is whatever CreateMap returns for the name.
        /// </summary>
        public override void DoExecute(Action act)
        {
            act.SetResult(PrinterGroupMapUtil.GetInstance().CreateMap(mapName));
        }
    }
}
