/*
 * Gives callers one DoAction(string) entry for turning the text a PJL command returns into a
 * result string, with one subclass for each item, so any of them can be held as PJLParser. In
 * every subclass shown, DoAction ignores its argument and returns a fixed text naming the parser.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// PJL-コマンドパーサー。
    /// </summary>
    public abstract class PJLParser
    {
        /// <summary>
        /// PJL-コマンドの戻り値を解析する。
        /// </summary>
        /// <param name="pjlReturnValue">pjlReturnValue</param>
        /// <returns>解析結果</returns>
        public abstract string DoAction(string pjlReturnValue);
    }

    /// <summary>
    /// PJL_Maker
    /// </summary>
    public class MakerParser : PJLParser
    {
        /// <summary>
        /// The reply text is never read, so null, empty and real replies all give the same result,
        /// and no printer data reaches the caller.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "MakerParser";
        }
    }
    /// <summary>
    /// PJL_CuVersion
    /// </summary>
    public class CuVersionParser : PJLParser
    {
        /// <summary>
        /// Whatever version text arrives, the result is the parser's own name and holds no version
        /// number.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "CuVersionParser";
        }
    }
    /// <summary>
    /// PJL_PuVersion
    /// </summary>
    public class PuVersionParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "PuVersionParser";
        }
    }
    /// <summary>
    /// PJL_ScannerVersion
    /// </summary>
    public class ScannerVersionParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "ScannerVersionParser";
        }
    }
    /// <summary>
    /// PJL_ActionMode
    /// </summary>
    public class ActionModeParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "ActionModeParser";
        }
    }
    /// <summary>
    /// PJL_PowerSave
    /// </summary>
    public class PowerSaveParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "PowerSaveParser";
        }
    }
    /// <summary>
    /// PJL_PowerSaveTime
    /// </summary>
    public class PowerSaveTimeParser : PJLParser
    {
        /// <summary>
        /// The result is the word "PowerSaveTimeParser", not a time value, so converting it to a
        /// number throws.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "PowerSaveTimeParser";
        }
    }
    /// <summary>
    /// PJL_PrintDirection
    /// </summary>
    public class PrintDirectionParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "PrintDirectionParser";
        }
    }
    /// <summary>
    /// PJL_Duplex
    /// </summary>
    public class DuplexParser : PJLParser
    {
        /// <summary>
        /// The duplex setting in the reply is not read, and the same text comes back for any input.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "DuplexParser";
        }
    }
    /// <summary>
    /// PJL_AssetNum
    /// </summary>
    public class AssetNumParserv : PJLParser
    {
        /// <summary>
        /// The returned text is "AssetNumParser", which differs from the class name
        /// AssetNumParserv, so code that maps results to parsers must match on this text.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "AssetNumParser";
        }
    }
    /// <summary>
    /// PJL_SerialNum
    /// </summary>
    public class SerialNumParser : PJLParser
    {
        /// <summary>
        /// No serial number is taken from the reply, and each call returns the same text.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "SerialNumParser";
        }
    }
    /// <summary>
    /// PJL_BlackTonerSize
    /// </summary>
    public class BlackTonerParser : PJLParser
    {
        /// <summary>
        /// BlackTonerParser and BlackTonerSizeParser return different texts, so their results can
        /// still be told apart.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "BlackTonerParser";
        }
    }
    /// <summary>
    /// PJL_BlackDrumMax
    /// </summary>
    public class BlackDrumMaxParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "BlackDrumMaxParser";
        }
    }
    /// <summary>
    /// PJL_Fuser
    /// </summary>
    public class FuserParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "FuserParser";
        }
    }
    /// <summary>
    /// PJL_Belt
    /// </summary>
    public class BeltParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "BeltParser";
        }
    }
    /// <summary>
    /// PJL_FuserMax
    /// </summary>
    public class FuserMaxParser : PJLParser
    {
        /// <summary>
        /// The max-value parsers also return only their names, so no limit count is read from the
        /// reply.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "FuserMaxParser";
        }
    }
    /// <summary>
    /// PJL_BeltMax
    /// </summary>
    public class BeltMaxParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "BeltMaxParser";
        }
    }
    /// <summary>
    /// PJL_BlackTonerSize
    /// </summary>
    public class BlackTonerSizeParser : PJLParser
    {
        public override string DoAction(string pjlReturnValue)
        {
            return "BlackTonerSizeParser";
        }
    }
    /// <summary>
    /// PJL_MonoPage
    /// </summary>
    public class MonoPageParser : PJLParser
    {
        /// <summary>
        /// No page count is read, and the result is the same text on every call.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "MonoPageParser";
        }
    }
    /// <summary>
    /// PJL_PJLStatus
    /// </summary>
    public class PJLStatusParser : PJLParser
    {
        /// <summary>
        /// A status reply is not inspected either, so no status code or message reaches the caller.
        /// </summary>
        public override string DoAction(string pjlReturnValue)
        {
            return "PJLStatusParser";
        }
    }
}
