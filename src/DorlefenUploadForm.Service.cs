/*
 * Talks to the web API through api for the project that mainForm reports as selected, sending the
 * saved auth token as access_token on each request. One part asks the server for a batch of BIM
 * file numbers. Another fills containerComboBox from the project's nested folder tree, keeping
 * only folders the user may write to. A third posts a file name to the file check endpoint and
 * returns the parsed reply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sends a GET with limit as the last path segment and reads the bim_file_numbers array
        /// from the parsed reply.
        /// </summary>
        private List<int> generateBIMFileNumbers(int limit)
        {
            List<int> bim_file_numbers = new List<int>();
            //Generate side BIM File Numbers
            JObject selected_project = mainForm.selectedProject();
            RestRequest bim_file_request = new RestRequest("project/" + selected_project["project_id"] + "/file-vault/generate-bim-file-numbers/" + limit, Method.GET);
            bim_file_request.AddParameter("access_token", Properties.Settings.Default.AuthToken);
            var response = api.Execute(bim_file_request);
            Dictionary<string, Object> result = getResponseContent(response);
            // When the key is missing from the reply, the empty list is returned.
            if (result.TryGetValue("bim_file_numbers", out object json_bim_file_numbers))
            {
                return ((JArray)json_bim_file_numbers).ToObject<List<int>>();
            }
            return bim_file_numbers;
        }

        private void populateFoldersComboBox()
        {
            if (containerComboBox.Items != null)
            {
                containerComboBox.Items.Clear();
            }
            //Current Project
            JObject selected_project = mainForm.selectedProject();

            JArray user_work_folders = (JArray)selected_project["user_folder_write_permissions"];
            if (selected_project["folders_recursive"] != null)
            {
                JToken folders_recursive = selected_project["folders_recursive"];
                // A key that holds JSON null gives a token of type Null rather than C# null, so
                // this check stops the JArray cast from throwing.
                if (folders_recursive != null && folders_recursive.Type != JTokenType.Null)
                {
                    current_folders = (JArray)folders_recursive;
                    containerComboBox.DisplayMember = "folder_name";
                    containerComboBox.ValueMember = "folder_id";
                    processChildFoldersRecursive("", current_folders, user_work_folders);
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first and adds each writable folder before its children, so parents
        /// come before children in the list. The prefix grows one dash per level: top level "- A",
        /// child "-- B", grandchild "--- C". Folders are matched by comparing IDs as strings.
        /// Children of a folder that is not writable are skipped with it.
        /// </summary>
        private void processChildFoldersRecursive(string indent_prefix, JArray folder_list, JArray writable_folders)
        {
            if (folder_list == null || folder_list.Count == 0) return;
            foreach (dynamic folder in folder_list)
            {
                var found_user_writable_folder = writable_folders.FirstOrDefault(j => j.ToString().Equals(folder["folder_id"].ToString()));
                if (found_user_writable_folder != null && found_user_writable_folder.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                {
                    // The clone is renamed, so the names in current_folders keep no dashes.
                    dynamic new_folder = folder.DeepClone();
                    new_folder["folder_name"] = indent_prefix + "- " + folder["folder_name"];
                    containerComboBox.Items.Add(new_folder);
                    this.processChildFoldersRecursive(indent_prefix + "-", folder["folders_recursive"], writable_folders);
                }
            }
        }

        private dynamic checkFile(string file_name)
        {
            //Current Project
            JObject selected_project = mainForm.selectedProject();

            RestRequest check_file_request = new RestRequest("project/" + selected_project["project_id"] + "/file-vault/check-file", Method.POST);
            check_file_request.AddParameter("access_token", Properties.Settings.Default.AuthToken);
            check_file_request.AddParameter("file_name", file_name);
            // Null when the check failed: no answer, or an error status.
            IRestResponse response = api.Execute(check_file_request);
            return response.IsSuccessful ? JsonConvert.DeserializeObject(response.Content) : null;
        }
    }
}
