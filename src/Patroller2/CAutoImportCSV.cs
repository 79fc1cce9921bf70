using System;
using System.IO;
using System.Reflection;

namespace Patroller2
{
    /// <summary>
    /// Auto import of DMA csv files (FormAutoImportCSVFile): backs up the database before the files are imported.
    /// </summary>
    public sealed class CAutoImportCSV
    {
        /// <summary>
        /// volatile lets the unlocked first check in Instance see a fully built object that another
        /// thread wrote.
        /// </summary>
        static private volatile CAutoImportCSV _instance;
        static private object syncRoot = new Object();

        private string _databaseFile;
        private string _backupFile;

        #region Public Members
        static public CAutoImportCSV Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again under the lock, so two threads that both passed the first
                        // check still build only one instance.
                        if (_instance == null)
                            _instance = new CAutoImportCSV();
                    }
                }

                return _instance;
            }
        }

        private CAutoImportCSV()
        {

        }

        /// <summary>
        /// Sets up the auto import for the AutoImport form: the database (in the same folder as the EXE) and its backup beside it.
        /// </summary>
        public void InitialiseAutoImportCSV_InAutoImportFormUse()
        {
            // Must run before AutoBackupDatabase, because both paths stay null until then. Both
            // files sit in the folder of the executing assembly.
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            _databaseFile = Path.Combine(folder, "Patroller2.sdf");
            _backupFile = Path.Combine(folder, "Patroller2Backup.sdf");
        }

        /// <summary>
        /// Copies the database to its backup before an import, replacing the last backup.
        /// </summary>
        public void AutoBackupDatabase()
        {
            // Overwrite is true, so each import replaces the previous backup and only one backup
            // is kept.
            File.Copy(_databaseFile, _backupFile, true);
        }
        #endregion Public Members
    }
}
