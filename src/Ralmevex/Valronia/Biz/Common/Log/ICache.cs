namespace Ralmevex.Valronia.Biz.Common.Log
{
    /// <summary>
    /// String-keyed store of objects for the log component.
    /// </summary>
    public interface ICache
    {
        /// <summary>
        /// set the cache
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="item">object</param>
        void Set(string key, object item);

        /// <summary>
        /// get the cache
        /// </summary>
        /// <param name="getItemKey">key</param>
        object Get(string getItemKey);

        /// <summary>
        /// 往组件里面增加缓存
        /// </summary>
		void Add(string key, object realObject);
    }
}
