/*
 * Refreshes collected data for one printer, a printer group or all printers; each scope also has
 * an overload taking an extra propertyInfo string.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
namespace Ralmevex.Valronia.Biz.Common.Collect
{
    //打印机刷新采集
    /// <summary>
    /// refresh collect
    /// </summary>
    public interface IRefreshCollect
    {
        ICollectData RefreshPrinter(int printerId);

        ICollectData RefreshPrinter(int printerId, string propertyInfo);

        ICollectData RefreshPrinterGroup(int groupId, string propertyInfo);

        ICollectData RefreshPrinterGroup(int groupId);

        ICollectData RefreshAll();

        ICollectData RefreshAll(string propertyInfo);
    }
}
