namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// PJL属性のマスタ（シングルトン）。The component drops it on release together with
    /// PrinterMetaParser, so a restart builds both again.
    /// </summary>
    public class PrinterPJLPropertyMaster
    {
        private static readonly object mainLock = new object();

        private static volatile PrinterPJLPropertyMaster instance;

        private PrinterPJLPropertyMaster()
        {
        }

        public static PrinterPJLPropertyMaster GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new PrinterPJLPropertyMaster();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// インスタンスを破棄する
        /// </summary>
        public void ClearInstance()
        {
            lock (mainLock)
            {
                instance = null;
            }
        }
    }
}
