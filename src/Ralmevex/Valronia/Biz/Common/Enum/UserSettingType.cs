namespace Ralmevex.Valronia.Biz.Common.Enum
{
    /// <summary>
    /// User setting keys (the names UserManager stores the user's settings under).
    /// </summary>
    public enum UserSettingType
    {
        Pin,
        LanguageCode,
        CardInfo
    }
}
