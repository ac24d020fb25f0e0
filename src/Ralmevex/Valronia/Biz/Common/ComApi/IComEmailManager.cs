/*
 * Creates a new ComMail object for each mail to be built.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// メール管理インターフェイス
    /// </summary>
    public interface IComEmailManager
    {
        ComMail CreateMail();
    }
}
