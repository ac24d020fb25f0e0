namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// 検索応答イベント。見つかったプリンター毎に一回、検索終了時にnullで一回呼ばれる。
    /// </summary>
    public delegate void ComDiscoveryHandler(PrinterInfo printerInfo);
}
