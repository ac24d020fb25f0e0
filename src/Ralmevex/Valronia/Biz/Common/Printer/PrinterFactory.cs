/*
 * Keeps one process-wide factory and, through it, a single printer component. GetComponent(string)
 * creates the component by reflection from a type name and throws if one already exists. The
 * parameterless GetComponent hands the component out and throws while none exists, and StopServer
 * clears it so it can be created again. Before handing out a component whose load flag is false,
 * the parameterless overload waits for its pending asynchronous initialization.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public class PrinterFactory : AbstractComponentFactory
    {

        private static volatile PrinterFactory printerFactory = null;
        private static volatile object mainLock = new object();
        /// <summary>
        /// Null until GetComponent(string) succeeds and null again after StopServer; while it is
        /// set, another GetComponent(string) call throws.
        /// </summary>
        internal volatile Ralmevex.Valronia.Biz.Printer.PrinterComponent printerInstance = null;
        private static volatile object instanceLock = new object();

        private PrinterFactory()
        {
        }

        public static new PrinterFactory GetInstance()
        {
            if (printerFactory == null)
            {
                lock (mainLock)
                {
                    if (printerFactory == null)
                    {
                        printerFactory = new PrinterFactory();
                    }
                }
            }
            return printerFactory;
        }

        public IPrinterComponent GetComponent()
        {
            if (printerInstance == null)
            {
                throw new GaiaException("userInstance is null", GaiaError.ArgumentException, GaiaLevel.MonitorException);
            }
            if (!printerInstance.isPrinterLoadOk)
            {
                // Locking on the component makes waiting callers take turns, and the repeated
                // check lets a caller that waited return at once if loading finished meanwhile.
                lock (printerInstance)
                {
                    if (printerInstance.isPrinterLoadOk)
                    {
                        return printerInstance;
                    }
                    // EndInvoke blocks until the asynchronous call tracked by asyncResult has
                    // finished; the component is returned afterwards whether or not its load flag
                    // became true.
                    if (printerInstance.asyncResult != null)
                        printerInstance.initPrinterHandler.EndInvoke(printerInstance.asyncResult);
                }
            }
            return printerInstance;
        }

        public override IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new GaiaException("concreteClassName is null",
                    GaiaError.ArgumentNull, GaiaLevel.MonitorException);
            }

            if (printerInstance != null)
            {
                throw new GaiaException("userInstance is not null", GaiaError.ArgumentException, GaiaLevel.MonitorException);
            }

            // Type.GetType needs an assembly-qualified name unless the type is in the calling
            // assembly or mscorlib, and returns null when the name does not resolve.
            var type = Type.GetType(concreteClassName);
            if (type == null)
            {
                throw new GaiaException("type is null", GaiaError.ArgumentNull, GaiaLevel.MonitorException);
            }
            if (printerInstance == null)
            {
                lock (instanceLock)
                {
                    if (printerInstance == null)
                    {
                        try
                        {
                            // Passing true allows a non-public parameterless constructor; a failed
                            // cast or an exception from the constructor surfaces as a TypeWrong
                            // GaiaException.
                            printerInstance = (Ralmevex.Valronia.Biz.Printer.PrinterComponent)Activator.CreateInstance(type, true);
                        }
                        catch
                        {
                            throw new GaiaException(concreteClassName + " is not a type of PrinterComponent",
                                GaiaError.TypeWrong, GaiaLevel.MonitorException);
                        }
                    }
                }
            }
            return printerInstance;
        }

        internal void StopServer()
        {
            printerInstance = null;
        }
    }
}
