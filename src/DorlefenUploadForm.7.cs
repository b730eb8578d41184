using Newtonsoft.Json;
using RestSharp;
using Revit.SDK.Samples.ImportExport.CS;
using System.Windows.Forms;
using Unit = Revit.SDK.Samples.ImportExport.CS.Unit;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : System.Windows.Forms.Form
    {
    }
}
