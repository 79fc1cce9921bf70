namespace Patroller2
{
	#region
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.IO;
	using System.Net;
	using System.Reflection;
	using System.Text;
	using System.Windows.Forms;

	#endregion
	/// <summary>
	///     Access local database.
	///     More specifically a wrapper for all necessary data retrieval/'manipulation tasks.
	/// </summary>
	public sealed partial class CDatabase
	{
		#region Fields

		/// <summary> Store database column indices by label </summary>
		public enum Column
			{
				/// <summary>
				/// These match the CSV layout: serial 0, location 1, addresses 2 and 3, deployed 4,
				/// received 5 (no name here), readings from 6.
				/// </summary>
				SerialNumber,
				Location,
				Address1,
				Address2,
				Time,
				FirstData = 6
			}

		/// <summary> Data filter for the pipe material </summary>
		private enum PipeMaterialFilter
			{
				/// <summary>
				/// The values 0, 1 and 2 are the filterPipeMaterial numbers of DataFilteredToCSV.
				/// </summary>
				Normal,
				Sensitive,
				Plastic
			}

		/// <summary> Singleton pattern </summary>
		private static volatile CDatabase instance;

		/// <summary>
		/// One connection is shared by all methods. It stays null when the constructor fails. Each
		/// method opens and closes it, and the adapters' Fill opens and closes it by itself.
		/// </summary>
		private SqlCeConnection _sqlConn;

		public static CDatabase Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
						{
							instance = new CDatabase();
						}
					}
				}

				return instance;
			}
		}

		/// <summary> Store the file name of the .sdf in a string </summary>
		private string filename = Properties.Resources.DBDatabasePath;

		/// <summary> Character array for conversion of a single binary character to hexadecimal. </summary>
		private readonly char[] hexnum =
			{
				'0',
				'1',
				'2',
				'3',
				'4',
				'5',
				'6',
				'7',
				'8',
				'9',
				'a',
				'b',
				'c',
				'd',
				'e',
				'f'
			};

		// static so it can properly lock against the C# Monitor
		private static object syncRoot = new Object();

		#endregion

		#region Constructors

		/// <summary>
		///     Initializes a new instance of the CDatabase class.
		///     Uses private constructor for singleton pattern.
		/// </summary>
		private CDatabase ()
		{
			try
				{
					// The database file is in the same folder as the EXE
					string sConn = "Data Source =" + Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) +
						"\\Patroller2.sdf;Password =\"DATABASE_PASSWORD\";";
					// The connection is only created here; the methods open it.
					_sqlConn = new SqlCeConnection(sConn);
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		///     Add new message to local database if it is a data message (41 or 42 or 230).
		///     Check database does not contain the serial and timedate of the message; if not then insert it.
		/// </summary>
		/// <param name = "sender"> Not used </param>
		/// <param name = "args">
		///     Used for insertion:
		///     args.contents
		///     args.totalCount
		///     args.currentCount
		///     args.messageType
		/// </param>
		public void NewMessage (object sender, ReadEventArgs args)
		{
			// Type 40 only has ID/Audio file reference which is not needed
			if (args.messageType == 41 || args.messageType == 42 || args.messageType == 230)
				{
					try
						{
							SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
							sqlCommand.CommandText =
								"SELECT SerialNumber FROM Log WHERE SerialNumber = @serialNumber AND CONVERT(nvarchar(8), TimeDate, 3) = @timeDate";

							// build the date string
							string chkDate = (args.timeLogged.Date).ToString("dd/MM/yy").Replace('-', '/');
							sqlCommand.Parameters.Add("@serialNumber", SqlDbType.NVarChar);
							sqlCommand.Parameters["@serialNumber"].Value = args.serialNumber.ToString();

							sqlCommand.Parameters.Add("@timeDate", SqlDbType.NVarChar);
							sqlCommand.Parameters["@timeDate"].Value = chkDate;

							object retVal;

							// Check if data log exists
							lock (syncRoot)
								{
									// The shared connection is opened only inside syncRoot, so
									// callers on different threads never use it at the same time.
									_sqlConn.Open();
									retVal = sqlCommand.ExecuteScalar();
									_sqlConn.Close();
								}

							// ExecuteScalar returns null when no row matches. A second reading of
							// the same serial on the same day is not inserted.
							if (retVal == null)
								{
									//If data log does not already exist, create it
									sqlCommand.Dispose(); // dispose as quickly as possible

									Patroller2DataSetTableAdapters.LogTableAdapter logTableAdapter =
										new Patroller2DataSetTableAdapters.LogTableAdapter();

									// Fields 0, 2 and 3 of completeMessage must be integers;
									// int.Parse throws FormatException otherwise, and that is not
									// a SqlCeException.
									logTableAdapter.InsertNewLog(
										int.Parse(args.completeMessage[0]), // SerialNumber
										((int?) int.Parse(args.completeMessage[2])),
										((int?) int.Parse(args.completeMessage[3])),
										args.completeMessage[1],
										((DateTime?) args.timeLogged), // TimeDate
										Guid.NewGuid());
								}
						}
					catch (SqlCeException err)
						{
							MessageBox.Show(err.Message);
						}
					finally
						{
							// there could be problems when attempting to log more than one message
							// in quick succession (i.e timedate of message being the same...)
							_sqlConn.Close();
						}
				}
		} // end NewMessage

		/// <summary> Close current database connection. </summary>
		public void CloseDatabaseConnection ()
		{
			try
				{
					if (_sqlConn != null)
						{
							_sqlConn.Close();
						}
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		}

		/// <summary> Update normal leak status of all log entries. The leak value is now updated during import so this is redundent but kept in for backward compatibility </summary>
		public void SetNormalLeakStatus ()
		{
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					// For example, Level 40 and Spread 20 give 20 > 15, so 'L'; Level 35 and
					// Spread 20 give exactly 15, so 'N'. The exports use the same threshold.
					sqlCommand.CommandText = // If level is 15 greater than night flow then leak
						"UPDATE log SET LeakStatus = CASE WHEN ((Level - Spread) > 15) THEN 'L' ELSE 'N' END";
					lock (syncRoot)
						{
							_sqlConn.Open();
							sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		} // end SetNormalLeakStatus

		/// <summary> Delete all entries in the Permalog table which correspond to serial number (i.e. the logger) </summary>
		/// <param name = "serial"> A serial number corresponding to a logger in the database. </param>
		public void DeletePermalogBySerial (long serial)
		{
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					sqlCommand.CommandText = "DELETE FROM Permalog WHERE SerialNumber = '" + serial.ToString() + "'";
					lock (syncRoot)
						{
							_sqlConn.Open();
							sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		} // end DeletePermalogBySerial

		/// <summary>
		/// Deletes all Log rows of one serial; the Permalog row stays.
		/// </summary>
		public void DeleteLogBySerial (long serial)
		{
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					sqlCommand.CommandText = "DELETE FROM Log WHERE SerialNumber = '" + serial.ToString() + "'";
					lock (syncRoot)
						{
							_sqlConn.Open();
							sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		} // end DeleteLogBySerial

		/// <summary> Deletes all Logs for the specific DMA </summary>
		/// <param name = "dmaName">the name of the DMA for deleting Logs</param>
		/// <returns>Return the number of deleted Logs</returns>
		public int DeleteLogsByDMA (string dmaName)
		{
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					// Only Log rows are deleted; the Permalog rows of the DMA stay. A null name
					// matches the DMA "".
					sqlCommand.CommandText = "DELETE FROM Log WHERE SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma)";
					sqlCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					sqlCommand.Parameters["@dma"].Value = dmaName ?? "";
					int num = 0;

					lock (syncRoot)
						{
							_sqlConn.Open();
							num = sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync

					return num;
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			// 0 is also returned after an error, the same as when nothing was deleted.
			return 0;
		} // end DeleteLogsByDMA

		/// <summary> Retrieve all entries in Permalog table. </summary>
		/// <returns> All entries in Permalog as DataTable. </returns>
		public Patroller2DataSet.PermalogDataTable GetPermalogs ()
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					sqlCommand.CommandText = "SELECT * FROM Permalog";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataTable object to hold the data
					Patroller2DataSet.PermalogDataTable permalogDT = new Patroller2DataSet.PermalogDataTable();

					// Execute the query and fill the table
					sqlDA.Fill(permalogDT);

					return permalogDT;
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return null;
		} // end GetPermalogs

		/// <summary> Retrieve all rows in Area table. </summary>
		/// <returns> All rows in Area table as an AreaDataTable. </returns>
		public Patroller2DataSet.AreaDataTable GetDmas ()
		{
			try
				{
					// Create an SqlCeCommand object for the SELECT query
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					sqlCommand.CommandText = "SELECT * FROM Area ORDER BY DMA ASC";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataTable object to hold the data
					Patroller2DataSet.AreaDataTable areaDT = new Patroller2DataSet.AreaDataTable();

					// Execute the query and fill the relevant table
					sqlDA.Fill(areaDT);
					return areaDT;
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return null;
		} // end GetDmas

		/// <summary> To display in event list </summary>
		/// <param name = "serialNumber"> A valid database serial number for a logger. </param>
		/// <returns> Additional Info. string as String object. </returns>
		public string GetAdditionalInfo (ulong serialNumber)
		{
			string sAddInfo = "";
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					sqlCommand.CommandText = "SELECT AdditionalInfo FROM Permalog WHERE SerialNumber = '" + serialNumber.ToString() +
						"'";
					string retVal = "";
					lock (syncRoot)
						{
							_sqlConn.Open();
							retVal = sqlCommand.ExecuteScalar() as string; // a NULL comes back as DBNull
							_sqlConn.Close();
						} // sync

					// as string gives null for both no row and DBNull, so the result is "" in both
					// cases.
					if (retVal != null)
						{
							sAddInfo = retVal;
						}
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return sAddInfo;
		} // end GetAdditionalInfo

		/// <summary> Get the more detailed location string for the permalog. AA 1234 012 </summary>
		public string GetLocation (ulong serialNumber)
		{
			string sLocation = "";
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					sqlCommand.CommandText = "SELECT Location FROM Permalog WHERE SerialNumber = '" + serialNumber.ToString() +
						"' and Location != ''";
					string retVal = "";
					lock (syncRoot)
						{
							_sqlConn.Open();
							// The direct cast is used because Location != '' also excludes NULL in
							// SQL, so DBNull cannot come back; no row gives null.
							retVal = (string) sqlCommand.ExecuteScalar();
							_sqlConn.Close();
						} // sync

					if (retVal != null)
						{
							sLocation = retVal;
						}
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return sLocation;
		} // end GetLocation

		/// <summary> Updates the deployment info that isn't derived from message </summary>
		/// <returns> Number of rows affected </returns>
		public int UpdateDeployInfo (ulong serialNumber, string address, string location)
		{
			int numRet = 0;
			try
				{
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();
					// A null location leaves Location unchanged.
					if (location != null)
						{
							sqlCommand.CommandText = "UPDATE Permalog SET Address2 = @Address2, Location = @Location WHERE SerialNumber = '" +
								serialNumber.ToString() + "'";
							sqlCommand.Parameters.Add("@Address2", SqlDbType.NVarChar);
							sqlCommand.Parameters["@Address2"].Value = address;
							sqlCommand.Parameters.Add("@Location", SqlDbType.NVarChar);
							sqlCommand.Parameters["@Location"].Value = location;
						}
					else
						{
							// update only the address
							sqlCommand.CommandText = "UPDATE Permalog SET Address2 = @Address2 WHERE SerialNumber = '" +
								serialNumber.ToString() + "'";
							sqlCommand.Parameters.Add("@Address2", SqlDbType.NVarChar);
							sqlCommand.Parameters["@Address2"].Value = address;
						}
					lock (syncRoot)
						{
							_sqlConn.Open();
							numRet = sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync
				} // end try
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return numRet;
		} // end UpdateDeployInfo

		/// <summary> A list of serials which are in permalog but not have a log entry for today only. </summary>
		/// <returns> Serial number, Address 1, Address 2, and Additional Info of all Permalog Rows as Patroller2DataSet. </returns>
		public Patroller2DataSet GetMissedPermalogs ()
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					sqlCommand.CommandText =
						"SELECT SerialNumber, Address1, Address2, AdditionalInfo FROM Permalog WHERE SerialNumber NOT IN (SELECT SerialNumber FROM Log WHERE CONVERT(nvarchar(12), TimeDate, 101) = CONVERT(nvarchar(12), GETDATE(), 101))";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataSet object to hold the data
					Patroller2DataSet permalogDS = new Patroller2DataSet();

					// Execute the query and fill the "Missed" table
					sqlDA.Fill(permalogDS, "Missed");

					return permalogDS;
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}

			return null;
		} // end GetMissedPermalogs

		/// <summary> Retrieves all log entries that match the dma name </summary>
		/// <returns> Log entries that match DMA name as LogDataTable. </returns>
		public Patroller2DataSet.LogDataTable GetLogsByDMA (String dma)
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					sqlCommand.CommandText =
						"SELECT SerialNumber, Level, Spread, LeakStatus, TimeDate FROM Log WHERE SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma)";
					sqlCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					sqlCommand.Parameters["@dma"].Value = dma ?? "";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataSet object to hold the data
					Patroller2DataSet logsDS = new Patroller2DataSet();

					// The query uses an IN statement; a new datatable called TempLogs in Patroller2DataSet
					// is used to create a clean LogDataTable for evaluation
					Patroller2DataSet.LogDataTable logsDT = new Patroller2DataSet.LogDataTable();
					logsDT.TableName = "TempLogs";
					logsDS.Tables.Add(logsDT);
					// Only five columns are selected, so constraints are turned off before Fill,
					// which leaves the other columns empty.
					logsDS.EnforceConstraints = false;

					// Execute the query and fill the table
					sqlDA.Fill(logsDT);
					return logsDT;
				} // end try
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return null;
		} // end GetLogsByDMA

		/// <summary> Retrieves log entries that match the dma name, optionally only those with leak status </summary>
		/// <returns> Log entries that match DMA name as LogDataTable. </returns>
		public Patroller2DataSet.LogDataTable GetLogsByDMA (String dma, bool byLeak)
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					if (byLeak)
						{
							sqlCommand.CommandText =
								"SELECT SerialNumber, Level, Spread, LeakStatus, TimeDate FROM Log WHERE LeakStatus = @leakStatus AND SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma)";
							sqlCommand.Parameters.Add("@leakStatus", SqlDbType.NVarChar);
							// LeakStatus must equal this resource text exactly; the rows written
							// by SetNormalLeakStatus hold 'L' or 'N'.
							sqlCommand.Parameters["@leakStatus"].Value = CResourceHandler.Instance.NameText("Gen_Lk_Str");
						}
					else
						{
							sqlCommand.CommandText =
								"SELECT SerialNumber, Level, Spread, LeakStatus, TimeDate FROM Log WHERE SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma)";
						}
					sqlCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					sqlCommand.Parameters["@dma"].Value = dma ?? "";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataSet object to hold the data
					Patroller2DataSet logsDS = new Patroller2DataSet();

					// The query uses an IN statement; a new datatable called TempLogs in Patroller2DataSet
					// is used to create a clean LogDataTable for evaluation
					Patroller2DataSet.LogDataTable logsDT = new Patroller2DataSet.LogDataTable();
					logsDT.TableName = "TempLogs";
					logsDS.Tables.Add(logsDT);
					logsDS.EnforceConstraints = false;

					// Execute the query and fill the table
					sqlDA.Fill(logsDT);
					return logsDT;
				} // end try
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return null;
		} // end GetLogsByDMA

		/// <summary> Retrieves log entries with leak status on the given date that match the dma name </summary>
		/// <returns> Log entries that match DMA name as LogDataTable. </returns>
		public Patroller2DataSet.LogDataTable GetLogsByDMA (String dma, bool byLeak, DateTime date)
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					String shortDate = date.ToString("dd/MM/yy");
					sqlCommand.CommandText =
						"SELECT SerialNumber, Level, Spread, LeakStatus, TimeDate FROM Log WHERE LeakStatus = @leakStatus AND CONVERT(nvarchar(8), TimeDate, 3) = @timeDate AND SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma)";
					sqlCommand.Parameters.Add("@leakStatus", SqlDbType.NVarChar);
					sqlCommand.Parameters["@leakStatus"].Value = CResourceHandler.Instance.NameText("Gen_Lk_Str");
					sqlCommand.Parameters.Add("@timeDate", SqlDbType.NVarChar);
					sqlCommand.Parameters["@timeDate"].Value = shortDate;
					sqlCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					sqlCommand.Parameters["@dma"].Value = dma ?? "";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataSet object to hold the data
					Patroller2DataSet logsDS = new Patroller2DataSet();

					// The query uses an IN statement; a new datatable called TempLogs in Patroller2DataSet
					// is used to create a clean LogDataTable for evaluation
					Patroller2DataSet.LogDataTable logsDT = new Patroller2DataSet.LogDataTable();
					logsDT.TableName = "TempLogs";
					logsDS.Tables.Add(logsDT);
					logsDS.EnforceConstraints = false;

					// Execute the query and fill the table
					sqlDA.Fill(logsDT);
					return logsDT;
				} // end try
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			return null;
		} // end GetLogsByDMA

		/// <summary>
		///     Get Permalog entries that do not have daily messages which match the given DMA
		/// </summary>
		/// <param name = "dma"> DMA name </param>
		/// <returns> Serial number, Address1, Address2, and Additional info of all Permalog rows as Patroller2DataSet </returns>
		public Patroller2DataSet GetMissedPermalogsByDMA (String dma)
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					sqlCommand.CommandText =
						"SELECT SerialNumber, Address1, Address2, AdditionalInfo FROM Permalog WHERE DMA=@dma" +
							" AND SerialNumber NOT IN (SELECT SerialNumber FROM Log WHERE CONVERT(nvarchar(12), TimeDate, 101) = CONVERT(nvarchar(12), GETDATE(), 101))";
					sqlCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					sqlCommand.Parameters["@dma"].Value = dma ?? "";

					// Create an SqlCeAdapter object
					SqlCeDataAdapter sqlDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					sqlDA.SelectCommand = sqlCommand;

					// Create a DataSet object to hold the data
					Patroller2DataSet permalogDS = new Patroller2DataSet();

					// Execute the query and fill the "Missed" table
					sqlDA.Fill(permalogDS, "Missed");

					return permalogDS;
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}

			return null;
		} // end GetMissedPermalogsByDMA

		/// <summary> Export all logs to a CSV file with a maximum of 50 reports per meter. </summary>
		public void DataToCSV ()
		{
			Patroller2DataSet showDataSet = new Patroller2DataSet(); // Variable to hold retrieved data and pass it through to text file
			Cursor.Current = Cursors.WaitCursor;
			try
				{
					SqlCeCommand logCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					logCommand.CommandText = "SELECT * FROM Log ORDER BY SerialNumber, TimeDate DESC";
					logCommand.CommandType = CommandType.Text;

					// Create an SqlCeAdapter object
					SqlCeDataAdapter logDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					logDA.SelectCommand = logCommand;

					// Populate the data required by executing the command and filling the associated table
					int x = logDA.Fill(showDataSet, "Log");

					SqlCeCommand permalogCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					permalogCommand.CommandText = "SELECT * FROM Permalog";

					permalogCommand.CommandType = CommandType.Text;

					// Create an SqlCeAdapter object
					SqlCeDataAdapter permalogDA = new SqlCeDataAdapter();

					// Populate the SelectCommand property with the command to use when Fill is called
					permalogDA.SelectCommand = permalogCommand;

					// Populate the data required by executing the command and filling the associated table
					permalogDA.Fill(showDataSet, "Permalog");

					DataRelation primaryChildRelation = showDataSet.Relations["Log_Permalog"];

					// Do not export csv file if database is empty
					if (x <= 0)
						{
							return;
						}

					// Create csv output file
					string sDate = DateTime.Now.ToString("HHmm_ddMMMyy");

					string defPath = "\\My Documents\\Patroller Export";

					if (!Directory.Exists(defPath))
						{
							Directory.CreateDirectory(defPath); // create the directory in case it does not exist
						}

					Cursor.Current = Cursors.Default;

					SaveFileDialog saveFile = new SaveFileDialog();
					saveFile.Filter = "CSV File|*.csv";
					saveFile.FileName = (defPath + "\\" + "DMA_All" + '_' + sDate + ".csv");

					if (saveFile.ShowDialog() != DialogResult.OK)
						{
							return;
						}

					Cursor.Current = Cursors.WaitCursor;

					StreamWriter CSVFile = new StreamWriter(saveFile.FileName);

					var stringbuilder = new StringBuilder();

					stringbuilder.Append("\"").Append("Lantero Environmental Patroller V6.2.0").Append("\"");
					CSVFile.WriteLine(stringbuilder);

					//Build the CSV file data as a Comma separated string.
					stringbuilder = new StringBuilder();
					// The header has 6 fixed columns, 50 groups of 4 and the additional info: 207
					// columns, ending in a comma.
					stringbuilder.Append("\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\"");

					for (int i = 0; i < 50; i++)
						{
							stringbuilder.Append(",\"Date\",\"Status\",\"Level\",\"Spread\"");
						}
					stringbuilder.Append(",\"Additional Information\",");
					CSVFile.Write(stringbuilder);

					int serialCnt = 0;
					long serial = 0;

					//Append new line
					var sb = new StringBuilder();
					string addInfo = "";

					foreach (Patroller2DataSet.LogRow logRow in showDataSet.Tables["Log"].Rows)
						{
							if (serial == (long) logRow["SerialNumber"])
								{
									serialCnt++;
								}
							else
								{
									// A new serial closes the previous line. For example, 3
									// readings are followed by 47 empty groups and then the held
									// additional info.
									if (serialCnt > 0)
										{
											for (int i = serialCnt; i < 50; i++)
												{
													CSVFile.Write("\"\",\"\",0,0,");
												}
											CSVFile.Write(addInfo); // restore the record from below ( AdditionalInfo )
										}
									addInfo = "";

									serialCnt = 1;
								}

							// wind the counter forward to the new serial and create a new record.
							if (serialCnt == 1)
								{
									CSVFile.WriteLine();
									serial = (long) logRow["SerialNumber"];
									// Pads to 8 digits: 1234 gives "00001234".
									string fullSerial = serial.ToString("00000000");
									CSVFile.Write(fullSerial + ",");

									bool foundRow = false;
									foreach (DataRow childRow in logRow.GetChildRows(primaryChildRelation))
										{
											Patroller2DataSet.PermalogRow parentRow = (Patroller2DataSet.PermalogRow) childRow;
											foundRow = true;
											sb = new StringBuilder();
											// Location
											if (parentRow["Location"].ToString() != "")
												{
													sb.Append("AA " + parentRow["Location"]);
													while (sb.Length < 8)
														{
															sb.Insert(sb.Length, "_");
														}
													sb.Insert(7, " ");
													while (sb.Length < 12)
														{
															sb.Insert(sb.Length, "_");
														}
												}
											else
												{
													sb.Append("AA ____ ____");
												}
											CSVFile.Write("\"" + sb + "\"" + ",");

											// Address 1
											string outText = parentRow["Address1"].ToString();
											// Fields are written inside quotes without escaping,
											// so commas and quotes become spaces to keep the
											// column count.
											outText = outText.Replace(',', ' ');
											outText = outText.Replace('"', ' ');
											CSVFile.Write("\"" + outText + "\"" + ",");

											// Address 2
											outText = parentRow["Address2"].ToString();
											outText = outText.Replace(',', ' ');
											outText = outText.Replace('"', ' ');
											CSVFile.Write("\"" + outText + "\"" + ",");

											// Deployed
											sb = new StringBuilder();
											if (parentRow["TimeDate"].ToString() != "")
												{
													DateTime t1 = DateTime.Parse(parentRow["TimeDate"].ToString());
													string strTimeDate = t1.ToString("s");
													// The "s" format starts with yyyy-MM-dd, so this
													// gives "2024/03/05", the year/month/day form
													// TimeStringToDateTime reads back.
													sb.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
												}
											else
												{
													string strTimeDate = DateTime.Now.ToString("s");
													sb.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
												}
											// The second comma leaves the Received column empty.
											CSVFile.Write("\"" + sb + "\"" + ",,");

											// Additional information
											outText = parentRow["AdditionalInfo"].ToString();
											outText = outText.Replace(',', ' ');
											outText = outText.Replace('"', ' ');
											// Held back because the additional info is the last
											// column, after the readings.
											addInfo = outText;
										}
									// Without a Permalog row the line gets the empty location,
									// empty addresses and today as the deployed date.
									if (!foundRow)
										{
											CSVFile.Write("\"AA ____ ____\",");
											CSVFile.Write("\"\",");
											CSVFile.Write("\"\",");
											string strTimeDate = DateTime.Now.ToString("s");
											sb = new StringBuilder();
											sb.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
											CSVFile.Write("\"" + sb + "\"" + ",,");
										}
								}
							// Readings after the 50th are counted but not written.
							if (serialCnt >= 1 && serialCnt <= 50)
								{
									sb = new StringBuilder();
									DateTime t1 = DateTime.Parse(logRow["TimeDate"].ToString());
									string strTimeDate = t1.ToString("s").Substring(0, 10);
									sb.Append(strTimeDate.Replace('-', '/'));
									CSVFile.Write("\"" + sb + "\"" + ",");

									// Leak or No Leak
									string outText = (int) logRow["Level"] - (int) logRow["Spread"] > 15 ? "L" : "N";
									CSVFile.Write("\"" + outText + "\"" + ",");

									// Level
									CSVFile.Write(((int) logRow["Level"]).ToString() + ",");

									// Spread
									CSVFile.Write(((int) logRow["Spread"]).ToString() + ",");
								}
						}

					// complete the record of the last serial
					if (serialCnt > 0)
						{
							for (int i = serialCnt; i < 50; i++)
								{
									CSVFile.Write("\"\",\"\",0,0,");
								}
							CSVFile.Write(addInfo);
						}

					if (CSVFile != null)
						{
							CSVFile.Close();
						}
					MessageBox.Show(saveFile.FileName + " " + CResourceHandler.Instance.NameText("DB_CSV_Fin"));

					if (CConfigPersisted.EmailResults)
						{
							NameValueCollection nvc = new NameValueCollection();
							nvc["subject"] = "Patroller Data Export";
							nvc["account"] = CConfigPersisted.ServerAccount;
							nvc["message"] = "Please do not reply to this message.\r\n\r\nAn upload of CSV data from Patroller is attached.";

							string resString = "";
							try
								{
									resString = UploadFile(saveFile.FileName, "file", "plain/text", nvc);
								}
							catch
								{
									resString = "Exception occurred";
								}
							string report = saveFile.FileName + " ";
							// UploadFile returns "" on success.
							if (resString == "")
								{
									report = report + " emailed successfully";
								}
							else
								{
									report = report + " could not be emailed. Reported: " + resString;
								}

							MessageBox.Show(report, CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str"),
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
				} // end try
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			catch (System.IndexOutOfRangeException err)
				{
					MessageBox.Show(err.Message);
				}
			finally
				{
					Cursor.Current = Cursors.Default;
				}
		} // end DataToCSV

		/// <summary> Delete all of one table in database. </summary>
		/// <param name = "table"> A database table element of type DataTables. </param>
		public void DeleteTable (DataTables table)
		{
			try
				{
					// Create an SqlCeCommand object
					SqlCeCommand sqlCommand = _sqlConn.CreateCommand();

					// Specify what SQL statement you are going to use
					switch (table)
						{
							case DataTables.Area:
								sqlCommand.CommandText = "DELETE FROM Area";
								break;

							case DataTables.Log:
								sqlCommand.CommandText = "DELETE FROM Log";
								break;

							case DataTables.Permalog:
								sqlCommand.CommandText = "DELETE FROM Permalog";
								break;
						}
					lock (syncRoot)
						{
							_sqlConn.Open();
							sqlCommand.ExecuteNonQuery();
							_sqlConn.Close();
						} // sync
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
		} // end DeleteTable

		/// <summary> Imports a DMA report from file: A DMA of log readings. </summary>
		/// <param name = "filename">
		///     A complete file path.
		///     "\\My Documents\\Patroller_Batch\\DMA_ABL.csv"
		/// </param>
		/// <param name = "bAutoImport"> If true, the file is deleted without asking </param>
		/// <remarks>
		///     The DMA is indicated by file name: `DMA_ABL.csv' would mean DMA name is 'ABL'.
		/// </remarks>
		/// <Format>
		///     Serial,LocNum,Address1,Address2,Deployed,Received, then repeated Date,Status,Level,Spread, ending with Additional Information.
		///     Lines before the first line that starts with a digit are skipped.
		/// </Format>
		public void CSVToDB2 (string filename, bool bAutoImport)
		{
			int count = 0;

			try
				{
					Cursor.Current = Cursors.WaitCursor;
					StreamReader CSVFile = new StreamReader(filename);
					Patroller2DataSet pds = Patroller2DataSet.GetPatrollerData();
					Patroller2DataSet db2Data = new Patroller2DataSet();

					Patroller2DataSetTableAdapters.LogTableAdapter adapter =
						new Patroller2DataSetTableAdapters.LogTableAdapter();

					// Create handlers for column changes
					pds.Permalog.ColumnChanging += Permalog_Col_Changing;
					pds.Area.ColumnChanging += Area_Col_Changing;

					Patroller2DataSet.AreaRow areaRow = db2Data.Area.NewAreaRow();

					// Extract name of DMA from file name without file extension
					string[] filenamearr = filename.Split('\\');
					string DMA = filenamearr[filenamearr.Length - 1];
					DMA = DMA.Substring(0, DMA.Length - 4);
					int dl = DMA.Length;
					if (dl > 4 && DMA.Substring(0, 4) == "DMA_")
						{
							DMA = DMA.Substring(4, dl - 4);
						}
					areaRow.DMA = DMA;
					areaRow.GridRef = "";
					areaRow.PostCode = "";
					db2Data.Area.AddAreaRow(areaRow);

					// Skip empty lines at the start of the file
					string line = "";
					// ReadLine returns null at end of file, which ends this loop; an empty file
					// then fails on line[0] with a NullReferenceException, reported below with the
					// line count.
					while (line == "")
						{
							line = CSVFile.ReadLine();
							count++;
						}

					// Skip header lines until a line starts with a digit
					char firstChar = line[0];
					while (firstChar < '0' || firstChar > '9')
						{
							line = CSVFile.ReadLine();
							count++;
							if (line != "")
								{
									firstChar = line[0];
								}
						}
					bool fNotDone = true; // Read all the lines so do not exit main loop until end of file
					while (fNotDone)
						{
							// Longer text is cut to 50 characters to fit the database fields.
							int fieldLimit = 50; // Max field data length in database

							string[] values = CSVSplit(line);
							// i is the index of the last field, which is always taken as the
							// additional info. A full export line has 6 + 50*4 + 1 = 207 fields,
							// so i = 206 and readings sit at j = 6, 10, …, 202.
							int i = values.GetUpperBound(0); // Index of the last value in the CSV data.

							Patroller2DataSet.PermalogRow permalogRow = db2Data.Permalog.NewPermalogRow();

							// long.Parse drops the export's zero padding: "00001234" gives 1234.
							permalogRow.SerialNumber = long.Parse(values[0]);

							// Fill in the rest of the row for Permalog
							if (i >= 2)
								{
									permalogRow.Address1 = values[2];
									if (permalogRow.Address1.Length > fieldLimit)
										{
											permalogRow.Address1 = permalogRow.Address1.Substring(0, fieldLimit);
										}
								}
							else
								{
									permalogRow.Address1 = "";
								}

							if (i >= 3)
								{
									permalogRow.Address2 = values[3];
									if (permalogRow.Address2.Length > fieldLimit)
										{
											permalogRow.Address2 = permalogRow.Address2.Substring(0, fieldLimit);
										}
								}
							else
								{
									permalogRow.Address2 = "";
								}

							if (i >= 4)
								{
									permalogRow.TimeDate = TimeStringToDateTime(values[4]);
								}
							else
								{
									// No deployed field gives 1 January 1970.
									permalogRow.TimeDate = new DateTime(1970, 1, 1);
								}

							permalogRow.DMA = DMA; // The name of the DMA = name of file
							if (permalogRow.DMA.Length > fieldLimit)
								{
									permalogRow.DMA = permalogRow.DMA.Substring(0, fieldLimit);
								}

							if (i >= 1)
								{
									permalogRow.Location = values[1];
								}
							else
								{
									permalogRow.Location = "";
								}
							// This undoes the export's location format: "AA 1234 012_" becomes
							// "1234012". Any "AA" inside the number is removed too.
							permalogRow.Location = permalogRow.Location.Replace("AA", "");
							permalogRow.Location = permalogRow.Location.Replace("_", "");
							permalogRow.Location = permalogRow.Location.Replace(" ", "");
							if (permalogRow.Location.Length > fieldLimit)
								{
									permalogRow.Location = permalogRow.Location.Substring(0, fieldLimit);
								}

							permalogRow.AdditionalInfo = values[i];
							if (permalogRow.AdditionalInfo.Length > fieldLimit)
								{
									permalogRow.AdditionalInfo = permalogRow.AdditionalInfo.Substring(0, fieldLimit);
								}

							db2Data.Permalog.AddPermalogRow(permalogRow);

							// Read through the fields and insert to the Log data table.
							int j = 0;
							bool foundRow = false;

							// Make sure we don't create a message that already exists...
							Patroller2DataSet.LogDataTable existingData = new Patroller2DataSet.LogDataTable();
							// The Log table keeps the serial as int, so the long serial is cast
							// here and below.
							adapter.FillBySerial(existingData, (int) permalogRow.SerialNumber);

							// 7th field begins each data message
							for (j = 6; j <= i - 4; j = j + 4)
								{
									// Padding groups hold "" as their date, so the first empty
									// date ends the readings of the line.
									values[j] = values[j].Replace("\"", "");
									// No more readings
									if (values[j] == "")
										{
											break;
										}
									// This is a valid new data record
									else
										{
											foundRow = false;
											DateTime checkDate = TimeStringToDateTime(values[j]);

											foreach (Patroller2DataSet.LogRow row in existingData)
												{
													// Duplicates are found by calendar day against rows
													// already in the database only. Two readings of one
													// day in the same file are both added.
													if (row.TimeDate.Date == checkDate.Date)
														{
															foundRow = true;
															break;
														}
												}

											if (!foundRow)
												{
													Patroller2DataSet.LogRow logRow = db2Data.Log.NewLogRow();

													// Get the leak status
													logRow.LeakStatus = values[j + 1].Replace("\"", "");

													// Get the level and night flow for this reading.
													logRow.Level = int.Parse(values[j + 2]);
													logRow.Spread = int.Parse(values[j + 3]);

													// Add Foreign Key
													logRow.SerialNumber = (int) permalogRow.SerialNumber;

													// Add unique ID
													logRow.GUID = Guid.NewGuid();

													// Check date
													logRow.TimeDate = checkDate;

													db2Data.Log.AddLogRow(logRow);
												}
										}
								}

							// Are there any lines left to read? StreamReader->peek() reads one ahead, -1 on none
							if (CSVFile.Peek() >= 0)
								{
									line = CSVFile.ReadLine();
									count++;
									fNotDone = true;
								}
							else
								{
									fNotDone = false; // Last line read - abort loop.
								}
						}

					// Save data into relevant database
					pds.Merge(db2Data, true);

					Patroller2DataSetTableAdapters.AreaTableAdapter tblAdapter =
						new Patroller2DataSetTableAdapters.AreaTableAdapter();
					Patroller2DataSetTableAdapters.PermalogTableAdapter table1Adapter =
						new Patroller2DataSetTableAdapters.PermalogTableAdapter();

					tblAdapter.Update(pds);
					table1Adapter.Update(pds);
					adapter.Update(pds);

					// Remove the handlers
					pds.Permalog.ColumnChanging -= Permalog_Col_Changing;
					pds.Area.ColumnChanging -= Area_Col_Changing;

					CSVFile.Close();

					// The file is deleted only after the updates succeed; any exception jumps to
					// the catches and leaves it in place.
					if (!bAutoImport)
						{
							MessageBox.Show(filename + " - " + CResourceHandler.Instance.NameText("Gen_Str_OK"));

							DialogResult dialogResult = MessageBox.Show(CResourceHandler.Instance.NameText("Gen_Remove_Str") + filename + "?",
								CResourceHandler.Instance.NameText("DB_DMA_Import_Str"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand,
									MessageBoxDefaultButton.Button1);
							if (dialogResult == DialogResult.Yes)
								{
									File.Delete(filename);
									MessageBox.Show(filename + " " + CResourceHandler.Instance.NameText("Gen_Deleted_Str"));
								}
						}
					else
						{
							File.Delete(filename);
						}
				}
			catch (SqlCeException err)
				{
					// count is the number of lines read so far, so it names the last line read.
					MessageBox.Show("Parse CSV Error: " + err.Message + " at line " + count.ToString());
				}
			catch (System.IndexOutOfRangeException err)
				{
					MessageBox.Show("Parse CSV Error: " + err.Message + " at line " + count.ToString());
				}
			catch (System.NullReferenceException err)
				{
					MessageBox.Show("Parse CSV Error: " + err.Message + " at line " + count.ToString());
				}
			catch (Exception err)
				{
					MessageBox.Show("Parse CSV Error: " + err.Message + " at line " + count.ToString());
				}
			finally
				{
					Cursor.Current = Cursors.Default;
				}
		} // end CSVToDB2

		/// <summary>
		///     Event handler for column changes in Permalog; accepts rows that have errors.
		/// </summary>
		private static void Permalog_Col_Changing (object sender, DataColumnChangeEventArgs e)
		{
			if (e.Row.HasErrors)
				{
					e.Row.GetColumnError("SerialNumber");
					e.Row.AcceptChanges();
				}
		} // end Permalog_Col_Changing

		/// <summary>
		/// Same as Permalog_Col_Changing, for Area rows.
		/// </summary>
		private static void Area_Col_Changing (object sender, DataColumnChangeEventArgs e)
		{
			if (e.Row.HasErrors)
				{
					e.Row.GetColumnError("DMA");
					e.Row.AcceptChanges();
				}
		} // end Area_Col_Changing

		/// <summary>
		///     Creates a CSV file from log data of the DMA. Up to 50 data readings are converted.
		///     Can call by Fast Patrol, Lift Shift and Select DMA.
		/// </summary>
		/// <param name="dmaName"> DMA database name to filter from </param>
		/// <param name="excludeSerialsArray"> List of serial numbers that have been filtered from data from dma </param>
		/// <param name="bLatestReportOnly"> If true, will only include one log for each meter </param>
		/// <param name="bIsLiftShift"> If true, together with bLatestReportOnly only meters marked "lift:" are written </param>
		public void DMAToCSV_FastPatrolAndLiftShift (string dmaName, string[] excludeSerialsArray, bool bLatestReportOnly, bool bIsLiftShift)
		{
			Patroller2DataSet exportDataset = new Patroller2DataSet();

			DateTime dateTime;
			string strTimeDate;

			StreamWriter CSVFile = null;
			int specificReportCount;

			SaveFileDialog saveFile = new SaveFileDialog();
			saveFile.Filter = "CSV File|*.csv";

			saveFile.FileName = "";
			try
				{
					SqlCeCommand logCommand = _sqlConn.CreateCommand();
					// Newest first, so the first specificReportCount rows of a serial are its
					// latest.
					logCommand.CommandText =
						"SELECT * FROM Log WHERE SerialNumber IN (SELECT SerialNumber FROM Permalog WHERE DMA=@dma) ORDER BY SerialNumber, TimeDate DESC";
					logCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					logCommand.Parameters["@dma"].Value = dmaName ?? "";
					logCommand.CommandType = CommandType.Text;

					SqlCeDataAdapter logDA = new SqlCeDataAdapter();
					logDA.SelectCommand = logCommand;
					int numRecords = logDA.Fill(exportDataset, "Log");

					SqlCeCommand permalogCommand = _sqlConn.CreateCommand();
					permalogCommand.CommandText = "SELECT * FROM Permalog WHERE DMA=@dma";
					permalogCommand.Parameters.Add("@dma", SqlDbType.NVarChar);
					permalogCommand.Parameters["@dma"].Value = dmaName ?? "";
					permalogCommand.CommandType = CommandType.Text;

					SqlCeDataAdapter permalogDA = new SqlCeDataAdapter();
					permalogDA.SelectCommand = permalogCommand;
					permalogDA.Fill(exportDataset, "Permalog");

					string sDate = DateTime.Now.ToString("HHmm_ddMMMyy");

					string defPath = "\\My Documents\\Patroller Export";

					if (!Directory.Exists(defPath))
						{
							Directory.CreateDirectory(defPath); // create the directory in case it does not exist
						}

					saveFile.FileName = (defPath + "\\" + "DMA_" + dmaName + '_' + sDate + ".csv");

					if (saveFile.ShowDialog() != DialogResult.OK)
						{
							return;
						}

					Cursor.Current = Cursors.WaitCursor;

					CSVFile = new StreamWriter(saveFile.FileName);

					var strBuilder = new StringBuilder();

					strBuilder.Append("\"Lantero Environmental Patroller V6.2.0\"");

					CSVFile.WriteLine(strBuilder);

					// Build the csv file headings
					strBuilder = new StringBuilder();
					strBuilder.Append("\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\"");
					// With the latest report only, a line has 6 + 4 + 1 = 11 columns.
					if (bLatestReportOnly)
						{
							specificReportCount = 1;
						}
					else
						{
							specificReportCount = 50;
						}

					for (int i = 0; i < specificReportCount; i++)
						{
							strBuilder.Append(",\"Date\",\"Status\",\"Level\",\"Spread\"");
						}
					strBuilder.Append(",\"Additional Information\"");

					CSVFile.Write(strBuilder);
					CSVFile.WriteLine();

					StringBuilder strBuilderSub = new StringBuilder();
					StringBuilder lineBuilder;
					string outText = "";

					foreach (Patroller2DataSet.PermalogRow permRow in exportDataset.Permalog)
						{
							if (excludeSerialsArray != null)
								{
									// the user has specified to exclude certain serials - check the current serial against the exclusion list
									bool excludedSerial = false;
									for (int i = 0; i < excludeSerialsArray.Length; i++)
										{
											// Excluded serials are compared as 8-digit strings, so
											// the list needs "00001234", not "1234".
											if (permRow.SerialNumber.ToString("00000000") == excludeSerialsArray[i])
												{
													excludedSerial = true;
													break;
												}
										}
									// if excluded then skip this row
									if (excludedSerial)
										{
											continue;
										}
								}

							lineBuilder = new StringBuilder();
							// Serial
							lineBuilder.Append(permRow.SerialNumber.ToString("00000000")).Append(",");

							// Location
							strBuilderSub = new StringBuilder();
							if (!permRow.IsLocationNull())
								{
									strBuilderSub.Append("AA ").Append(permRow.Location);
									while (strBuilderSub.Length < 8)
										{
											strBuilderSub.Insert(strBuilderSub.Length, "_");
										}
									// add in a separator in the middle of the string
									strBuilderSub.Insert(7, " ");
									// pad so that csv columns stay the same
									while (strBuilderSub.Length < 12)
										{
											strBuilderSub.Insert(strBuilderSub.Length, "_");
										}
								}
							else
								{
									strBuilderSub.Append("AA ____ ____");
								}

							lineBuilder.Append("\"" + strBuilderSub + "\"" + ",");

							// Address 1
							outText = permRow.Address1;
							outText = outText.Replace(',', ' ');
							outText = outText.Replace('"', ' ');
							lineBuilder.Append("\"" + outText + "\"" + ",");

							// Address 2
							outText = permRow.Address2;
							outText = outText.Replace(',', ' ');
							outText = outText.Replace('"', ' ');
							lineBuilder.Append("\"" + outText + "\"" + ",");

							// Deployed
							strBuilderSub = new StringBuilder();
							if (!permRow.IsTimeDateNull())
								{
									dateTime = DateTime.Parse(permRow.TimeDate.ToString());
									strTimeDate = dateTime.ToString("s");
									strBuilderSub.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
								}
							else
								{
									strTimeDate = DateTime.Now.ToString("s");
									strBuilderSub.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
								}
							lineBuilder.Append("\"" + strBuilderSub + "\"" + ",,");

							int intPut = 0;

							// No meter line is written when the DMA has no logs at all. In
							// lift-shift latest mode, only meters whose additional info contains
							// "lift:" in any case are written.
							if (numRecords > 0 && !(bIsLiftShift && bLatestReportOnly && !permRow.AdditionalInfo.ToLower().Contains("lift:")))
								{
									// Convert the serial number of the permRow into a string for an sql filter expression
									string colCondition = "SerialNumber = " + permRow.SerialNumber;
									Patroller2DataSet.LogRow[] rows;

									// Filter the dataset by serial number
									rows = (Patroller2DataSet.LogRow[]) exportDataset.Log.Select(colCondition);

									foreach (Patroller2DataSet.LogRow logRow in rows)
										{
											// Convert to date and time
											strBuilderSub = new StringBuilder();
											dateTime = DateTime.Parse(logRow.TimeDate.ToString());
											strTimeDate = dateTime.ToString("s").Substring(0, 10);
											strBuilderSub.Append(strTimeDate.Replace('-', '/'));
											lineBuilder.Append("\"" + strBuilderSub + "\"" + ",");

											// Leak or No Leak
											outText = logRow.Level - logRow.Spread > 15 ? "L" : "N";
											lineBuilder.Append("\"" + outText + "\"" + ",");

											// Level
											lineBuilder.Append(logRow.Level.ToString() + ",");

											// Spread
											lineBuilder.Append(logRow.Spread.ToString() + ",");

											intPut++;
											// finish at desired report number
											if (intPut == specificReportCount)
												{
													break;
												}
										}

									//Continue adding 0's if specified reports haven't been reached
									for (int intPus = intPut; intPus < specificReportCount; intPus++)
										{
											lineBuilder.Append("\"\",\"\",0,0,");
										}

									// Additional information
									outText = permRow.AdditionalInfo;
									outText = outText.Replace(',', ' ');
									outText = outText.Replace('"', ' ');
									lineBuilder.Append(outText);

									// with the latest report only, only meters that have logs are written
									if (!bLatestReportOnly || rows.Length > 0)
										{
											CSVFile.Write(lineBuilder);
											CSVFile.WriteLine();
										}
								}
						}
					CSVFile.Close();

					MessageBox.Show(saveFile.FileName + " " + CResourceHandler.Instance.NameText("DB_CSV_Fin"), CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					if (CConfigPersisted.EmailResults)
						{
							NameValueCollection nvc = new NameValueCollection();
							nvc["subject"] = "Patroller Data Export";
							nvc["account"] = CConfigPersisted.ServerAccount;
							nvc["message"] = "Please do not reply to this message.\r\n\r\nAn upload of CSV data from Patroller is attached.";

							string resString = "";
							try
								{
									resString = UploadFile(saveFile.FileName, "file", "plain/text", nvc);
								}
							catch
								{
									resString = "Exception occurred";
								}
							string report = saveFile.FileName + " ";
							if (resString == "")
								{
									report = report + " emailed successfully";
								}
							else
								{
									report = report + " could not be emailed. Reported: " + resString;
								}

							MessageBox.Show(report, CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
				}
			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message, "SqlCeException", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			catch (System.IndexOutOfRangeException err)
				{
					MessageBox.Show(err.Message, "IndexOutOfRangeException", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			catch (ObjectDisposedException err)
				{
					MessageBox.Show(err.Message, "ObjectDisposedException", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			finally
				{
					Cursor.Current = Cursors.Default;
				}
		}

		/// <summary>
		///     Partial copy from com server because no other way of uploading email to servlet
		/// </summary>
		/// <param name="file"></param>
		/// <param name="paramName"></param>
		/// <param name="contentType"></param>
		/// <param name="nvc"></param>
		/// <returns> empty string or error string from server response </returns>
		private static string UploadFile (string file, string paramName, string contentType, NameValueCollection nvc)
		{
			string urlS = CConfigPersisted.ServerURL;

			Console.WriteLine(string.Format("Uploading {0} to {1}", file, urlS));
			// The boundary comes from the current ticks in hex, so each upload gets a new one.
			string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
			byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

			HttpWebRequest httpWebRequest = (HttpWebRequest) WebRequest.Create(urlS);
			httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			httpWebRequest.Method = "POST";
			httpWebRequest.KeepAlive = true;
			httpWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
			// The body is sent chunked, so no Content-Length is needed.
			httpWebRequest.SendChunked = true;

			Stream requestStream = httpWebRequest.GetRequestStream();

			string formdataTemplate =
				@"Content-Disposition: form-data; name=""{0}""" +
					"\r\n\r\n{1}"
				;

			foreach (string key in nvc.Keys)
				{
					// Each part starts with CRLF--boundary CRLF. That leading CRLF also ends the
					// value of the part before it, which the template leaves open.
					requestStream.Write(boundarybytes, 0, boundarybytes.Length);

					string formitem = string.Format(formdataTemplate, key, nvc[ key ]);
					byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
					requestStream.Write(formitembytes, 0, formitembytes.Length);
				}
			requestStream.Write(boundarybytes, 0, boundarybytes.Length);

			string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";

			string header = string.Format(headerTemplate, paramName, file, contentType);
			byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
			requestStream.Write(headerbytes, 0, headerbytes.Length);

			FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
			byte[] buffer = new byte[4096];
			int bytesRead = 0;
			while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
				{
					requestStream.Write(buffer, 0, bytesRead);
				}

			fileStream.Close();

			// The trailing "--" closes the multipart body.
			byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
			requestStream.Write(trailer, 0, trailer.Length);
			requestStream.Close();

			string serverResponseString = "";
			WebResponse response = null;
			try
				{
					response = httpWebRequest.GetResponse();
					Stream stream = response.GetResponseStream();
					StreamReader reader = new StreamReader(stream);
					serverResponseString = reader.ReadToEnd();
					Console.WriteLine(string.Format("File uploaded, server response is: {0}", serverResponseString));
				}
			catch (Exception ex)
				{
					Console.WriteLine("Error uploading file", ex);
					if (response != null)
						{
							response.Close();
							response = null;
						}
					// Any failure while reading the response returns the exception text. Errors
					// raised earlier, while sending, reach the caller.
					return ex.ToString();
				}
			finally
				{
					httpWebRequest = null;
				}

			// The server reports a problem by a reply starting with "error:" in any case; any
			// other reply counts as success.
			if (serverResponseString.ToLower().StartsWith("error:"))
				// got problem reported by server
				{
					return serverResponseString;
				}
			return "";
		}

		#endregion Public Methods

		#region private methods

		/// <summary> Convert a date string (year/month/day) to DateTime </summary>
		/// <param name = "time"> Date string from the imported file. </param>
		/// <returns>
		///     The parsed date, or DateTime.Now if the string is empty, cannot be parsed
		///     or the year is before 2000.
		/// </returns>
		private DateTime TimeStringToDateTime (string time)
		{
			try
				{
					if (time != "" && time != "\"\"")
						{
							// Splits on quote, comma, space, backslash and slash. "2024/03/05"
							// gives 2024, 03, 05. A quoted value starts with an empty piece, so
							// its date is read from pieces 1 to 3.
							string[] arrs = time.Split('"', ',', ' ', '\\', '/');
							int year = 0;
							int month = 0;
							int day = 0;
							if (arrs[0] == "\"" || arrs[0] == "")
								{
									year = int.Parse(arrs[1]);
									month = int.Parse(arrs[2]);
									day = int.Parse(arrs[3]);
								}
							else
								{
									if (arrs.Length < 3)
										{
											return DateTime.Now;
										}
									year = int.Parse(arrs[0]);
									month = int.Parse(arrs[1]);
									day = int.Parse(arrs[2]);
								}
							// year / 1000 > 1 only for years from 2000, so 1999 and a day-first
							// "05/03/24" (year 5) give DateTime.Now.
							if (year / 1000 > 1)
								{
									return new DateTime(year, month, day);
								}
							return DateTime.Now;
						}
					return DateTime.Now;
				}
			catch (Exception)
				{
					// An invalid day or month, or a non-number, also gives DateTime.Now, with the
					// current time of day.
					return DateTime.Now;
				}
		} // end TimeStringToDateTime

		/// <summary> URL-encode a string. </summary>
		/// <param name = "s"> String to encode. </param>
		private string URLEncode (string s)
		{
			StringBuilder sb = new StringBuilder();

			while (s != "")
				{
					char c = s[0];
					s = s.Remove(0, 1);

					if (c >= 'A' && c <= 'Z')
						{
							sb.Append(c);
						}
					else if (c >= 'a' && c <= 'z')
						{
							sb.Append(c);
						}
					else if (c >= '0' && c <= '9')
						{
							sb.Append(c);
						}
					else if (c == '-')
						{
							sb.Append(c);
						}
					else if (c == '_')
						{
							sb.Append(c);
						}
					else if (c == '.')
						{
							sb.Append(c);
						}
					else if (c == '~')
						{
							sb.Append(c);
						}
					else
						{
							// Only the low 8 bits of the character are encoded, in lowercase hex:
							// ' ' gives "%20" and '/' gives "%2f".
							sb.Append("%" + hexnum[(c >> 4) & 0xF] + hexnum[c & 0xF]);
						}
				}
			return sb.ToString();
		} // end urlEncode

		/// <summary>
		///     Creates a CSV file from filtered log data of the given serial numbers.
		/// </summary>
		/// <param name="filterDMALeakByDate"> if true, restricts results to leaks of the date specified in filterDMALeakDateTime </param>
		/// <param name="filterDMALeakDateTime"> date of the restricted results </param>
		/// <param name="filterDMALeakOnly"> if true, restricts results to leaks only </param>
		/// <param name="filterPipeMaterial"> 0 = normal, 1 = sensitive, 2 = plastic; otherwise the stored leak status is used </param>
		/// <param name="filterLEAKOnly"> if true, restricts results to leaks only </param>
		/// <param name="filterTotalHistoryCounts"> nothing is exported when zero </param>
		/// <param name="filterSerialsArray"> serial numbers of meters to export </param>
		public void DataFilteredToCSV (bool filterDMALeakByDate, DateTime filterDMALeakDateTime, bool filterDMALeakOnly,
			int filterPipeMaterial, bool filterLEAKOnly, int filterTotalHistoryCounts, ArrayList filterSerialsArray)
		{
			// Zero returns before the save dialog is shown.
			if (filterTotalHistoryCounts == 0)
				{
					return;
				}

			try
				{
					Patroller2DataSet showDataSet; // Variable to hold retrieved data and pass it through to text file

					string sDate = (DateTime.Now.ToString("HHmm_ddMMMyy"));

					// the user is shown the save dialog that already has the export directory selected and the filename
					string defPath = "\\My Documents\\Patroller Export";

					if (!Directory.Exists(defPath))
						{
							Directory.CreateDirectory(defPath); // create the directory in case it does not exist
						}

					Cursor.Current = Cursors.Default;

					SaveFileDialog saveFile = new SaveFileDialog();
					saveFile.Filter = "CSV File|*.csv";
					saveFile.FileName = (defPath + "\\" + "DMA_Filtered" + '_' + sDate + ".csv");

					if (saveFile.ShowDialog() != DialogResult.OK)
						{
							return;
						}

					Cursor.Current = Cursors.WaitCursor;

					StreamWriter CSVFile = new StreamWriter(saveFile.FileName);

					var stringbuilder = new StringBuilder();

					stringbuilder.Append("\"").Append("Lantero Environmental Patroller V6.2.0").Append("\"");
					CSVFile.WriteLine(stringbuilder);

					//Build the CSV file data as a Comma separated string.
					stringbuilder = new StringBuilder();

					stringbuilder.Append("\"Serial\",\"LocNum\",\"Address1\",\"Address2\",\"Deployed\",\"Received\"");

					for (int i = 0; i < 50; i++)
						{
							stringbuilder.Append(",\"Date\",\"Status\",\"Level\",\"Spread\"");
						}
					stringbuilder.Append(",\"Additional Information\",");

					CSVFile.Write(stringbuilder);

					// Read through the Serial's and produce the output from filter list
					for (int j = 0; j < filterSerialsArray.Count; j++)
						{
							showDataSet = new Patroller2DataSet();

							SqlCeCommand permalogCommand2 = _sqlConn.CreateCommand();

							// Specify what SQL statement you are going to use
							permalogCommand2.CommandText =
								"SELECT * FROM Permalog WHERE (((SerialNumber) = @serialNumber))";
							permalogCommand2.Parameters.Add("@serialNumber", filterSerialsArray[j]);

							permalogCommand2.CommandType = CommandType.Text;

							// Create an SqlCeAdapter object
							SqlCeDataAdapter permalogDA2 = new SqlCeDataAdapter();

							// Populate the SelectCommand property with the command to use when Fill is called
							permalogDA2.SelectCommand = permalogCommand2;

							// Populate the data required by executing the command and filling the associated table
							permalogDA2.Fill(showDataSet, "Permalog");

							bool foundRow = false;

							// Additional information of the serial
							string outText = "";

							stringbuilder = new StringBuilder();

							CSVFile.WriteLine();

							// Pads to 8 digits by hand; a serial of 8 or more digits is left as it
							// is.
							string serialZeroed = filterSerialsArray[j].ToString();
							int pad = 8 - serialZeroed.Length;

							if (pad != 0)
								{
									for (int i = 0; i < pad; i++)
										{
											serialZeroed = serialZeroed.Insert(0, "0");
										}
								}
							CSVFile.Write(serialZeroed + ",");

							foreach (Patroller2DataSet.PermalogRow parentRow in showDataSet.Tables["Permalog"].Rows)
								{
									foundRow = true;

									// Location
									if (parentRow["Location"].ToString() != "")
										{
											stringbuilder.Append("AA " + parentRow["Location"]);
											while (stringbuilder.Length < 8)
												{
													stringbuilder.Insert(stringbuilder.Length, "_");
												}
											stringbuilder.Insert(7, " ");
											while (stringbuilder.Length < 12)
												{
													stringbuilder.Insert(stringbuilder.Length, "_");
												}
										}
									else
										{
											stringbuilder.Append("AA ____ ____");
										}

									CSVFile.Write("\"" + stringbuilder + "\"" + ",");

									// Address 1
									outText = parentRow["Address1"].ToString();
									outText = outText.Replace(',', ' ');
									outText = outText.Replace('"', ' ');
									CSVFile.Write("\"" + outText + "\"" + ",");

									// Address 2
									outText = parentRow["Address2"].ToString();
									outText = outText.Replace(',', ' ');
									outText = outText.Replace('"', ' ');
									CSVFile.Write("\"" + outText + "\"" + ",");

									// Deployed
									stringbuilder = new StringBuilder();
									if (parentRow["TimeDate"].ToString() != "")
										{
											DateTime t1 = DateTime.Parse(parentRow["TimeDate"].ToString());
											string strTimeDate = t1.ToString("s");
											stringbuilder.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
										}
									else
										{
											string strTimeDate = DateTime.Now.ToString("s");
											stringbuilder.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
										}
									CSVFile.Write("\"" + stringbuilder + "\"" + ",,");

									// Additional information
									outText = parentRow["AdditionalInfo"].ToString();
									outText = outText.Replace(',', ' ');
									outText = outText.Replace('"', ' ');
								}

							if (!foundRow)
								{
									CSVFile.Write("\"AA ____ ____\",");
									CSVFile.Write("\"\",");
									CSVFile.Write("\"\",");
									string strTimeDate = DateTime.Now.ToString("s");
									stringbuilder = new StringBuilder();
									stringbuilder.Append(strTimeDate.Substring(0, 10).Replace('-', '/'));
									CSVFile.Write("\"" + stringbuilder + "\"" + ",,");
								}

							// Now do all the logs for the serial we are on.
							SqlCeCommand logCommand2 = _sqlConn.CreateCommand();

							// Specify what SQL statement you are going to use
							if (filterLEAKOnly || filterDMALeakOnly)
								{
									logCommand2.CommandText = "SELECT * FROM Log WHERE SerialNumber = @serialNumber" +
										" AND LeakStatus = @leakStatus ORDER BY TimeDate DESC";
									logCommand2.Parameters.Add("@leakStatus", SqlDbType.NVarChar);
									logCommand2.Parameters["@leakStatus"].Value = CResourceHandler.Instance.NameText("Gen_Lk_Str");
								}
							else if (filterDMALeakByDate)
								{
									string shortDate = filterDMALeakDateTime.ToString("dd/MM/yy");

									logCommand2.CommandText =
										"SELECT * FROM Log WHERE SerialNumber = @serialNumber" +
											" AND LeakStatus = @leakStatus AND CONVERT(nvarchar(8), TimeDate, 3) = @timeDate ORDER BY TimeDate DESC";
									logCommand2.Parameters.Add("@leakStatus", SqlDbType.NVarChar);
									logCommand2.Parameters["@leakStatus"].Value = CResourceHandler.Instance.NameText("Gen_Lk_Str");
									logCommand2.Parameters.Add("@timeDate", SqlDbType.NVarChar);
									logCommand2.Parameters["@timeDate"].Value = shortDate;
								}
							else
								{
									logCommand2.CommandText = "SELECT * From Log WHERE SerialNumber = @serialNumber ORDER BY TimeDate DESC";
								}
							logCommand2.Parameters.Add("@serialNumber", filterSerialsArray[j]);

							logCommand2.CommandType = CommandType.Text;

							// Create an SqlCeAdapter object
							SqlCeDataAdapter logDA2 = new SqlCeDataAdapter();

							// Populate the SelectCommand property with the command to use when Fill is called
							logDA2.SelectCommand = logCommand2;

							// Populate the data required by executing the command and filling the associated table
							int RegsGot = logDA2.Fill(showDataSet, "Log");

							// All matching rows are written with no cap, so more than 50 rows make
							// the line longer than the header and get no padding.
							foreach (Patroller2DataSet.LogRow logRow in showDataSet.Tables["Log"].Rows)
								{
									stringbuilder = new StringBuilder();
									DateTime t1 = DateTime.Parse(logRow["TimeDate"].ToString());
									string strTimeDate = t1.ToString("s").Substring(0, 10);
									stringbuilder.Append(strTimeDate.Replace('-', '/'));
									CSVFile.Write("\"" + stringbuilder + "\"" + ",");

									// Leak Status
									string outText2 = CResourceHandler.Instance.NameText("Gen_NoLk_Str");

									// Calculate leak status from pipe material
									int levelMinusSpread = (int) logRow["Level"] - (int) logRow["Spread"];

									// For example, Level 30 and Spread 18 give 12: Normal (> 15)
									// and Plastic (> 12) say no leak, Sensitive (> 10) says leak.
									if (filterPipeMaterial == (int) PipeMaterialFilter.Normal)
										{
											if (levelMinusSpread > 15)
												{
													outText2 = CResourceHandler.Instance.NameText("Gen_Lk_Str");
												}
										}
									else if (filterPipeMaterial == (int) PipeMaterialFilter.Plastic)
										{
											if (levelMinusSpread > 12)
												{
													outText2 = CResourceHandler.Instance.NameText("Gen_Lk_Str");
												}
										}
									else if (filterPipeMaterial == (int) PipeMaterialFilter.Sensitive)
										{
											if (levelMinusSpread > 10)
												{
													outText2 = CResourceHandler.Instance.NameText("Gen_Lk_Str");
												}
										}
									else
										{
											// Any other number uses the stored leak status.
											outText2 = logRow["LeakStatus"].ToString();
										}

									CSVFile.Write("\"" + outText2 + "\"" + ",");

									// Level
									CSVFile.Write(((int) logRow["Level"]).ToString() + ",");

									// Spread
									CSVFile.Write(((int) logRow["Spread"]).ToString() + ",");
								}
							// Pads the line up to 50 groups.
							for (int i = RegsGot; i < 50; i++)
								{
									CSVFile.Write("\"\",\"\",0,0,");
								}
							CSVFile.Write(outText);
						}
					if (CSVFile != null)
						{
							CSVFile.Close();
						}

					// send results if required
					if (CConfigPersisted.EmailResults)
						{
							NameValueCollection nvc = new NameValueCollection();
							nvc["subject"] = "Patroller Data Export";
							nvc["account"] = CConfigPersisted.ServerAccount;
							nvc["message"] = "Please do not reply to this message.\r\n\r\nAn upload of CSV data from Patroller is attached.";

							string resString = "";
							try
								{
									resString = UploadFile(saveFile.FileName, "file", "plain/text", nvc);
								}
							catch
								{
									resString = "Exception occurred";
								}
							string report = saveFile.FileName + " ";
							if (resString == "")
								{
									report = report + " emailed successfully";
								}
							else
								{
									report = report + " could not be emailed. Reported: " + resString;
								}

							MessageBox.Show(report, CResourceHandler.Instance.NameText("L_S_Menu_ExportData_Str"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
				}

			catch (SqlCeException err)
				{
					MessageBox.Show(err.Message);
				}
			catch (System.IndexOutOfRangeException err)
				{
					MessageBox.Show(err.Message);
				}
		} // end DataFilteredToCSV

		#endregion
	} // end CDatabase
} // end Patroller2
