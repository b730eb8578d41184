/*
 * Adds one table row for a file that already exists on the server, with controls whose event
 * handlers write the user's choices straight into the given UploadFile. The file joins
 * existing_files and a new fixed-height row is appended. Each control is named with the file's
 * originalName as a suffix and placed in column 0 to 5 of that row. The revision choices are built
 * from the file's current revision prefix, revision and version. The tab is hidden while the row
 * is built and shown again at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RestSharp;
using Newtonsoft.Json;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public partial class DorlefenUploadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// file_info must provide identifier and non_bim_name, plus a file object with
        /// bim_revision_prefix, file_revision and file_version; the last two must convert to int
        /// for the arithmetic below.
        /// </summary>
        private void addExistingFileForUpload(dynamic file_info, UploadFile uploadFile)
        {
            existing_files.Add(uploadFile);
            this.tabExistingFiles.Hide();
            // Every control below is placed at RowCount-1, so this increment must come first to
            // make that index the new row.
            this.tableExistingFiles.RowCount = this.tableExistingFiles.RowCount + 1;
            this.tableExistingFiles.RowStyles.Add(new RowStyle(SizeType.Absolute, 45f)); 

            Label lblName = new Label(){
                Name = "lblName_" + uploadFile.originalName(),
                Text = file_info["identifier"] + " / " + file_info["non_bim_name"],
                Size= new System.Drawing.Size(150, 40)
            };
            this.tableExistingFiles.Controls.Add(lblName,0,tableExistingFiles.RowCount-1);

            ComboBox cbSuitability = new ComboBox() {
                Name = "cbSuitability_" + uploadFile.originalName(),
                Text = "Choose...",
            };
            cbSuitability.Items.Add("S0");
            cbSuitability.Items.Add("S1");
            cbSuitability.Items.Add("S2");
            cbSuitability.Items.Add("S3");
            cbSuitability.Items.Add("S4");
            cbSuitability.Items.Add("S5");
            cbSuitability.Items.Add("S6");
            cbSuitability.Items.Add("S7");
            // Bim_suitability_code is only set when the user picks an item; "Choose..." is just
            // text and not one of the items, so it sets nothing.
            cbSuitability.SelectedIndexChanged += delegate(Object objSender, EventArgs eventArgs) {
                uploadFile.Bim_suitability_code = cbSuitability.SelectedItem.ToString();
            };
            this.tableExistingFiles.Controls.Add(cbSuitability,1,tableExistingFiles.RowCount-1);

            // Example: with prefix "P", revision 2 and version 3, this gives P2.3, nextVersion
            // gives P2.4 and nextRevision gives P3.0.
            string bim_revision = file_info["file"]["bim_revision_prefix"] + file_info["file"]["file_revision"] + "." + file_info["file"]["file_version"];
            string nextVersion = file_info["file"]["bim_revision_prefix"] + file_info["file"]["file_revision"] + "." + ((int)file_info["file"]["file_version"] + 1);
            string nextRevision = file_info["file"]["bim_revision_prefix"] + ((int)file_info["file"]["file_revision"] + 1) + ".0";
            dynamic defaultItem = new {
                Text = "Version " + nextVersion, 
                Value =  0
            };
            // defaultItem is selected once it is in Items and the handler below is attached, so
            // Checkin_type is set from this default.
            ComboBox cbRevision = new ComboBox(
            ){
                Name = "cbRevision_" + uploadFile.originalName(),
                DisplayMember = "Text",
                ValueMember = "Value",
            };
            cbRevision.Items.Add(defaultItem);
            cbRevision.Items.Add(new {
                Text = "Revise " + nextRevision, 
                Value =  1
            });
            cbRevision.Items.Add(new {
                Text = "Replace " + bim_revision, 
                Value =  2
            });
            cbRevision.SelectedIndexChanged += delegate(Object objSender, EventArgs eventArgs) {
                // The Value read here is 0 for a new version, 1 for a new revision and 2 to
                // replace the current revision, matching the item texts.
                uploadFile.Checkin_type = ((dynamic)cbRevision.SelectedItem).Value;
            };
            cbRevision.SelectedItem = defaultItem;
            this.tableExistingFiles.Controls.Add(cbRevision,2,tableExistingFiles.RowCount-1);

            TextBox txtChangeNotes = new TextBox(){
                Name = "txtChangeNotes_" + uploadFile.originalName(),
                Text = "",
            };
            // Change_notes is overwritten on every text change, so it always holds the box's full
            // current text.
            txtChangeNotes.TextChanged += delegate(Object objSender, EventArgs eventArgs) {
                uploadFile.Change_notes = txtChangeNotes.Text;
            };
            this.tableExistingFiles.Controls.Add(txtChangeNotes,3,tableExistingFiles.RowCount-1);

            CheckBox chkKeepCheckedOut = new CheckBox(){
                Name = "chkKeepCheckedOut_" + uploadFile.originalName(),
                Text = "",
            };
            // Keep_checked_out is only written when the box is toggled, so until then it keeps
            // whatever value UploadFile already holds.
            chkKeepCheckedOut.CheckedChanged += delegate(Object objSender, EventArgs eventArgs) {
                uploadFile.Keep_checked_out = chkKeepCheckedOut.Checked;
            };
            this.tableExistingFiles.Controls.Add(chkKeepCheckedOut,4,tableExistingFiles.RowCount-1);

            Button btnDel = new Button() {
                Text = "X",
                Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))),
                ForeColor = System.Drawing.Color.Red,
                Name = "btnDel_" + uploadFile.originalName(),
                Size = new System.Drawing.Size(23, 23),
                TabIndex = 13
            };
            // The handler passes the same uploadFile instance that this row edits, so
            // removeUploadFile receives the object held in existing_files.
            btnDel.Click += async delegate(object objSender, EventArgs eventArgs) {
                await removeUploadFile(uploadFile);
            };
            this.tableExistingFiles.Controls.Add(btnDel,5,tableExistingFiles.RowCount-1);

            // The tab is shown again only after all six controls are in place in the new row.
            this.tabExistingFiles.Show();
        }
    }
}
