/*
 * Fills the upload form's tag combo boxes from the selected project's JSON, links them to upload
 * files, and removes files from the form. Each combo item is an anonymous object whose Value is
 * the JSON value and whose Text is the property name. Because that type cannot be named,
 * setAllTags reads Value back through dynamic. Per-file boxes pass a change to one UploadFile,
 * while set-all boxes copy the chosen value into every file in upload_files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : Form
    {
        private void populateTagComboBox(ComboBox cb, string tag_key, UploadFile uploadFile)
        {
            JObject selectedProjectTags = mainForm.selectedProject();
            // Items are added and the handler attached only when the entry under tag_key is a JSON
            // object; any other token type leaves the box empty and unwired.
            if (selectedProjectTags[tag_key].Type == JTokenType.Object)
            {
                foreach (JProperty property in selectedProjectTags[tag_key])
                {
                    cb.Items.Add(new { Value = property.Value, Text = property.Name });
                }
                cb.SelectedIndexChanged += delegate(object objSender, EventArgs eventArgs)
                {
                    uploadFile.updateTag(cb);
                };
            }
        }

        private void populateSetAllTagComboBox(ComboBox cb, string tag_key)
        {
            JObject selectedProjectTags = mainForm.selectedProject();
            if (selectedProjectTags[tag_key].Type == JTokenType.Object)
            {
                foreach (JProperty property in selectedProjectTags[tag_key])
                {
                    cb.Items.Add(new { Value = property.Value, Text = property.Name });
                }
                cb.SelectedIndexChanged += delegate(object objSender, EventArgs eventArgs)
                {
                    ComboBox comboBox = (ComboBox)objSender;
                    // A change to no selection is ignored, so setAllTags always has an item whose
                    // Value it can read.
                    if (comboBox.SelectedItem != null)
                    {
                        setAllTags(comboBox);
                    }
                };
            }
        }

        private void setAllTags(ComboBox comboBox)
        {
            foreach (UploadFile uploadFile in upload_files)
            {
                // The box's Name picks which code field is set; a name other than these five sets
                // nothing, but each file's box is still refreshed below.
                switch (comboBox.Name)
                {
                    case "cbOriginator":
                        uploadFile.Bim_originator_code = ((dynamic)comboBox.SelectedItem).Value;
                        break;
                    case "cbVolume":
                        uploadFile.Bim_volume_code = ((dynamic)comboBox.SelectedItem).Value;
                        break;
                    case "cbLevel":
                        uploadFile.Bim_level_code = ((dynamic)comboBox.SelectedItem).Value;
                        break;
                    case "cbDoctype":
                        uploadFile.Bim_doctype_code = ((dynamic)comboBox.SelectedItem).Value;
                        break;
                    case "cbRole":
                        uploadFile.Bim_role_code = ((dynamic)comboBox.SelectedItem).Value;
                        break;
                }
                uploadFile.updateComboBox(comboBox);
            }
        }

        private void containerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private async Task removeUploadFile(UploadFile uploadFile)
        {
            bool removed = false;
            if (uploadFile.upload_type == UploadTypes.EXISTING)
            {
                removed = existing_files.Remove(uploadFile);
            }
            else
            {
                removed = new_files.Remove(uploadFile);
            }

            // A failed removal is only reported; the file is still dropped from upload_files and
            // from the UI.
            if (!removed)
            {
                MessageBox.Show("Could not remove file from upload screen - please go back and try again.");
            }

            upload_files.Remove(uploadFile);
            await Task.Run(() =>
            {
                updateTabLabels();
            });

            // if the uploadFiles is in progress then we don't count it when removing the file because
            // when the files are uploaded they will be reset and counted once more
            if (!in_progress)
            {
                // The count never drops below zero, so a count of 0 stays 0 while 3 becomes 2.
                if (Uploading_files > 0)
                {
                    Uploading_files -= 1;
                }
            }
            else
            {
                await Task.Run(() =>
                {
                    updateProgressLabel();
                });
            }

            uploadFile.removeFromUI();
        }
    }
}
