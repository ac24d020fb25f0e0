namespace Ralmevex.Valronia.Biz.Common.Collect
{
    //采集条件集合接口
    public interface ICollectCondition
    {
        //根据采集条件的下标，获取采集条件
        ICollectConditionSetting GetCollectConditionSetting(int index);
    }
}
