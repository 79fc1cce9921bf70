namespace Patroller2
{
    partial class FormAutoImportCSVFile
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lbl_AutoImportCSV;
        private System.Windows.Forms.Button btn_Import;
        private System.Windows.Forms.ListView listViewAutoImportedFile;
        private System.Windows.Forms.ColumnHeader columnFileName;
        private System.Windows.Forms.ColumnHeader columnFileFullPathName;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.CheckBox ckboxAutoClose;
        private System.Windows.Forms.Label lbl_AutoImportProgress;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_AutoImportCSV = new System.Windows.Forms.Label();
            this.btn_Import = new System.Windows.Forms.Button();
            this.listViewAutoImportedFile = new System.Windows.Forms.ListView();
            this.columnFileName = new System.Windows.Forms.ColumnHeader();
            this.columnFileFullPathName = new System.Windows.Forms.ColumnHeader();
            this.btn_Close = new System.Windows.Forms.Button();
            this.ckboxAutoClose = new System.Windows.Forms.CheckBox();
            this.lbl_AutoImportProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_AutoImportCSV
            // 
            this.lbl_AutoImportCSV.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_AutoImportCSV.Location = new System.Drawing.Point(0, 0);
            this.lbl_AutoImportCSV.Name = "lbl_AutoImportCSV";
            this.lbl_AutoImportCSV.Size = new System.Drawing.Size(240, 63);
            this.lbl_AutoImportCSV.Text = "File(s) selected will be deleted after Import. File(s) not selected will be delet" +
                "ed on Import/Close.";
            // 
            // btn_Import
            // 
            this.btn_Import.Location = new System.Drawing.Point(3, 223);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(103, 22);
            this.btn_Import.TabIndex = 1;
            this.btn_Import.Text = "Import";
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // listViewAutoImportedFile
            // 
            this.listViewAutoImportedFile.Columns.Add(this.columnFileName);
            this.listViewAutoImportedFile.Columns.Add(this.columnFileFullPathName);
            this.listViewAutoImportedFile.Location = new System.Drawing.Point(0, 66);
            this.listViewAutoImportedFile.Name = "listViewAutoImportedFile";
            this.listViewAutoImportedFile.Size = new System.Drawing.Size(240, 151);
            this.listViewAutoImportedFile.TabIndex = 5;
            this.listViewAutoImportedFile.View = System.Windows.Forms.View.List;
            // 
            // columnFileName
            // 
            this.columnFileName.Text = "File Name";
            this.columnFileName.Width = 300;
            // 
            // columnFileFullPathName
            // 
            this.columnFileFullPathName.Text = "Full File Path";
            this.columnFileFullPathName.Width = 60;
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(134, 223);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(103, 22);
            this.btn_Close.TabIndex = 7;
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // ckboxAutoClose
            // 
            this.ckboxAutoClose.Location = new System.Drawing.Point(3, 245);
            this.ckboxAutoClose.Name = "ckboxAutoClose";
            this.ckboxAutoClose.Size = new System.Drawing.Size(225, 20);
            this.ckboxAutoClose.TabIndex = 9;
            this.ckboxAutoClose.Text = "Auto-Close";
            this.ckboxAutoClose.CheckStateChanged += new System.EventHandler(this.ckboxAutoClose_CheckStateChanged);
            // 
            // lbl_AutoImportProgress
            // 
            this.lbl_AutoImportProgress.Location = new System.Drawing.Point(0, 266);
            this.lbl_AutoImportProgress.Name = "lbl_AutoImportProgress";
            this.lbl_AutoImportProgress.Size = new System.Drawing.Size(240, 26);
            // 
            // FormAutoImportCSVFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_AutoImportProgress);
            this.Controls.Add(this.ckboxAutoClose);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.listViewAutoImportedFile);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.lbl_AutoImportCSV);
            this.KeyPreview = true;
            this.Name = "FormAutoImportCSVFile";
            this.Text = "Auto-Import CSV";
            this.Load += new System.EventHandler(this.FormAutoImportCSVFile_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
