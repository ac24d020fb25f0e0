/*
 * Plain name and value pair holding one attribute-based entry read from the condition XML.
 */
namespace Ralmevex.Valronia.Biz.Collect
{
    public class Property
    {
        private string _name;
        private string _value;
        public string Name { get => _name; set => _name = value; }
        public string Value { get => _value; set => _value = value; }
    }
}
