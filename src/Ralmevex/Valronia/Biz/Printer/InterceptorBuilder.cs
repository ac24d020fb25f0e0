/*
 * Builds a printer interceptor by reflection from a type name, then gives it a name and a round
 * type. Every failure along the way (unknown type, wrong type, construction error) comes back as
 * null rather than an exception.
 */
using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class InterceptorBuilder
    {
        public static IPrinterInterceptor BuildeInterceptor(string interceptorName, string interceptorClassName, string roundType)
        {
            // Type.GetType returns null when the name cannot be resolved, which leads to the null
            // return in the else branch.
            Type Interceptor = Type.GetType(interceptorClassName);
            if (Interceptor != null)
            {
                try
                {
                    object objInterceptor = Activator.CreateInstance(Interceptor);
                    // The as cast yields null for a type that does not implement the interface, so
                    // that null is returned without any setup.
                    IPrinterInterceptor inter = objInterceptor as IPrinterInterceptor;
                    if (inter != null)
                    {
                        // A null or empty name falls back to the concrete class's short name.
                        if (string.IsNullOrEmpty(interceptorName))
                        {
                            interceptorName = inter.GetType().Name;
                        }
                        inter.SetName(interceptorName);
                        inter.SetRoundType(roundType);
                    }
                    return inter;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
