using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Newtonsoft.Json.Linq;
using RestSharp;
using Revit.SDK.Samples.ImportExport.CS.Export;
using Revit.SDK.Samples.ImportExport.CS.Properties;

namespace Revit.SDK.Samples.ImportExport.CS
{
    /// <summary>
    /// The add-in's main window: the user's projects, the formats to export, and the button that
    /// exports the active document and opens the upload form.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        public MainData MainData { get; }

        public MainForm(MainData mainData)
        {
            MainData = mainData;
            InitializeComponent();
        }

        /// <summary>
        /// The project JSON chosen in the project combo box.
        /// </summary>
        public JObject selectedProject()
        {
            return (JObject)cbProjects.SelectedItem;
        }

        /// <summary>
        /// Selects the item whose Value is that code.
        /// </summary>
        public void SelectItemByValue(ComboBox comboBox, string value)
        {
            foreach (dynamic item in comboBox.Items)
            {
                if (item.Value.ToString() == value)
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            RestClient api = new RestClient(Constants.API_URL);
            while (true)
            {
                // With no stored token, or one the service no longer knows, the user logs in first.
                if (string.IsNullOrEmpty(Settings.Default.AuthToken) && new LoginForm(MainData).ShowDialog(this) != DialogResult.OK)
                {
                    Close();
                    return;
                }
                RestRequest request = new RestRequest("projects", Method.GET);
                request.AddParameter("access_token", Settings.Default.AuthToken);
                IRestResponse response = api.Execute(request);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    Settings.Default.AuthToken = "";
                    continue;
                }
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    MessageBox.Show("The projects could not be loaded: " + (response.ErrorMessage ?? response.StatusDescription));
                    return;
                }
                foreach (JObject project in JArray.Parse(response.Content))
                {
                    cbProjects.Items.Add(project);
                }
                cbProjects.SelectedIndex = cbProjects.Items.Count > 0 ? 0 : -1;
                return;
            }
        }

        /// <summary>
        /// Exports the active document in the ticked formats and opens the upload form with them.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            Document document = MainData.CommandData.Application.ActiveUIDocument.Document;
            string exportDirectory = Path.Combine(Path.GetTempPath(), "Dorlefen", document.Title);
            List<string> exportedFilePaths = new List<string>();
            if (chkFormatIFC.Checked)
            {
                exportedFilePaths.Add(IfcExport.Export(document, exportDirectory));
            }
            DorlefenUploadForm uploadForm = new DorlefenUploadForm(exportDirectory, exportedFilePaths, this);
            // The command ends when the upload form is closed ("Finish and return to Revit?").
            uploadForm.FormClosed += delegate { Close(); };
            uploadForm.Show(this);
        }
    }
}
