/*
 * Sends the typed user name and password as an OAuth password grant to the service at
 * Constants.API_URL. On a 200 answer it saves the access token in the user settings, brings back a
 * hidden upload form and closes with DialogResult.OK.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Revit.SDK.Samples.ImportExport.CS.Properties;

namespace Revit.SDK.Samples.ImportExport.CS
{
    /// <summary>
    /// Logs the user in to the document service and stores the access token.
    /// </summary>
    public partial class LoginForm : Form
    {
        public LoginForm(MainData mainData)
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            RestRequest request = new RestRequest("oauth/token", Method.POST);
            request.AddParameter("grant_type", "password");
            request.AddParameter("username", txtUsername.Text);
            request.AddParameter("password", txtPassword.Text);
            IRestResponse response = new RestClient(Constants.API_URL).Execute(request);
            JObject content = null;
            // When the body isn't JSON, the exception is swallowed only for an unsuccessful
            // response, which leaves content null so the message below falls back to the transport
            // error or the status text; a successful answer that isn't JSON still throws.
            try { content = JsonConvert.DeserializeObject<JObject>(response.Content); }
            catch (JsonException) when (!response.IsSuccessful) { }
            // Any status but 200, other 2xx codes included, shows a message and keeps the form
            // open for another try.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                MessageBox.Show((string)content?["error_description"] ?? response.ErrorMessage ?? response.StatusDescription);
                return;
            }
            Settings.Default.AuthToken = (string)content["access_token"];
            Settings.Default.Save();
            DialogResult = DialogResult.OK;

            // An upload form that getResponseContent hid for this login comes back rechecked.
            DorlefenUploadForm uploadForm = DorlefenUploadForm.UploadForm;
            if (uploadForm != null && !uploadForm.IsDisposed && !uploadForm.Visible)
            {
                uploadForm.RecheckAllFiles();
                uploadForm.Show();
            }
            Close();
        }
    }
}
