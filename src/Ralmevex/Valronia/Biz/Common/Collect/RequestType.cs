/*
 * AD request kinds; Normal and Group alias ADUser and ADGroup.
 */
namespace Ralmevex.Valronia.Biz.Common.Collect
{
    public enum RequestType
    {
        ADUser,
        ADGroup,
        All,
        Normal = ADUser,
        Group = ADGroup
    }
}
