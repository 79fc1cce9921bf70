using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Patroller2
{
    /// <summary>
    /// Utility class that contains methods that are used in many places
    /// </summary>
    class CUtility
    {
        #region Singleton Members
        private static volatile CUtility instance;
        private static object syncRoot = new object();

        public static CUtility Instance
        {
            get
            {
                // Double-checked lock: the outer test avoids locking once the instance exists, and
                // volatile makes other threads see a fully built instance.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new CUtility();
                    }
                }

                return instance;
            }
        }

        #endregion

        /// <summary>
        /// Default CUtility constructor
        /// </summary>
        private CUtility()
        {
        }

        /// <summary>
        /// Validates the first 8 digits of a serial number. These first 8 digits are
        /// have the format: mmNNNNNN where mm is a 2 digit month number, and NNNNNN is 
        /// a 6 digit serial number.
        /// </summary>
        /// <remarks>This process can be bypassed by providing an empty string</remarks>
        /// <param name="text">The text portion of the serial number to be validated</param>
        /// <returns>True if the serial number's syntax is valid, otherwise false</returns>
        private string _serialErrorMsg = CResourceHandler.Instance.NameText("Util_Serial_Error").Replace('$', '\n');
        public bool ValidSerialNumber(string text)
        {
            try
            {
                // Null or empty text counts as valid.
                if (!string.IsNullOrEmpty(text))
                {
                    // Use unsigned so that negative numbers throw an exception
                    // Should throw an Overflow or Value or Format exception if invalid
                    Convert.ToUInt32(text);

                    // Must be 8 digits
                    if (text.Length != 8)
                    {
                        MessageBox.Show(_serialErrorMsg.Replace('$', '\n'));
                        return false;
                    }

                    // Must be a valid month, 01 - 12
                    int month = Convert.ToInt16(text.Substring(0, 2));
                    if ((month < 01) || (month > 12))
                    {
                        MessageBox.Show(_serialErrorMsg.Replace('$', '\n'));
                        return false;
                    }
                }
                // Empty serial is allowed
                return true;
            }
            catch (OverflowException)
            {
                MessageBox.Show(_serialErrorMsg);
            }
            catch (FormatException)
            {
                MessageBox.Show(_serialErrorMsg);
            }
            catch (Exception)
            {
                MessageBox.Show(_serialErrorMsg);
            }

            // Reached only after one of the exceptions above.
            return false;
        }

        public void MessageToFile(string filename, byte[] data, string message)
        {
            // Append mode creates the file if it is missing and keeps earlier lines.
            using (FileStream file = System.IO.File.Open(filename, FileMode.Append, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(file))
            {
                // When data is given, only its bytes are written as "0x1F " groups on one line and
                // the message is ignored.
                if (data != null)
                {
                    StringBuilder b = new StringBuilder(data.Length * 2);
                    foreach (byte element in data)
                    {
                        b.AppendFormat(CResourceHandler.Instance.Culture, "0x{0:X2} ", element);
                    }
                    sw.WriteLine(b.ToString());
                }
                else
                {
                    sw.WriteLine(message);
                }
            }
        }

        public string BytesToSerial(byte[] serialBytes)
        {
            // Packs the first three bytes big-endian into one value, e.g. {0x01, 0x02, 0x03} gives
            // 66051, shown as "00066051". Needs at least three bytes; any later bytes are ignored.
            // The largest value, 16777215, still fits in eight digits.
            return (((uint)serialBytes[0] << 16) | ((uint)serialBytes[1] << 8) | (serialBytes[2] << 0)).ToString("00000000");
        }

        public static void LogErrors(Exception ex)
        {
            StreamWriter sw = null;
            // There is no catch, so a failure to open or write the log reaches the caller; finally
            // only closes the writer.
            try
            {
                String strPath = String.Concat(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "\\");
                sw = new StreamWriter(strPath + "ErrorLog.txt", true, Encoding.ASCII);
                sw.WriteLine("* " + DateTime.Now.ToString() + " | " + ex.Message + " | " + ex.StackTrace);
            }
            finally 
            {
                if (sw != null) 
                {
                    sw.Close();
                    sw = null;
                }
            }
        }
    }
}
