namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Main/MyView の入力
    /// </summary>
    public class MyModel
    {
        public string MyValue { get; set; }
    }
}
