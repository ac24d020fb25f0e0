/*
 * Operations on an FX printer at a given address. They cover PIN entries (each with two attribute
 * words), the user name, the password, the job log, the duplex mode and the port. Most calls
 * return a uint status code, and their results come back through out parameters.
 */
using System.Text;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// FXプリンター管理インターフェイス
    /// </summary>
    public interface IComFXManager
    {
        string GetFxJobLog(string address);

        uint AddFxPin(string address, uint pinId, uint attribute, uint attribute2, string password);

        uint SetFxPin(string address, uint pinId, uint attribute, uint attribute2, string password);

        uint DeleteFxPin(string address, uint pinId, string password);

        uint DeleteAllFxPin(string address, string password);

        uint GetFxPinAttribute(string address, uint pinId, out uint attribute, out uint attribute2, string password);

        uint InfoMaxUserID(string address, out uint maxUser, string password);

        uint InfoFxUserID(string address, out uint[] pinId, string password);

        uint InfoFxUserIDAttribute(string address, out uint attribute, out uint attribute2, string password);

        uint SetFxUserIDUserName(string address, string namePin, string password);

        /// <summary>
        /// The name is written into the StringBuilder the caller passes, not into a return value.
        /// </summary>
        uint GetFxUserIDUserName(string address, StringBuilder namePin, string password);

        uint StartFxJobLog(string address);

        uint EndFxJobLog(string address);

        uint InfoFxJobLog(string address, out uint start);

        uint GetFxJobLogVersion(string address, out uint jobLogVersion);

        uint SupportFxAccessControl(string address);

        uint SetFxDuplexMode(string address, uint value);

        uint RegistPassword(string address, string password);

        /// <summary>
        /// OpenPort and ClosePort return bool, unlike the uint status returned by the other calls.
        /// </summary>
        bool OpenPort(string address);

        bool ClosePort(string address);
    }
}
