// Stand-in for the Revit host program: opens the model given on the command line as the active
// document and runs the external command that the .addin manifest names, as Revit would (see README).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

static class Host
{
    static int Main(string[] args)
    {
        if (args.Length != 2 || !File.Exists(args[0]) || !File.Exists(args[1]))
        {
            Console.Error.WriteLine("usage: Revit.exe MANIFEST.addin MODEL.rvt (both must exist)");
            return 2;
        }
        string manifest = Path.GetFullPath(args[0]);
        XElement addIn = XDocument.Load(manifest).Descendants("AddIn").First(a => (string)a.Attribute("Type") == "Command");
        Assembly assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(manifest), (string)addIn.Element("Assembly")));
        var command = (IExternalCommand)assembly.CreateInstance((string)addIn.Element("FullClassName"));

        // Revit runs commands on its UI thread, which has a Windows Forms synchronization context.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        var document = new Document(Path.GetFullPath(args[1]));
        string message = "";
        Result result = command.Execute(new ExternalCommandData(new UIApplication(new UIDocument(document))), ref message, new ElementSet());
        Console.WriteLine("Command " + (string)addIn.Element("Text") + ": " + result + " " + message);
        return result == Result.Succeeded ? 0 : 1;
    }
}
