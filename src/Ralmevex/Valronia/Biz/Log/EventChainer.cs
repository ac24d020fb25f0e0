/*
 * Builds chains of wrappers around a piece of work, so logging and timing can run before and after
 * it. Define hands out a fresh EventChainer, extension methods such as Log and HowLong each add a
 * wrapper through Combine, and Do or Return then runs the work through the whole chain. Wrappers
 * nest in the order they were added, the first one outermost, and each decides when to call the
 * work it is given.
 */
using System;

namespace Ralmevex.Valronia.Biz.Log
{
    public class EventChainer
    {
        public delegate object EventChainerAction();
        /// <summary>
        /// This nested delegate returns object and hides System.Action&lt;T&gt; inside the class,
        /// so chain's type names it; Do spells out System.Action for its void work.
        /// </summary>
        public delegate object Action<in T>(T obj);
        /// <summary>
        /// A function that receives the next step and returns its result; null until the first
        /// Combine.
        /// </summary>
        internal Action<EventChainerAction> chain;
        /// <summary>
        /// Holds the latest function passed to Return; the chain's innermost step reads it back
        /// from here.
        /// </summary>
        internal Delegate workDelegate;

        public EventChainer Combine(Action<EventChainerAction> newAspectDelegate)
        {
            if (chain == null)
            {
                chain = newAspectDelegate;
            }
            else
            {
                var existingChain = chain;
                // Example: after Define.Log(args).HowLong("M"), running the chain calls the Log
                // wrapper, whose work is the HowLong wrapper, whose work is the real call; each
                // new aspect is slotted inside the ones already there.
                Action<EventChainerAction> combined = work => existingChain(() => newAspectDelegate(work));
                chain = combined;
            }
            // Returns the same instance so calls can be chained.
            return this;
        }

        public void Do(System.Action work)
        {
            if (chain == null)
            {
                work();
            }
            else
            {
                // The void work is adapted to the chain's shape by returning null, so a Log aspect
                // records its result as an empty string.
                chain(() =>
                          {
                              work();
                              return null;
                          });
            }
        }

        public TReturnType Return<TReturnType>(Func<TReturnType> work)
        {
            workDelegate = work;
            if (chain == null)
            {
                return work();
            }

            var returnValue = default(TReturnType);
            // The chain's own return value is dropped; the result reaches the caller through the
            // captured returnValue, so an aspect cannot replace it, and if no aspect calls its
            // work the default of TReturnType comes back.
            chain(() =>
                      {
                          var func = workDelegate as Func<TReturnType>;
                          if (func != null)
                          {
                              returnValue = func();
                          }
                          return returnValue;
                      });
            return returnValue;
        }

        /// <summary>
        /// An EventChainer object to define an aspect
        /// </summary>
        public static EventChainer Define
        {
            get
            {
                // A new instance each time, so every Define starts with an empty chain.
                return new EventChainer();
            }
        }
    }

    public static class AspectExtensions
    {
        /// <summary>
        /// One logger shared by every aspect these extensions create.
        /// </summary>
        private static readonly Valronia.Biz.Common.Log.ILogger log = new Common.Log.SeviceLogger();
        public static EventChainer Log(this EventChainer aspect, params object[] objects)
        {
            return aspect.Combine(work =>
            {
                     // Logs the arguments before the work and its result after, both formatted by
                     // CreateLogMessage.
                     log.Log(CreateLogMessage(objects));
                     object obj = work();
                     log.Log(CreateLogMessage(obj));
                     return obj;
            });
        }

        public static EventChainer Log(this EventChainer aspect, String method, params object[] objects)
        {
            return aspect.Combine(work =>
            {
                     // Same as above but prefixes the method name, and the result line with "
                     // Method Result:".
                     log.Log(method + CreateLogMessage(objects));
                     object obj = work();
                     log.Log(method + " Method Result:" + CreateLogMessage(obj));
                     return obj;
            });
        }

        /// <summary>
        /// Strings pass through, collections become a comma-separated list in parentheses with each
        /// element formatted the same way, value types use ToString, and anything else, null
        /// included, gives an empty string. Example: params {1, "a", new[] {2, 3}} becomes
        /// "(1,a,(2,3))".
        /// </summary>
        private static String CreateLogMessage(object o)
        {
            if (o is string)
            {
                return o as string;
            }

            String logText = String.Empty;

            var enu = o as System.Collections.IEnumerable;
            if (enu != null)
            {
                String arrText = "";
                foreach (object element in (System.Collections.IEnumerable) o)
                {
                    arrText += CreateLogMessage(element) + ",";
                }
                // Drops the separator left after the last element; an empty collection yields
                // "()".
                if (arrText.EndsWith(","))
                {
                    arrText = arrText.Remove(arrText.LastIndexOf(","));
                }
                return "(" + arrText + ")";
            }
            if (o is ValueType)
            {
                logText = o.ToString();
            }
            return logText;
        }
    

        public static EventChainer HowLong(this EventChainer aspect, String method)
        {
            return aspect.Combine(work =>
            {
                    var dtCurrentStart = DateTime.Now;
                    // Both times are taken in UTC, so a daylight-saving change during the call
                    // does not skew the difference.
                    var dtUniversalStart = dtCurrentStart.ToUniversalTime();
                    log.Log(method + " Method Start:");
                    object obj = work();
                    var dtCurrentFinished = DateTime.Now;
                    var dtUniversalFinished = dtCurrentFinished.ToUniversalTime();
                    var ts = dtUniversalFinished - dtUniversalStart;
                    // Only {0}, the total milliseconds, is placed in the text; the other TimeSpan
                    // totals are passed but not shown.
                    log.Log(String.Format(method + " Method End:{0}", ts.TotalMilliseconds, ts.TotalSeconds,
                        ts.TotalMinutes, ts.TotalHours, ts.TotalDays));
                    return obj;
            });
        }
    }
}
