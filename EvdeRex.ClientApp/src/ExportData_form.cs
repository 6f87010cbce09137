/*
 * Presents a dialog that either imports phonebook entries from an XML file into a copy of the
 * caller's dataset, or copies the phonebook file on disk into a chosen folder. To import, a path
 * reaches importFilename through the file dialog or by drag and drop. The import handler then
 * turns each child of the root element into a row, merging on phone number, sets the success flag
 * and closes. To export, exportPath is chosen first and then the file at originalFile is copied
 * under a fixed name. After the dialog closes, the caller reads ExportSuccessful and NewDataset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using EvdeRex.ClientApp.International;
using Talribex.T_Controls;
using Talribex.T_Tools;

namespace EvdeRex.ClientApp
{
    public class ExportData_form : Form
    {
        #region ATTRIBUTES

        /// <summary>
        /// Exporting to the same folder always targets the same file name, which is why a second
        /// export hits the overwrite prompt.
        /// </summary>
        private const string EXPORTED_FILENAME = "evderex_pc_client_phonebook.dat";

        /// <summary>
        /// Working copy handed back through NewDataset; clears and merges from an import change
        /// only this copy.
        /// </summary>
        private readonly ArchiveDataSet dataset;

        /// <summary>
        /// Not checked here, so a missing file shows up only when an export runs, as that
        /// exception's message.
        /// </summary>
        private readonly string originalFile;

        /// <summary>
        /// Stays null until a file is picked or dropped; File.Exists(null) is false, so import does
        /// nothing before then.
        /// </summary>
        private string importFilename;

        /// <summary>
        /// Null until a folder is picked; Directory.Exists(null) is false, so export does nothing
        /// before then.
        /// </summary>
        private string exportPath;
        private bool exportOperationDone;

        private IContainer components;
        private Label label2;
        private GroupBox group_import;
        private TextBox tb_filePath;
        private T_Button butt_selectFile;
        private Label label1;
        private T_Button but_import;
        private GroupBox groupBox1;
        private Label label3;
        private T_Button butt_export;
        private T_Button butt_exportFolderSelect;
        private TextBox tb_export_folder;
        private T_Button t_Button1;

        #endregion ATTRIBUTES

        #region PROPERTIES

        /// <summary>
        /// True only after an import; exporting never sets it.
        /// </summary>
        public bool ExportSuccessful { get { return exportOperationDone; } }

        /// <summary>
        /// Returns the copy whether or not an import ran, so it differs from the caller's data only
        /// after an import, successful or failed.
        /// </summary>
        public ArchiveDataSet NewDataset { get { return dataset; } }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// dataset must not be null, because Copy is called on it.
        /// </summary>
        public ExportData_form(ArchiveDataSet dataset, string originalFile)
        {
            InitializeComponent();

            // Imports edit a copy so the caller's dataset stays untouched until it reads
            // NewDataset after a successful import.
            this.dataset = (ArchiveDataSet)dataset.Copy();
            this.originalFile = originalFile;
        }

        #endregion CONSTRUCTORS

        #region METHODS

        #region IMPORT

        private void butt_selectFile_Click(object sender, EventArgs e)
        {
			// Seeding FileName with the last choice reopens the dialog on that file.
			using (var fileDialog = new OpenFileDialog { FileName = importFilename })
			{
				fileDialog.ShowDialog();

				// Cancelling the dialog keeps the previous name, since the dialog starts from it.
				importFilename = fileDialog.FileName;
			}

			// The box is read-only, so the dialog and drag and drop are the only ways to set the
			// path.
			this.tb_filePath.Text = importFilename;
        }

        private void but_import_Click(object sender, EventArgs e)
        {
            bool cleanData = false;

            // An unset or vanished file ends the handler silently, without a message and without
            // changing ExportSuccessful.
            if (File.Exists(importFilename))
            {
                // Clearing needs two accepted warnings; declining either one merges into the
                // existing entries instead.
                if (Utility.T_WarningMessageAccepted(Strings.QUESTION_CLEAN_ALL_DATA_IN_IMPORT, Strings.LABEL_WARNING))
                {
                    if (Utility.T_WarningMessageAccepted(Strings.QUESTION_ARE_YOU_SURE, Strings.LABEL_WARNING))
                    {
                        dataset.Clear();
                        cleanData = true;
                    }
                }

                try
                {
					// With no resolver set, external DTDs and entities in the imported file are
					// not fetched.
					var doc = new XmlDocument { XmlResolver = null };

					doc.Load(importFilename);

                    if (doc.DocumentElement != null)
                    {
						foreach (XmlNode plant in doc.DocumentElement)
						{
							// These are reset for each entry so values never carry over from the
							// previous one; null means the element was absent, while an empty
							// element gives "".
							string importedPlantPhoneNumber = null;
                            string importedPlantPin = null;
                            string importedPlantNote = null;
                            string importedPlantName = null;

							foreach (XmlNode node in plant.ChildNodes)
							{
								// Child elements are matched by the Plants column names, so the
								// XML tags must equal those names; unknown tags are ignored.
								if (node.Name == dataset.Plants.PhoneNumberColumn.ColumnName)
									importedPlantPhoneNumber = node.InnerText;
								else if (node.Name == dataset.Plants.PinColumn.ColumnName)
                                    importedPlantPin = node.InnerText;
								else if (node.Name == dataset.Plants.NoteColumn.ColumnName)
                                    importedPlantNote = node.InnerText;
								else if (node.Name == dataset.Plants.NameColumn.ColumnName)
                                    importedPlantName = node.InnerText;
							}

							ArchiveDataSet.PlantsRow row = null;

							// After a clear every entry is added as a new row, so duplicates
							// inside the file are kept rather than merged.
							if (!cleanData)
							{
								// Merge key is the phone number; an entry without a phone element
								// matches only a row whose phone number is null.
								row = dataset.Plants.FirstOrDefault(x => x.PhoneNumber == importedPlantPhoneNumber);
							}

							// For example, with an existing row whose phone is 123 and name is A,
							// an entry with phone 123 and name B but no pin renames the row to B
							// and keeps its pin, while an entry with phone 456 is appended.
							if (row != null)
							{
								// Only elements present in the file overwrite fields, so a partial
								// entry keeps the row's other values.
								if (importedPlantName != null)
									row.Name = importedPlantName;

								if (importedPlantNote != null)
									row.Note = importedPlantNote;

								if (importedPlantPhoneNumber != null)
									row.PhoneNumber = importedPlantPhoneNumber;

								if (importedPlantPin != null)
									row.Pin = importedPlantPin;
							}
							else
							{
								// Absent elements are passed as null for their fields.
								dataset.Plants.AddPlantsRow(importedPlantPhoneNumber, importedPlantName, importedPlantNote, importedPlantPin);
							}
						}
					}

					// Reached even when the root element is null, so an empty document still
					// counts as a successful import.
					exportOperationDone = true;

					T_messageBox.Show(Strings.JOB_DONE, false);

					// Closing here lets the caller read ExportSuccessful as true.
					this.Close();
				}
				catch (Exception)
				{
					// The dialog stays open, so a second attempt starts from the copy as this
					// attempt left it.
					T_messageBox.Show(Strings.ERROR_CANT_IMPORT, Strings.LABEL_ERROR, T_MsgBoxButtons.Back, T_MsgBoxIcon.Error, false);

					// Rows cleared or merged before the failure stay in the copy, but the caller
					// sees ExportSuccessful as false.
					exportOperationDone = false;
				}
			}
		}

		#endregion IMPORT

		#region EXPORT

        private void butt_exportFolderSelect_Click(object sender, EventArgs e)
        {
            // Seeded with the last folder so the browser reopens there; the dialog result is
            // ignored, as in the file picker.
            using (var browserDialog = new FolderBrowserDialog { SelectedPath = exportPath })
            {
                browserDialog.ShowDialog();

                exportPath = browserDialog.SelectedPath;
            }

            tb_export_folder.Text = exportPath;
        }

        private void butt_export_Click(object sender, EventArgs e)
        {
            // Becomes false only when an existing target exists and the overwrite prompt is
            // declined.
            bool saveData = true;

            // With no folder chosen the export does nothing and shows nothing.
            if (Directory.Exists(exportPath))
            {
                var file = Path.Combine(exportPath, EXPORTED_FILENAME);

                // The overwrite question is asked only when the target file already exists.
                if (File.Exists(file))
                    if (!Utility.T_WarningMessageAccepted(Strings.QUESTION_OVERWRITE_FILE, Strings.LABEL_WARNING))
                        saveData = false;

                if (saveData)
                {
                    // Export copies the phonebook file as it is on disk, not this dialog's edited
                    // dataset. A missing or locked file, or a folder that cannot be written, is
                    // reported and the dialog stays open.
                    try
                    {
                        // Overwrite is passed as true because the user has either agreed or no
                        // file existed; the combined path equals file.
                        File.Copy(originalFile, Path.Combine(exportPath, EXPORTED_FILENAME), true);
                    }
                    catch (Exception ex)
                    {
                        // The raw exception message is shown, and returning keeps the dialog open
                        // for another try.
                        T_messageBox.Show(ex.Message, Strings.LABEL_ERROR, T_MsgBoxButtons.Back, T_MsgBoxIcon.Error, false);
                        return;
                    }

                    T_messageBox.Show(Strings.JOB_DONE, false);

                    this.Close();
                }
            }
        }

        private void t_Button1_Click(object sender, EventArgs e)
        {
            // Closes without touching the flag or the copy, so both keep what the last import
            // left.
            Close();
        }

        #endregion EXPORT

        private void tb_filePath_DragEnter(object sender, DragEventArgs e)
        {
            // Any non-file drag is refused, so DragDrop does not fire for it.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void tb_filePath_DragDrop(object sender, DragEventArgs e)
        {
            // The as cast yields null when the payload is not a string array, and that case
            // returns below.
            var droppedFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
            // Only the first dropped file is used.
            if (droppedFiles == null || droppedFiles.Length == 0)
                return;

            tb_filePath.Text = droppedFiles[0];
            importFilename = droppedFiles[0];
        }

        #endregion METHODS

        #region DESIGNER

        /// <summary>
        /// The container is released only on an explicit dispose, before the base form disposes
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                T_tools.Destroy<IContainer>(ref components);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from the resource file; code sets only colours, handlers
        /// and flags. Because ControlBox is off, the title bar has no close button, so closing goes
        /// through t_Button1 or the Close calls in the import and export handlers.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExportData_form));
            this.label2 = new Label();
            this.group_import = new GroupBox();
            this.label1 = new Label();
            this.but_import = new T_Button();
            this.butt_selectFile = new T_Button();
            this.tb_filePath = new TextBox();
            this.groupBox1 = new GroupBox();
            this.label3 = new Label();
            this.butt_export = new T_Button();
            this.butt_exportFolderSelect = new T_Button();
            this.tb_export_folder = new TextBox();
            this.t_Button1 = new T_Button();
            this.group_import.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // group_import
            // 
            this.group_import.Controls.Add(this.label1);
            this.group_import.Controls.Add(this.but_import);
            this.group_import.Controls.Add(this.butt_selectFile);
            this.group_import.Controls.Add(this.tb_filePath);
            resources.ApplyResources(this.group_import, "group_import");
            this.group_import.Name = "group_import";
            this.group_import.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // but_import
            // 
            this.but_import.BackColor = Color.FromArgb(62, 94, 150);
            this.but_import.BlinkBackColor = Color.Red;
            this.but_import.BlinkForeColor = Color.Gray;
            this.but_import.Blinking = false;
            this.but_import.Cursor = Cursors.Hand;
            this.but_import.DisabledBackColor = Color.FromArgb(22, 31, 50);
            this.but_import.DisabledForeColor = Color.Gray;
            this.but_import.DisabledMessage = "";
            this.but_import.Duration = 500;
            this.but_import.FlatAppearance.BorderColor = Color.LightGray;
            this.but_import.FlatAppearance.CheckedBackColor = Color.SkyBlue;
            this.but_import.FlatAppearance.MouseDownBackColor = Color.SkyBlue;
            resources.ApplyResources(this.but_import, "but_import");
            this.but_import.ForeColor = Color.White;
            this.but_import.Name = "but_import";
            this.but_import.NormalBackColor = Color.FromArgb(62, 94, 150);
            this.but_import.NormalForeColor = Color.White;
            this.but_import.UseVisualStyleBackColor = true;
            this.but_import.Click += new EventHandler(this.but_import_Click);
            // 
            // butt_selectFile
            // 
            this.butt_selectFile.BackColor = Color.FromArgb(62, 94, 150);
            this.butt_selectFile.BlinkBackColor = Color.Red;
            this.butt_selectFile.BlinkForeColor = Color.Gray;
            this.butt_selectFile.Blinking = false;
            this.butt_selectFile.Cursor = Cursors.Hand;
            this.butt_selectFile.DisabledBackColor = Color.FromArgb(22, 31, 50);
            this.butt_selectFile.DisabledForeColor = Color.Gray;
            this.butt_selectFile.DisabledMessage = "";
            this.butt_selectFile.Duration = 500;
            this.butt_selectFile.FlatAppearance.BorderColor = Color.LightGray;
            this.butt_selectFile.FlatAppearance.CheckedBackColor = Color.SkyBlue;
            this.butt_selectFile.FlatAppearance.MouseDownBackColor = Color.SkyBlue;
            resources.ApplyResources(this.butt_selectFile, "butt_selectFile");
            this.butt_selectFile.ForeColor = Color.White;
            this.butt_selectFile.Name = "butt_selectFile";
            this.butt_selectFile.NormalBackColor = Color.FromArgb(62, 94, 150);
            this.butt_selectFile.NormalForeColor = Color.White;
            this.butt_selectFile.UseVisualStyleBackColor = true;
            this.butt_selectFile.Click += new EventHandler(this.butt_selectFile_Click);
            // 
            // tb_filePath
            // 
            this.tb_filePath.BackColor = Color.FromArgb(240, 240, 255);
            this.tb_filePath.BorderStyle = BorderStyle.FixedSingle;
            this.tb_filePath.ForeColor = Color.Black;
            resources.ApplyResources(this.tb_filePath, "tb_filePath");
            this.tb_filePath.Name = "tb_filePath";
            this.tb_filePath.ReadOnly = true;
            this.tb_filePath.AllowDrop = true;
            this.tb_filePath.DragEnter += new DragEventHandler(this.tb_filePath_DragEnter);
            this.tb_filePath.DragDrop += new DragEventHandler(this.tb_filePath_DragDrop);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.butt_export);
            this.groupBox1.Controls.Add(this.butt_exportFolderSelect);
            this.groupBox1.Controls.Add(this.tb_export_folder);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // butt_export
            // 
            this.butt_export.BackColor = Color.FromArgb(62, 94, 150);
            this.butt_export.BlinkBackColor = Color.Red;
            this.butt_export.BlinkForeColor = Color.Gray;
            this.butt_export.Blinking = false;
            this.butt_export.Cursor = Cursors.Hand;
            this.butt_export.DisabledBackColor = Color.FromArgb(22, 31, 50);
            this.butt_export.DisabledForeColor = Color.Gray;
            this.butt_export.DisabledMessage = "";
            this.butt_export.Duration = 500;
            this.butt_export.FlatAppearance.BorderColor = Color.LightGray;
            this.butt_export.FlatAppearance.CheckedBackColor = Color.SkyBlue;
            this.butt_export.FlatAppearance.MouseDownBackColor = Color.SkyBlue;
            resources.ApplyResources(this.butt_export, "butt_export");
            this.butt_export.ForeColor = Color.White;
            this.butt_export.Name = "butt_export";
            this.butt_export.NormalBackColor = Color.FromArgb(62, 94, 150);
            this.butt_export.NormalForeColor = Color.White;
            this.butt_export.UseVisualStyleBackColor = true;
            this.butt_export.Click += new EventHandler(this.butt_export_Click);
            // 
            // butt_exportFolderSelect
            // 
            this.butt_exportFolderSelect.BackColor = Color.FromArgb(62, 94, 150);
            this.butt_exportFolderSelect.BlinkBackColor = Color.Red;
            this.butt_exportFolderSelect.BlinkForeColor = Color.Gray;
            this.butt_exportFolderSelect.Blinking = false;
            this.butt_exportFolderSelect.Cursor = Cursors.Hand;
            this.butt_exportFolderSelect.DisabledBackColor = Color.FromArgb(22, 31, 50);
            this.butt_exportFolderSelect.DisabledForeColor = Color.Gray;
            this.butt_exportFolderSelect.DisabledMessage = "";
            this.butt_exportFolderSelect.Duration = 500;
            this.butt_exportFolderSelect.FlatAppearance.BorderColor = Color.LightGray;
            this.butt_exportFolderSelect.FlatAppearance.CheckedBackColor = Color.SkyBlue;
            this.butt_exportFolderSelect.FlatAppearance.MouseDownBackColor = Color.SkyBlue;
            resources.ApplyResources(this.butt_exportFolderSelect, "butt_exportFolderSelect");
            this.butt_exportFolderSelect.ForeColor = Color.White;
            this.butt_exportFolderSelect.Name = "butt_exportFolderSelect";
            this.butt_exportFolderSelect.NormalBackColor = Color.FromArgb(62, 94, 150);
            this.butt_exportFolderSelect.NormalForeColor = Color.White;
            this.butt_exportFolderSelect.UseVisualStyleBackColor = true;
            this.butt_exportFolderSelect.Click += new EventHandler(this.butt_exportFolderSelect_Click);
            // 
            // tb_export_folder
            // 
            this.tb_export_folder.BackColor = Color.FromArgb(240, 240, 255);
            this.tb_export_folder.BorderStyle = BorderStyle.FixedSingle;
            this.tb_export_folder.ForeColor = Color.Black;
            resources.ApplyResources(this.tb_export_folder, "tb_export_folder");
            this.tb_export_folder.Name = "tb_export_folder";
            this.tb_export_folder.ReadOnly = true;
            // 
            // t_Button1
            // 
            this.t_Button1.BackColor = Color.FromArgb(62, 94, 150);
            this.t_Button1.BlinkBackColor = Color.Red;
            this.t_Button1.BlinkForeColor = Color.Gray;
            this.t_Button1.Blinking = false;
            this.t_Button1.Cursor = Cursors.Hand;
            this.t_Button1.DisabledBackColor = Color.FromArgb(22, 31, 50);
            this.t_Button1.DisabledForeColor = Color.Gray;
            this.t_Button1.DisabledMessage = "";
            this.t_Button1.Duration = 500;
            this.t_Button1.FlatAppearance.BorderColor = Color.LightGray;
            this.t_Button1.FlatAppearance.CheckedBackColor = Color.SkyBlue;
            this.t_Button1.FlatAppearance.MouseDownBackColor = Color.SkyBlue;
            resources.ApplyResources(this.t_Button1, "t_Button1");
            this.t_Button1.ForeColor = Color.White;
            this.t_Button1.Name = "t_Button1";
            this.t_Button1.NormalBackColor = Color.FromArgb(62, 94, 150);
            this.t_Button1.NormalForeColor = Color.White;
            this.t_Button1.UseVisualStyleBackColor = true;
            this.t_Button1.Click += new EventHandler(this.t_Button1_Click);
            // 
            // ExportData_form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.ControlBox = false;
            this.Controls.Add(this.t_Button1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.group_import);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ExportData_form";
            this.group_import.ResumeLayout(false);
            this.group_import.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion DESIGNER
    }
}
