using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Revit.SDK.Samples.ImportExport.CS
{
    public enum UploadTypes { NEW, EXISTING }

    /// <summary>
    /// A file queued on the upload form, with the tags and options that are sent with it.
    /// </summary>
    public class UploadFile
    {
        DorlefenUploadForm form;
        public string full_path;
        public UploadTypes upload_type;
        public string file_id;

        public string Bim_originator_code { get; set; }
        public string Bim_volume_code { get; set; }
        public string Bim_level_code { get; set; }
        public string Bim_doctype_code { get; set; }
        public string Bim_role_code { get; set; }
        public string Bim_file_number { get; set; }
        public string Bim_suitability_code { get; set; }
        public string Bim_description { get; set; }
        public int Checkin_type { get; set; }
        public string Change_notes { get; set; }
        public bool Keep_checked_out { get; set; }
        public string Level_of_information { get; set; }
        public string Level_of_detail { get; set; }
        public string Data_drop { get; set; }

        /// <summary>
        /// A file the service already stores (its check-file result has a file) is uploaded as
        /// an existing document.
        /// </summary>
        public UploadFile(string path, dynamic checkFileResult, DorlefenUploadForm form)
        {
            this.full_path = path;
            this.form = form;
            if (checkFileResult.file != null)
            {
                upload_type = UploadTypes.EXISTING;
                file_id = (string)checkFileResult.file.file_id;
            }
            else if (checkFileResult.bim_named.Value == true)
            {
                // The new file's row shows the number its name carries.
                Bim_file_number = (string)checkFileResult.tags.bim_file_number;
            }
            // The new file's row shows this description without raising its TextChanged event.
            Bim_description = (string)checkFileResult.non_bim_name;
        }

        public string originalName()
        {
            return Path.GetFileName(full_path);
        }

        /// <summary>
        /// The name a new file is uploaded under, e.g. "HBO-DAR-ZZ-01-M3-A-0001.rvt".
        /// </summary>
        public string bimName()
        {
            return string.Join("-", form.mainForm.selectedProject()["project_code"], Bim_originator_code, Bim_volume_code,
                Bim_level_code, Bim_doctype_code, Bim_role_code, Bim_file_number) + Path.GetExtension(full_path);
        }

        /// <summary>
        /// Sets the code that a row's combo box ("cbLevel_" + file name, ...) stands for.
        /// </summary>
        public void updateTag(ComboBox comboBox)
        {
            string code = ((dynamic)comboBox.SelectedItem).Value.ToString();
            switch (comboBox.Name.Split('_')[0])
            {
                case "cbOriginator": Bim_originator_code = code; break;
                case "cbVolume": Bim_volume_code = code; break;
                case "cbLevel": Bim_level_code = code; break;
                case "cbDoctype": Bim_doctype_code = code; break;
                case "cbRole": Bim_role_code = code; break;
            }
        }

        /// <summary>
        /// Selects in this file's own row what a set-all combo box chose.
        /// </summary>
        public void updateComboBox(ComboBox comboBox)
        {
            foreach (ComboBox rowBox in form.NewFilesTable.Controls.Find(comboBox.Name + "_" + originalName(), true))
            {
                rowBox.SelectedIndex = comboBox.SelectedIndex;
            }
        }

        /// <summary>
        /// Takes this file's row off the table it is in.
        /// </summary>
        public void removeFromUI()
        {
            TableLayoutPanel table = upload_type == UploadTypes.EXISTING ? form.ExistingFilesTable : form.NewFilesTable;
            foreach (Control control in table.Controls.Cast<Control>().Where(c => c.Name.EndsWith("_" + originalName())).ToList())
            {
                table.Controls.Remove(control);
                control.Dispose();
            }
        }

        public override bool Equals(object obj)
        {
            return obj is UploadFile other && other.full_path == full_path;
        }

        public override int GetHashCode()
        {
            return full_path.GetHashCode();
        }
    }
}
