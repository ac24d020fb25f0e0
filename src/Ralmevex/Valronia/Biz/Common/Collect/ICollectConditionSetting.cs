/*
 * Contract for one collection condition, held as string key/value pairs.
 */
namespace Ralmevex.Valronia.Biz.Common.Collect
{
    //采集条件接口
    public interface ICollectConditionSetting
    {
        string GetProperty(string key);

        void SetProperty(string key, string value);
    }
}
