namespace Ralmevex.Valronia.Biz.JobAccount
{
    /// <summary>
    /// Vendor ids returned by PrinterEx.GetVenderId.
    /// </summary>
    public enum VenderID
    {
        TTech = 4
    }
}
