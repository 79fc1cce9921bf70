using System;
using System.Linq;
using System.Windows.Forms;
using System.IO ;

namespace Patroller2
{
    public partial class FormAutoImportCSVFile : Form
    {
        
        /// <summary>
        /// FormAutoImportCSVFile private variable (class)
        /// </summary>
        /// 
        private static volatile FormAutoImportCSVFile instance;
        private static object syncRoot = new Object();

        private string[] fileNamewithPathArray;


        /// <summary>
        /// FormAutoImportCSVFile
        /// </summary>
        /// 
        public static FormAutoImportCSVFile Instance
        {
            // Double-checked lock: the outer test skips locking once the instance exists. volatile
            // makes a fully built instance visible to other threads.
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new FormAutoImportCSVFile();
                    }
                }
                return instance;
            }
        }

        public FormAutoImportCSVFile()
        {
            InitializeComponent();

            // set up language for buttons
            CAutoImportCSV.Instance.InitialiseAutoImportCSV_InAutoImportFormUse();

            this.columnFileName.Text = CResourceHandler.Instance.NameText("Auto_Import_FileName_Col_hdr");  // text set from resourcefile

            this.Text = CResourceHandler.Instance.NameText("AutoImportCSV_hdr");                            // header in title bar (Auto Import)  
            this.lbl_AutoImportCSV.Text = CResourceHandler.Instance.NameText("AutoImportCSV_lbl");
            this.btn_Import.Text = CResourceHandler.Instance.NameText("AutoImportCSV_Import_Str");
            this.btn_Close.Text = CResourceHandler.Instance.NameText("Close_button_str") ;          
            this.ckboxAutoClose.Text = CResourceHandler.Instance.NameText("Auto_Close_CheckBox_Str");    

        }

        /// <summary>
        /// Setting ckboxAutoClose here also fires ckboxAutoClose_CheckStateChanged, which writes
        /// the same value back.
        /// </summary>
        private void FormAutoImportCSVFile_Load(object sender, EventArgs e)
        {
            // Set checkBox values in winform
            ckboxAutoClose.Checked = CConfigPersisted.AutoImportAutoCloseForm;        
            // autoimport listview properties and alignment
            this.listViewAutoImportedFile.View = System.Windows.Forms.View.Details;
            // Item checkboxes must be on, or the Checked flags used by the import have no meaning
            // to the user.
            this.listViewAutoImportedFile.CheckBoxes = true;

            // populate listview with files to be imported
            initialise_or_Update_FileNameStringArray();  
        }
        #region Methods

        private void btn_Import_Click(object sender, EventArgs e)
        {
             // set up import screen with controls initially false and disable button operation in case of double tap causing errors
            lbl_AutoImportProgress.Text = CResourceHandler.Instance.NameText("AutoImportProgress_InitialisingStr") ;
            // Refresh repaints now, because this handler holds the UI thread until every file is
            // done.
            lbl_AutoImportProgress.Refresh();   
            btn_Close.Enabled = false;  btn_Import.Enabled = false; ckboxAutoClose.Enabled = false;
            listViewAutoImportedFile.SendToBack(); 

            // auto backup the database
            lbl_AutoImportProgress.Text = CResourceHandler.Instance.NameText("AutoImportProgress_DatabaseBackupStr") ;
            lbl_AutoImportProgress.Refresh();
            // The backup runs before any file is imported or deleted.
            CAutoImportCSV.Instance.AutoBackupDatabase();

            // Import each csv file in the fileNameArray
            int import_file_number = 0;
            string msg = "";

            // Items[i] must be the row for fileNamewithPathArray[i], so the list and the array
            // have to stay in the same order. The loop runs over the array's length, so any extra
            // list rows are skipped.
            for (int i = 0; i < fileNamewithPathArray.GetLength(0); i++)
            {
                import_file_number = i + 1;

                // Each '$' in the resource text becomes a space, for example "$of$" becomes " of
                // ".
                msg = CResourceHandler.Instance.NameText("AutoImportProgress_ImportStr1").Replace('$', ' ') +
                        import_file_number.ToString() +
                        CResourceHandler.Instance.NameText("AutoImportProgress_ImportDeleteStr2").Replace('$', ' ') +
                        fileNamewithPathArray.GetLength(0).ToString() +
                        CResourceHandler.Instance.NameText("AutoImportProgress_ImportDeleteStr3").Replace('$', ' ') +
                        fileNamewithPathArray.GetValue(i).ToString().Replace(@"\My Documents\Patroller AutoImport\", "");
                lbl_AutoImportProgress.Text = msg;     // Import x of y filename.csv imported OR Deleting x of y filename.csv
                lbl_AutoImportProgress.Refresh();

                if (listViewAutoImportedFile.Items[i].Checked == true)   // if the file is checked for import
                {
                    CDatabase.Instance.CSVToDB2(fileNamewithPathArray.GetValue(i).ToString(), true);
                }

               msg = CResourceHandler.Instance.NameText("AutoImportProgress_DeleteStr1").Replace('$', ' ') +           // "Deleting $
                        import_file_number.ToString() +                                                                 //  = i
                        CResourceHandler.Instance.NameText("AutoImportProgress_ImportDeleteStr2").Replace('$', ' ') +   //  $of$
                        fileNamewithPathArray.GetLength(0).ToString() +                             //  fileNamewithPathArray.GetLength(0)
                        CResourceHandler.Instance.NameText("AutoImportProgress_ImportDeleteStr3").Replace('$', ' ') +   //  $" 
                        fileNamewithPathArray.GetValue(i).ToString().Replace(@"\My Documents\Patroller AutoImport\", "");
                lbl_AutoImportProgress.Text = msg;
                lbl_AutoImportProgress.Refresh();

                // Every listed file is deleted, checked or not; only checked ones are imported
                // first. If CSVToDB2 throws, the loop stops before this file is deleted.
                // File.Delete does not throw when the file is already gone.
                File.Delete(fileNamewithPathArray.GetValue(i).ToString());   // File.Delete deletes a file by using its path and file name.
            }

            lbl_AutoImportProgress.Text = CResourceHandler.Instance.NameText("AutoImportProgress_CompletedStr");
            lbl_AutoImportProgress.Refresh();

            // Update fileNamewithPathArray after deletion,    if no files found STOP,  else initialise
            fileNamewithPathArray = Directory.GetFiles(@"\My Documents\Patroller AutoImport", "*.csv*");
            // Only the count is read here, so this second listing needs no separator fix.
            // Otherwise the list is rebuilt from disk.
            if (fileNamewithPathArray.GetLength(0) == 0 && (CConfigPersisted.AutoImportAutoCloseForm == true))  // if autoclose as been checked and we've deleted all the files we need to close
            {
                // Setting DialogResult closes the modal form.
                this.DialogResult = DialogResult.OK; 
            }
            else initialise_or_Update_FileNameStringArray();    // and bring back listview if required 
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // The form closes at once only when no files are listed. Answering No keeps it open.
            if (this.listViewAutoImportedFile.Items.Count != 0)
            {
                DialogResult dialoguecancel = MessageBox.Show(CResourceHandler.Instance.NameText("AutoImport_ConfirmFormClose_Str"),
                                                                      CResourceHandler.Instance.NameText("Close_button_str") +
                                                                      CResourceHandler.Instance.NameText("AutoImportCSV_hdr"),
                                                                      MessageBoxButtons.YesNo,
                                                                      MessageBoxIcon.Hand,
                                                                      MessageBoxDefaultButton.Button1);
                if (dialoguecancel == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            else this.DialogResult = DialogResult.OK;

        }

        private void ckboxAutoClose_CheckStateChanged(object sender, EventArgs e)
        {
            // The setting is saved on every change, not on close.
            CConfigPersisted.AutoImportAutoCloseForm = ckboxAutoClose.Checked;
        }

        private void initialise_or_Update_FileNameStringArray()
        {    // sets back to original control state etc in case replace is requested first time
            // This re-enables the controls that btn_Import_Click turns off.
            btn_Import.Enabled = true;  ckboxAutoClose.Enabled = true; btn_Close.Enabled = true;
            lbl_AutoImportCSV.Text = CResourceHandler.Instance.NameText("AutoImportCSV_lbl");
            listViewAutoImportedFile.BringToFront();

            // Without clearing, rows from the last listing would stay and break the index match
            // with the new array.
            this.listViewAutoImportedFile.Items.Clear() ;   // Clear list so autoupdating listview properly with each new list of files
            // The "*.csv*" pattern matches any name with ".csv" followed by anything, for example
            // "a.csv.old".
            fileNamewithPathArray = System.IO.Directory.GetFiles(@"\My Documents\Patroller AutoImport", "*.csv*");
            // Backslashes are needed for the folder-prefix Replace below and for the matching in
            // auto_Update_FileNameList.
            fileNamewithPathArray = fileNamewithPathArray.Select(f => f.Replace('/', '\\')).ToArray();   // Mono joins the file name on with '/'
            lbl_AutoImportProgress.Text = "";

            for (int i = 0; i < fileNamewithPathArray.GetLength(0); i++)
            {
                // Only the file name is shown; the full path is kept in sub-item 1, which is read
                // back when the array is rebuilt.
                ListViewItem itemNew = new System.Windows.Forms.ListViewItem(fileNamewithPathArray.GetValue(i).ToString().Replace(@"\My Documents\Patroller AutoImport\", ""));
                itemNew.Checked = true;
                itemNew.SubItems.Add(fileNamewithPathArray.GetValue(i).ToString());
                this.listViewAutoImportedFile.Items.Add(itemNew);
            }
        }

        /// <summary>
        /// newfilenamearray should use the same full path form as the stored array, or existing
        /// files will be added again.
        /// </summary>
        public void auto_Update_FileNameList(string[] newfilenamearray)  // used when csv file is created from in-app features whilst on AutoImportForm
        {
            bool bnewfilecreated = false;
            for (int i = 0; i < newfilenamearray.GetLength(0); i++)  // for files in new filenamearray
            {
                bool bfileforceheld = false ;
                for (int j = 0; j < fileNamewithPathArray.GetLength(0); j++)      // compare to existing files in org filenamewithpath
                {
                    // This is an exact, case-sensitive match, so new paths must use the same
                    // backslash form that initialise_or_Update_FileNameStringArray stores.
                    if (fileNamewithPathArray.GetValue(j).ToString() == newfilenamearray.GetValue(i).ToString())
                    {
                        bfileforceheld = true;
                        break;  // no point carrying on if we've got a match
                    }
                }
                if (bfileforceheld == false)     // However if we walk the whole list of Org filenamewithpath and dont find a match then new file is created which needs to be displayed/force action
                {
                    bnewfilecreated = true;
                        ListViewItem itemNew = new System.Windows.Forms.ListViewItem(newfilenamearray.GetValue(i).ToString().Replace(@"\My Documents\Patroller AutoImport\", ""));     
                        itemNew.Checked = true;
                        itemNew.SubItems.Add(newfilenamearray.GetValue(i).ToString());
                        this.listViewAutoImportedFile.Items.Add(itemNew);                    
                }
            }

            // If this is false, new rows stay in the list but not in the array, and the import
            // loop will not reach them.
            if ((bnewfilecreated == true) && (listViewAutoImportedFile.Enabled == true) )   // added listviewenabled: if form behind a new form then dont want to do all of the above - new files will be caught as listview repopulated when form reloaded
            {
                    // The array is rebuilt from column 1 in row order so that index i in
                    // btn_Import_Click still points at Items[i] after rows are appended.
                    fileNamewithPathArray = listViewAutoImportedFile.Items.Cast<ListViewItem>().Select(it => it.SubItems[1].Text).ToArray(); // reload filenamearray in listview row order
            }
        }
        #endregion
        
       


    }
}
