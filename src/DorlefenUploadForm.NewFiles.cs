/*
 * Builds one editable row in the new-files table for a file queued for upload, and keeps that
 * file's UploadFile in step with the row. It adds the file to new_files and then fills one table
 * row with these controls: five tag combo boxes, a file-number box, a suitability picker, a
 * description box and a delete button. Change handlers write the user's edits back to the
 * UploadFile. When the check result marks the file as named and its first five tags as valid, the
 * row is preselected from those tags. The suitability default comes from the selected project's
 * client-group flag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Revit.SDK.Samples.ImportExport.CS;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : Form
    {
        /// <summary>
        /// file_info is the dynamic JSON check result for this file, read for bim_named,
        /// first_five_tags_valid, tags and non_bim_name. Every control name carries
        /// uploadFile.originalName(), so two files with the same original name give controls with
        /// the same names.
        /// </summary>
        private void addNewFileForUpload(dynamic file_info, UploadFile uploadFile)
        {
            new_files.Add(uploadFile);

            // The tab stays hidden while the nine controls are added and is shown again at the end
            // of the method.
            tabNewFiles.Hide();

            // add new row
            tableNewFiles.RowCount = tableNewFiles.RowCount + 1;
            // RowCount - 1 is the index of the row just added; for example, a count going from 3
            // to 4 puts this file's controls in row 3, columns 0 to 8.
            tableNewFiles.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // add code_originator combo box
            ComboBox cbOriginator = new ComboBox { Name = ("cbOriginator_" + uploadFile.originalName()), Text = "Choose...", DisplayMember = "Text", ValueMember = "Value" };
            // Each tag combo box is filled from the tag list under the given key, with the upload
            // file passed along.
            populateTagComboBox(cbOriginator, "bim_originators", uploadFile);
            tableNewFiles.Controls.Add(cbOriginator, 0, (tableNewFiles.RowCount - 1));

            // add volume code combo box
            ComboBox cbVolume = new ComboBox { Name = ("cbVolume_" + uploadFile.originalName()), Text = "Choose...", DisplayMember = "Text", ValueMember = "Value" };
            populateTagComboBox(cbVolume, "bim_volumes", uploadFile);
            tableNewFiles.Controls.Add(cbVolume, 1, (tableNewFiles.RowCount - 1));

            // add level code combo box
            ComboBox cbLevel = new ComboBox { Name = ("cbLevel_" + uploadFile.originalName()), Text = "Choose...", DisplayMember = "Text", ValueMember = "Value" };
            populateTagComboBox(cbLevel, "bim_levels", uploadFile);
            tableNewFiles.Controls.Add(cbLevel, 2, (tableNewFiles.RowCount - 1));

            // add document type code combo box
            ComboBox cbDoctype = new ComboBox { Name = ("cbDoctype_" + uploadFile.originalName()), Text = "Choose...", DisplayMember = "Text", ValueMember = "Value" };
            populateTagComboBox(cbDoctype, "bim_doctypes", uploadFile);
            tableNewFiles.Controls.Add(cbDoctype, 3, (tableNewFiles.RowCount - 1));

            // add role code combo box
            ComboBox cbRole = new ComboBox { Name = ("cbRole_" + uploadFile.originalName()), Text = "Choose...", DisplayMember = "Text", ValueMember = "Value" };
            populateTagComboBox(cbRole, "bim_roles", uploadFile);
            tableNewFiles.Controls.Add(cbRole, 4, (tableNewFiles.RowCount - 1));

            // add file number text box
            string file_number = (file_info["bim_named"].Value == true ? file_info["tags"]["bim_file_number"] : "");
            
            // The initial Text is set before the TextChanged handler exists, so it does not reach
            // uploadFile, which takes the same number from check-file. Only a later change to the
            // text does.
            TextBox txtFileNumber = new TextBox { Name = ("txtFileNumber_" + uploadFile.originalName()), Text = file_number };
            txtFileNumber.TextChanged += new EventHandler((object objSender, EventArgs eventArgs) =>
            {
                uploadFile.Bim_file_number = txtFileNumber.Text;
            });
            tableNewFiles.Controls.Add(txtFileNumber, 5, (tableNewFiles.RowCount - 1));

            // add suitability code combo box
            ComboBox cbSuitability = new ComboBox { Name = ("cbSuitability_" + uploadFile.originalName()), Text = "Choose..." };
            // The eight codes S0 to S7 are plain strings with no DisplayMember, so
            // SelectedItem.ToString() yields the code itself.
            cbSuitability.Items.Add("S0");
            cbSuitability.Items.Add("S1");
            cbSuitability.Items.Add("S2");
            cbSuitability.Items.Add("S3");
            cbSuitability.Items.Add("S4");
            cbSuitability.Items.Add("S5");
            cbSuitability.Items.Add("S6");
            cbSuitability.Items.Add("S7");

            // The handler is attached before the default is chosen below, so that default
            // selection also sets Bim_suitability_code.
            cbSuitability.SelectedIndexChanged += new EventHandler((object objSender, EventArgs eventArgs) =>
            {
                uploadFile.Bim_suitability_code = cbSuitability.SelectedItem.ToString();
            });
            tableNewFiles.Controls.Add(cbSuitability, 6, (tableNewFiles.RowCount - 1));

            // add description text box
            TextBox txtDescription = new TextBox { Name = ("txtDescription_" + uploadFile.originalName()), Text = file_info["non_bim_name"] };

            // As with the file number, the initial description comes from non_bim_name before this
            // handler exists, so only later edits reach Bim_description.
            txtDescription.TextChanged += new EventHandler((object objSender, EventArgs eventArgs) =>
            {
                uploadFile.Bim_description = txtDescription.Text;
            });
            tableNewFiles.Controls.Add(txtDescription, 7, (tableNewFiles.RowCount - 1));

            // add file cancelation button
            Button btnDel = new Button
            {
                Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))),
                ForeColor = Color.Red,
                Name = ("btnDel_" + uploadFile.originalName()),
                Size = new Size(23, 23),
                TabIndex = 13,
                Text = "X",
            };

            // The handler is async so the click awaits removeUploadFile for this same UploadFile
            // captured by the lambda.
            btnDel.Click += new EventHandler(async (objSender, eventArgs) =>
            {
                await removeUploadFile(uploadFile);
            });

            tableNewFiles.Controls.Add(btnDel, 8, (tableNewFiles.RowCount - 1));

            //get tags from dynamic file_info
            if (file_info["bim_named"].Value == true && file_info["first_five_tags_valid"].Value == true)
            {
                // The zone code fills the volume box; each code is matched against the combo box
                // items through the main form.
                mainForm.SelectItemByValue(cbOriginator, file_info["tags"]["bim_originator_code"].ToString());
                mainForm.SelectItemByValue(cbVolume, file_info["tags"]["bim_zone_code"].ToString());
                mainForm.SelectItemByValue(cbLevel, file_info["tags"]["bim_level_code"].ToString());
                mainForm.SelectItemByValue(cbDoctype, file_info["tags"]["bim_doctype_code"].ToString());
                mainForm.SelectItemByValue(cbRole, file_info["tags"]["bim_role_code"].ToString());
                // These two lines assign the same values the text boxes were created with.
                txtFileNumber.Text = file_info["tags"]["bim_file_number"].ToString();
                txtDescription.Text = file_info["non_bim_name"].ToString();
            }

            // set suitability code default based on user group
            if (mainForm.selectedProject()["user_in_client_group"].Value<bool>())
            {
                cbSuitability.SelectedIndex = cbSuitability.FindStringExact("S3");
            }
            else { cbSuitability.SelectedIndex = cbSuitability.FindStringExact("S0"); }

            // The finished row becomes visible together with the tab.
            tabNewFiles.Show();
        }
    }
}
