// Stand-in for the outside helper library ConnShareRes (lists the shared folders of a Windows host), which no
// package registry serves and which needs Windows networking. Only the member that ConnShareResAction calls:
// here a share is a folder, so the shares of a path are its subfolders.
using System.IO;
using System.Linq;

public class ConnShareRes
{
    public string[] NetShareList(string selectPath)
    {
        return Directory.GetDirectories(selectPath).Select(Path.GetFileName).ToArray();
    }
}
