using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    //模型
    public class PrintPageModel
    {
    }
}
