/*
 * Uploads each queued file to the selected project's file-vault endpoint, one multipart POST per
 * file. New files also send a folder and a description, and existing files send check-in fields. A
 * successful answer counts the file and removes it from the queue. The first failure that carries
 * a message shows it and stops the loop, leaving later files queued. When the success count
 * matches the count taken at the start, the lists are cleared and the user is asked whether to
 * close the form.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Revit.SDK.Samples.ImportExport.CS.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : Form
    {
        /// <summary>
        /// RestSharp's Execute is synchronous, so the form waits during each request; only
        /// removeUploadFile is awaited.
        /// </summary>
        private async void btnUpload_Click(object sender, EventArgs e)
        {
            Uploaded_files = 0;
            // Taken before the loop and compared with Uploaded_files at the end, so a stopped or
            // skipped upload leaves them unequal and the lists stay filled.
            Uploading_files = upload_files.Count();

            JObject selected_project = mainForm.selectedProject();
            JObject selected_container = (JObject)containerComboBox.SelectedItem;

            // Checked before In_progress is set, so returning here leaves that flag as it was.
            if (selected_container == null)
            {
                MessageBox.Show("Please select a folder before uploading files!");
                return;
            }

            In_progress = true;

            // The loop runs over a copy, so removeUploadFile can change upload_files while it
            // runs.
            foreach (UploadFile uploadFile in upload_files.ToList())
            {
                var request = new RestRequest("project/" + selected_project["project_id"]?.ToString() + "/file-vault", Method.POST);
                request.AddParameter("access_token", Settings.Default.AuthToken);
                request.AddParameter("upload_type", uploadFile.upload_type);
                request.AddParameter("file_id", uploadFile.file_id);
                request.AddParameter("level_of_information", uploadFile.Level_of_information);
                request.AddParameter("level_of_detail", uploadFile.Level_of_detail);
                request.AddParameter("data_drop", uploadFile.Data_drop);
                request.AddParameter("bim_status_code", uploadFile.Bim_suitability_code);
               
                // Values other than NEW and EXISTING get only the common parameters above.
                switch (uploadFile.upload_type)
                {
                    case UploadTypes.NEW:
                        request.AddParameter("folder_id", selected_container["folder_id"]);
                        request.AddParameter("file_name", uploadFile.bimName());
                        request.AddParameter("bim_description", uploadFile.Bim_description);
                        break;
                    case UploadTypes.EXISTING:
                        request.AddParameter("checkin_type", uploadFile.Checkin_type);
                        request.AddParameter("bim_status_code", uploadFile.Bim_suitability_code);
                        request.AddParameter("keep_checked_out", uploadFile.Keep_checked_out);
                        request.AddParameter("change_notes", uploadFile.Change_notes);
                        break;
                }

                // FileShare.ReadWrite lets the file open even while another process holds it open
                // for writing.
                FileStream fs = new FileStream(uploadFile.full_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // ContentLength is read from the stream now, and Writer copies the bytes only when
                // the request body is written.
                request.Files.Add(new FileParameter
                {
                    Name = "file",
                    Writer = (s) => { fs.CopyTo(s); fs.Dispose(); },
                    FileName = uploadFile.originalName(),
                    ContentType = null,
                    ContentLength = fs.Length
                });

                // Forces multipart so the plain parameters go as form fields next to the file
                // part.
                request.AlwaysMultipartFormData = true;
                IRestResponse response = api.Execute(request);
                // The writer closes the file once it is sent; this also closes it when the request
                // failed before that.
                fs.Close();
                dynamic obj = null;
                // Parse errors are swallowed only for failed responses; invalid JSON in a
                // successful response throws out of this handler.
                try { obj = JsonConvert.DeserializeObject(response.Content); }
                catch (JsonException) when (!response.IsSuccessful) { }

                // No answer at all (or one that is not JSON) is shown, and the upload stops.
                if (obj == null)
                {
                    MessageBox.Show("Upload failed: " + (response.ErrorMessage ?? response.StatusDescription));
                    In_progress = false;
                    return;
                }

                // Success is read from the JSON "success" value.
                if (obj.success != null && Convert.ToBoolean(obj.success.Value))
                {
                    Uploaded_files++;

                    await removeUploadFile(uploadFile);
                } else
                {
                    // A lone "message" is shown only when no "messages" object exists. A failure
                    // with neither key just moves on, leaving that file queued and uncounted.
                    if(obj.message != null && obj.messages == null)
                    {
                        MessageBox.Show("Upload failed: " + obj.message);
                        In_progress = false;
                        return;
                    }

                    if (obj.messages != null)
                    {
                        var failureMessage = "Upload Failed: ";

                        // Each entry is read as a property whose value is an array, and its first
                        // item is shown; {"messages":{"file":["Too large"]}} gives "Upload Failed:
                        // \n - Too large".
                        foreach (var message in obj.messages)
                        {
                            var val = message.Value[0].ToString();

                            if(!string.IsNullOrEmpty(val))
                            {
                                failureMessage += "\n - " + val;
                            }
                        }

                        MessageBox.Show(failureMessage);
                        In_progress = false;

                        return;
                    }
                }
            }

            if (Uploaded_files == Uploading_files)
            {
                MessageBox.Show("All files were successfully uploaded to Dorlefen.");

                upload_files.Clear();
                new_files.Clear();
                existing_files.Clear();

                Uploading_files = 0;
                Uploaded_files = 0;

                updateTabLabels();

                // Only Yes closes the form; No or Cancel keep it open with the emptied lists.
                var dialog = MessageBox.Show("Are you finished uploading files?", "Finish and return to Revit?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);

                if(dialog == DialogResult.Yes)
                {
                    this.Close();
                }
            }

            // Also reached when some files failed without a message, in which case nothing is
            // cleared.
            In_progress = false;
        }
    }
}
