/*
 * Declares an inform entity contract: adding and deleting entity ids, sending error notices and
 * sending database-size notices.
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    public interface IInformEntity
    {
        void AddInformEntityId(string id);
        void DeleteInfromEntityId(string id);
        void CommonSend(string errorCodes, string action);
        bool DBSizeExceedSend(string language, long myDBFileSize);
    }
}
