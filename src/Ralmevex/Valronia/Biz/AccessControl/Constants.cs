namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// Constant values shared by the device user, role and group managers.
    /// </summary>
    public static class Constants
    {
        public const string STR_EMPTY = "";
        public const uint UINT_ZERO = 0;
        public const uint UINT_ONE = 1;
    }
}
