/*
 * Converts the log-deletion settings model between its Gui and Biz forms in both directions. Each
 * method builds a new object on the other side and copies the same four properties by plain
 * assignment: IsAlive, DelLogDate, Execute and ConnetFlagKey.
 */
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    /// <summary>
    /// ログ削除モデル拡張クラス
    /// </summary>
    public static class DeleteLogModelEx
    {
        /// <summary>
        /// Bizの方へ変換する
        /// </summary>
        /// <param name="obj">Guiの値</param>
        /// <returns>Bizの値</returns>
        public static Biz.Models.DeleteLogModel ToBizDeleteLogModel(this Gui.Models.DeleteLogModel obj)
        {
            // A null obj throws NullReferenceException at the first property read. The method only
            // reads obj and returns a new instance.
            Biz.Models.DeleteLogModel model = new Biz.Models.DeleteLogModel()
            {
                IsAlive = obj.IsAlive,
                DelLogDate = obj.DelLogDate,
                Execute = obj.Execute,
                ConnetFlagKey = obj.ConnetFlagKey
            };
            return model;
        }

        /// <summary>
        /// Guiの方へ変換する
        /// </summary>
        /// <param name="obj">Bizの値</param>
        /// <returns>Guiの値</returns>
        public static Gui.Models.DeleteLogModel ToGuiDeleteLogModel(this Biz.Models.DeleteLogModel obj)
        {
            // Mirror of the Biz conversion with the same four names on both sides, so a Gui to Biz
            // to Gui round trip gives back the same values.
            Gui.Models.DeleteLogModel model = new Gui.Models.DeleteLogModel()
            {
                IsAlive = obj.IsAlive,
                DelLogDate = obj.DelLogDate,
                Execute = obj.Execute,
                ConnetFlagKey = obj.ConnetFlagKey
            };
            return model;
        }
    }
}
