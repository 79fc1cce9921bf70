/*
 * Manages PasscodeXML.xml beside the executable, which holds a per-install GUID, administrator and
 * distributor passcodes stored as Base64 MD5 hashes of the GUID followed by the passcode, and
 * three plain configuration strings. CreatePasscodeXML writes the file with defaults only when it
 * is missing, and ReadPassCodeXML copies all six values into _spasscodeArray. Both update methods
 * load the file as a DOM, call ReadPassCodeXML to refresh the array, find the target element by
 * its position among its siblings and save the file. Only CreatePasscodeXML tolerates a missing
 * file, so it must run before the others.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Reflection;
using OpenNETCF;
using Patroller2.Utilities;

namespace Patroller2
{
    /// <summary>
    /// Values match ePasscode AdminCfg, DistCfg and GenCfg (3, 4, 5), so a cast value selects the
    /// same configuration slot of _spasscodeArray.
    /// </summary>
    public enum eConfigAdminDistPass
    {
        iFlagForAdminConfig = 3,
        iFlagForDistConfig = 4,
        iFlagForLiftShiftConfig = 5
    }

    class CPassword
    {
        /// <summary>
        /// Each value is both a slot in _spasscodeArray and the passcodeID that the two update
        /// methods use to pick which XML element to change.
        /// </summary>
        public enum ePasscode
        {
            Guid = 0,
            Administrator = 1,
            Distributor = 2,
            AdminCfg = 3,
            DistCfg = 4,
            GenCfg = 5
        }

        public enum eConfig
        {
            Do_Not_Use1 = 0,     //do not use
            Do_Not_Use2 = 1,     //do not use
            Do_Not_Use3 = 2,     //do not use
            Do_Not_Use4 = 3,     //do not use
            Do_Not_Use5 = 4,     //do not use
            Do_Not_Use6 = 5,     //do not use
            Do_Not_Use7 = 6    //do not use
        }

        /// <summary>
        /// Filled by ReadPassCodeXML and indexed by (int)ePasscode: slot 0 holds the GUID text,
        /// slots 1 and 2 the stored hashes, and slots 3 to 5 the configuration strings exactly as
        /// written in the file.
        /// </summary>
        public string[] _spasscodeArray;
        #region Member Functions

        public CPassword()
        {
            // Sized from the ePasscode count (six), and each slot starts as an empty string, so
            // comparisons made before a read see "" rather than null.
            _spasscodeArray = new string[OpenNETCF.Enum2.GetValues(typeof(ePasscode)).Length];
            for (int i = 0; i < (OpenNETCF.Enum2.GetValues(typeof(ePasscode)).Length); i++)
            {
                _spasscodeArray[i] = "";
            }
        }

        /// <summary>
        /// Creates the passcode file with defaults on first run; if the file already loads, nothing
        /// is written or changed. Any other exception, such as a malformed existing file or a
        /// failed write, is caught and discarded, so callers get no signal.
        /// </summary>
        public void CreatePasscodeXML()
        {
            try
            {
                // The file lives in the directory of the executing assembly's CodeBase; the other
                // three methods build the same path and must stay in step with it.
                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                string filename = path + "\\PasscodeXML.xml";
                string sUserGuid = null;
                XmlDocument doc = new XmlDocument();
                try
                {
                    // Loading serves only as an existence test: the parsed document is not used,
                    // and only FileNotFoundException leads to creating the file.
                    doc.Load(filename);
                }
                catch (FileNotFoundException)
                {
                    // Element order matters: the update methods find Administrator as the sibling
                    // after Guid and Distributor as the one after that, and DistCfg and GenCfg
                    // likewise after AdminCfg, so reordering or inserting elements here breaks
                    // them. A null encoding makes XmlTextWriter write UTF-8.
                    XmlTextWriter textWritter = new XmlTextWriter(filename, null);
                    textWritter.WriteStartDocument();
                    textWritter.WriteComment("PasscodeXML.xml in \\Program Files\\Patroller");
                    textWritter.WriteStartElement("Passcode");
                    textWritter.WriteStartElement("User");
                    textWritter.WriteStartElement("Guid");
                    // A fresh GUID per install salts both passcode hashes, so the same passcode
                    // gives different stored values on different installs.
                    sUserGuid = Guid.NewGuid().ToString();
                    textWritter.WriteString(sUserGuid);
                    textWritter.WriteEndElement();
                    textWritter.WriteStartElement("Administrator");
                    // The stored value is MD5_Encryption_HashText of the GUID string followed
                    // directly by the passcode, with no separator; both update methods compute new
                    // values the same way.
                    textWritter.WriteString(MD5_Encryption_HashText(sUserGuid + "admin"));
                    textWritter.WriteEndElement();
                    textWritter.WriteStartElement("Distributor");
                    textWritter.WriteString(MD5_Encryption_HashText(sUserGuid + "DISTRIBUTOR_PASSCODE_PLACEHOLDER"));
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                    textWritter.WriteStartElement("Cfg");
                    textWritter.WriteStartElement("AdminCfg");
                    // The three configuration strings are written as plain text, not hashed;
                    // UpdateModifiedPasswordToXml also stores their replacements unhashed.
                    textWritter.WriteString("E0000003");
                    textWritter.WriteEndElement();
                    textWritter.WriteStartElement("DistCfg");
                    textWritter.WriteString("F2420000");
                    textWritter.WriteEndElement();
                    textWritter.WriteStartElement("GenCfg");
                    textWritter.WriteString("FFA4");
                    textWritter.WriteEndElement();
                    textWritter.WriteEndElement();
                    textWritter.WriteEndDocument();
                    textWritter.Close();

                    // ensure LS Append & Amend are enabled by default for new databases only (anything upgraded
                    // from a previous version should leave these settings alone...
                    Services.SetAppSetting("LSAddTimestamp", "1");
                    // Reached only on the creation branch, after the new file has been closed.
                    Services.SetAppSetting("LSClearLsInfo", "1");
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Scans the file with a forward-only reader and copies the text of each of the six known
        /// elements into its _spasscodeArray slot; an element that is empty or missing leaves its
        /// slot unchanged. Throws when the file is missing, since nothing here catches.
        /// </summary>
        public void ReadPassCodeXML()
        {
            //Begin listening for XML data
            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            string filename = path + "\\PasscodeXML.xml";

            StreamReader inp_stm = new StreamReader(filename);
            XmlTextReader xmlreader = new XmlTextReader(inp_stm);

            // The name tests are separate ifs in document order, not else-ifs. An end tag shares
            // its element's name, so matching it calls Read again, and when that lands directly on
            // the next element the following test in the same pass still handles it. E.g. at
            // </Guid> the reader moves to <Administrator>, the Guid test finds no text, and the
            // Administrator test then reads its text.
            while (xmlreader.Read())
            {
                if (xmlreader.Name == "Guid")
                {
                    // Steps onto the element's content; only a Text node is stored, so an empty
                    // element or a CDATA value is skipped.
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.Guid] = xmlreader.Value;
                    }
                }
                if (xmlreader.Name == "Administrator")
                {
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.Administrator] = xmlreader.Value;
                    }
                }
                if (xmlreader.Name == "Distributor")
                {
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.Distributor] = xmlreader.Value;
                    }
                }
                if (xmlreader.Name == "AdminCfg")
                {
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.AdminCfg] = xmlreader.Value;
                    }
                }
                if (xmlreader.Name == "DistCfg")
                {
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.DistCfg] = xmlreader.Value;
                    }
                }
                if (xmlreader.Name == "GenCfg")
                {
                    xmlreader.Read();
                    if (xmlreader.NodeType.ToString() == "Text")
                    {
                        _spasscodeArray[(int)ePasscode.GenCfg] = xmlreader.Value;
                    }
                }
            }

            xmlreader.Close();
            inp_stm.Close();
        }

        /// <summary>
        /// Replaces one stored value if the file still agrees with the values just read:
        /// Administrator and Distributor are saved as the GUID-salted hash of the new text, and
        /// AdminCfg, DistCfg and GenCfg as the new text itself. Returns true when a matching node
        /// was changed and the file saved; an unknown ID returns false without opening the file.
        /// </summary>
        public bool UpdateModifiedPasswordToXml(int passcodeID, string sUnencryptedNewPasscode)
        {
            bool bSuccessfulUpdate = false;
            bool bIsThisAUserValue = false;
            bool bIsThisAConfigValue = false;
            string sEnumUserOrConfigString = "";

            // Maps the ID to a group and to the enum name, which later decides how many siblings
            // to step past; ID 0 (Guid) counts as a user value.
            switch (passcodeID)
            {
                case (int)CPassword.ePasscode.Guid:
                    bIsThisAUserValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.Guid.ToString();
                    break;
                case (int)CPassword.ePasscode.Administrator:
                    bIsThisAUserValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.Administrator.ToString();
                    break;
                case (int)CPassword.ePasscode.Distributor:
                    bIsThisAUserValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.Distributor.ToString();
                    break;
                case (int)CPassword.ePasscode.AdminCfg:
                    bIsThisAConfigValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.AdminCfg.ToString();
                    break;
                case (int)CPassword.ePasscode.DistCfg:
                    bIsThisAConfigValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.DistCfg.ToString();
                    break;
                case (int)CPassword.ePasscode.GenCfg:
                    bIsThisAConfigValue = true;
                    sEnumUserOrConfigString = CPassword.ePasscode.GenCfg.ToString();
                    break;
                default:
                    bIsThisAUserValue = false;
                    bIsThisAConfigValue = false;
                    break;
            }

            if ((bIsThisAUserValue) || (bIsThisAConfigValue))
            {
                //Begin listening for XML data
                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                string filename = path + "\\PasscodeXML.xml";

                XmlDocument xmldocument = new XmlDocument();
                // The DOM is loaded and this reader closed before ReadPassCodeXML opens the same
                // file again.
                StreamReader inp_stm = new StreamReader(filename);

                xmldocument.Load(inp_stm);
                inp_stm.Close();

                // Refreshes _spasscodeArray from the same file, so the checks below compare each
                // node against the values just read rather than against earlier in-memory state.
                ReadPassCodeXML();

                if (bIsThisAUserValue)
                {
                    //searching in nodes 'User' for 'Guid' and verify corresponding hash code i.e. is the first part of Administrator match to 'Guid' node 
                    foreach (XmlNode nodeToFind in xmldocument.GetElementsByTagName("User"))
                    {
                        // Relies on Guid being the first child of User; by default XmlDocument
                        // does not keep whitespace as nodes, so FirstChild is the Guid element.
                        XmlNode nodeGuid = nodeToFind.FirstChild;

                        // Continues only for the User block whose GUID equals the one just read;
                        // FirstChild.Value is the element's text.
                        if (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.Guid])
                        {
                            //found the right Guid node, now look for the right node value passed in
                            if (sEnumUserOrConfigString == CPassword.ePasscode.Administrator.ToString())
                            {
                                nodeGuid = nodeGuid.NextSibling;
                            }
                            else if (sEnumUserOrConfigString == CPassword.ePasscode.Distributor.ToString())
                            {
                                nodeGuid = nodeGuid.NextSibling.NextSibling;
                            }

                            // The target's text must equal one of the two stored hashes; with ID 0
                            // the node is still Guid, so it is replaced only if the GUID text
                            // equals one of them. The new hash uses the GUID read from the file,
                            // matching how CreatePasscodeXML salted it.
                            if ((nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.Administrator]) ||
                                (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.Distributor]))
                            {
                                nodeGuid.FirstChild.Value = MD5_Encryption_HashText(_spasscodeArray[(int)ePasscode.Guid] + sUnencryptedNewPasscode);
                                bSuccessfulUpdate = true;
                                // Saves inside the loop, once for each matching User block.
                                xmldocument.Save(filename);
                            }
                        }
                    }
                }

                // Configuration values are located from the first child of Cfg, which must be
                // AdminCfg.
                if (bIsThisAConfigValue)
                {
                    //search in the nodes 'Cfg' for 'AdminCfg' and verify it matches the stored value
                    foreach (XmlNode nodeToFind in xmldocument.GetElementsByTagName("Cfg"))
                    {
                        XmlNode nodeGuid = nodeToFind.FirstChild;

                        // A Cfg block is used only if its AdminCfg text matches the stored
                        // AdminCfg; for ID 3 the node stays on AdminCfg itself.
                        if (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.AdminCfg])
                        {
                            //found the right AdminCfg node, now look for the right node value passed in
                            if (sEnumUserOrConfigString == CPassword.ePasscode.AdminCfg.ToString())
                            {
                            }
                            else if (sEnumUserOrConfigString == CPassword.ePasscode.DistCfg.ToString())
                            {
                                nodeGuid = nodeGuid.NextSibling;
                            }
                            else if (sEnumUserOrConfigString == CPassword.ePasscode.GenCfg.ToString())
                            {
                                nodeGuid = nodeGuid.NextSibling.NextSibling;
                            }

                            // The target passes if its text equals any of the three stored
                            // configuration values, not just its own; e.g. a DistCfg holding the
                            // GenCfg value would still be replaced.
                            if ((nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.AdminCfg]) ||
                                (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.DistCfg]) ||
                                (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.GenCfg]))
                            {
                                // Stored as given, without hashing.
                                nodeGuid.FirstChild.Value = sUnencryptedNewPasscode;
                                bSuccessfulUpdate = true;
                                xmldocument.Save(filename);
                            }
                        }
                    }
                }
            }
            return bSuccessfulUpdate; ;
        }

        /// <summary>
        /// Sets the Administrator or Distributor passcode to the GUID-salted hash of the new text
        /// without comparing the current stored value. Returns true once saved; ID 0 (Guid) passes
        /// the switch, but no node is chosen for it, so it returns false, as do configuration and
        /// unknown IDs.
        /// </summary>
        public bool UpdateOrResetPassword(int passcodeID, string sUnencryptedNewPasscode)
        {
            bool bSuccessfulUpdate = false;
            bool bIsThisAUserValue = false;
            bool bHaveWeFoundTheRightXmlNode = false;
            string sEnumUserString = "";

            switch (passcodeID)
            {
                case (int)CPassword.ePasscode.Guid:
                    bIsThisAUserValue = true;
                    sEnumUserString = CPassword.ePasscode.Guid.ToString();
                    break;
                case (int)CPassword.ePasscode.Administrator:
                    bIsThisAUserValue = true;
                    sEnumUserString = CPassword.ePasscode.Administrator.ToString();
                    break;
                case (int)CPassword.ePasscode.Distributor:
                    bIsThisAUserValue = true;
                    sEnumUserString = CPassword.ePasscode.Distributor.ToString();
                    break;
                default:
                    bIsThisAUserValue = false;
                    break;
            }
            if (bIsThisAUserValue)
            {
                //Begin listening for XML data
                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                string filename = path + "\\PasscodeXML.xml";

                XmlDocument xmldocument = new XmlDocument();
                StreamReader inp_stm = new StreamReader(filename);

                xmldocument.Load(inp_stm);
                inp_stm.Close();

                // Only the GUID slot is used here; reading it from the file ties the new hash to
                // the GUID actually stored.
                ReadPassCodeXML();

                //searching in nodes 'User' for 'Guid' and verify corresponding hash code i.e. is the first part of Administrator match to 'Guid' node 
                foreach (XmlNode nodeToFind in xmldocument.GetElementsByTagName("User"))
                {
                    XmlNode nodeGuid = nodeToFind.FirstChild;

                    if (nodeGuid.FirstChild.Value == _spasscodeArray[(int)CPassword.ePasscode.Guid])
                    {
                        //found the right Guid node, now look for the right node value passed in
                        if (sEnumUserString == CPassword.ePasscode.Administrator.ToString())
                        {
                            nodeGuid = nodeGuid.NextSibling;
                            // Once set, the flag stays true, so any later User block with the same
                            // GUID would also be rewritten and saved.
                            bHaveWeFoundTheRightXmlNode = true;
                        }
                        else if (sEnumUserString == CPassword.ePasscode.Distributor.ToString())
                        {
                            nodeGuid = nodeGuid.NextSibling.NextSibling;
                            bHaveWeFoundTheRightXmlNode = true;
                        }

                        if (bHaveWeFoundTheRightXmlNode)
                        {
                            nodeGuid.FirstChild.Value = MD5_Encryption_HashText(_spasscodeArray[(int)ePasscode.Guid] + sUnencryptedNewPasscode);
                            xmldocument.Save(filename);
                            bSuccessfulUpdate = true;
                        }
                    }
                }
            }
            return bSuccessfulUpdate; ;
        }
        //hashing function
        public string MD5_Encryption_HashText(string textToHash)
        {
            /* return a hashed copy of a string */
            Byte[] clearTextBytes = System.Text.Encoding.UTF8.GetBytes(textToHash);
            // Hashes the UTF-8 bytes of the text with MD5 into 16 bytes and returns them as
            // Base64, always 24 characters ending in "==". For example, a 36-character GUID plus
            // "admin" gives 41 input bytes and a 24-character result.
            Byte[] hashedBytes = null;

            // Use input string to calculate MD5 hash
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            hashedBytes = md5.ComputeHash(clearTextBytes);

            string sencryptedText = Convert.ToBase64String(hashedBytes);

            return sencryptedText;
        }

        #endregion Member functions
    }
}
