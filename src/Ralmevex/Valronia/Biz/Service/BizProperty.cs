namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// One name/value property of a configured business service.
    /// </summary>
    public class BizProperty
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
