/*
 * Names initialization stages; None comes first, so it is the default value.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
    public enum InitializeLevel {
        None,
        FirstStart,
        SecondStart,
        FirstEnd,
        SecondEnd
    }
}
