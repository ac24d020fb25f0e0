/*
 * Two enum values that tell user accounting from printer accounting.
 */
namespace Ralmevex.Valronia.Biz.JobAccount
{
    public enum JobAccountType {
        user,
        printer
    }
}
