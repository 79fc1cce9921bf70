/*
 * Lets the user pick a default Bluetooth device and toggle GPS deployment, keeping the choice in a
 * registry key under LocalMachine. The constructor fills the combo box from a device scan merged
 * with registered devices, and preselects the device whose name matches the stored default. Save
 * writes the chosen device's name and its address, looked up in the same dictionary, back to the
 * registry and persists the GPS flag separately.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using InTheHand.Net.Sockets;

using GeoFramework;
using Microsoft.Win32;
using Patroller2.Properties;
using System.Drawing;
namespace Patroller2
{
    public partial class frmSetup : Form
    {
        private String _defaultDevice;
        private String _defaultDeviceAddr;
        private Boolean _autoPatrol;
        String _deployMethod;
        /// <summary>
        /// Maps a device name, shown in the combo box, to its address, which Save stores alongside
        /// the name.
        /// </summary>
        private Dictionary<string, string> _deviceList = new Dictionary<string, string>();

        public frmSetup()
        {
            InitializeComponent();
            this.InitialiseDeviceList();
            // Runs after the device list is loaded, so these localized captions replace the
            // designer defaults.
            mitemSave.Text = CResourceHandler.Instance.NameText("Setup_Save_Btn");
            lblSelectDefDevice.Text = CResourceHandler.Instance.NameText("Setup_SelDefDev_Lbl");
            this.cbEnableGpsDeploy.Text = CResourceHandler.Instance.NameText("Setup_EnableGPSDeployment_lbl");
            this.Text = CResourceHandler.Instance.NameText("Icon_PDASetup_Data");
            this.tbpPatrolSetup.Text = CResourceHandler.Instance.NameText("Icon_PDASetup_Data");
        }

        private void InitialiseDeviceList()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // CreateSubKey opens the key, creating it if absent, so the defaults below apply
                // on first run.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(Resources.BT_PATROLLER2_KEY);
                _defaultDevice = (String)key.GetValue(Resources.BT_DEFAULT_DEVICE_KEY_NAME, "No device selected");
                _defaultDeviceAddr = (String)key.GetValue(Resources.BT_DEFAULT_DEVICE_KEY_ADDR, "No device selected");
                _autoPatrol = Boolean.Parse((String)key.GetValue(Resources.BT_ECON_MODE, "false"));
                _deployMethod = (string)key.GetValue(Resources.BT_LANGUAGE, "Manual");

                cbEnableGpsDeploy.Visible = true;
                cbEnableGpsDeploy.Checked = CConfigPersisted.GPSDeploy;

                String _language = (String)key.GetValue(Resources.BT_LANGUAGE, "English");
                key.Close();

                 this._deviceList = CMessageInterface.Instance.ScanForDevices();

                // Registered devices are merged over the scan result, so an entry with the same
                // name keeps the registered address.
                foreach (KeyValuePair<string, string> entry in CMessageInterface.Instance.GetRegisteredDevices()) this._deviceList[entry.Key] = entry.Value;


                cbPairedDevices.Items.Clear();

                int deviceIdx = 0;
                // deviceIdx follows the order in which items are added, so it matches the combo
                // box index. If no name equals the stored default, nothing is preselected.
                foreach (KeyValuePair<string, string> entry in _deviceList)
                {
                    cbPairedDevices.Items.Add(entry.Key);
                    if (entry.Key.Equals(_defaultDevice))
                    {
                        cbPairedDevices.SelectedIndex = deviceIdx;
                    }

                    deviceIdx++;
                }
               
            }
            catch (ArgumentNullException anEx)
            {
                MessageBox.Show(anEx.Message);
            }
            catch (UnauthorizedAccessException anEx)
            {
                MessageBox.Show(anEx.Message);
            }
            finally
            {
                // Restores the cursor even when the scan or the registry access throws.
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                lblMessage.Text = "";

                RegistryKey key = Registry.LocalMachine.CreateSubKey(Resources.BT_PATROLLER2_KEY);
                // With no selection, the stored device name and address are left unchanged, but
                // the GPS setting below is still saved.
                if (cbPairedDevices.SelectedItem != null)
                {
                    
                   
                    key.SetValue(Resources.BT_DEFAULT_DEVICE_KEY_NAME, (String)cbPairedDevices.SelectedItem);
                        // The address comes from the dictionary built at load time, keyed by the
                        // displayed name.
                        key.SetValue(Resources.BT_DEFAULT_DEVICE_KEY_ADDR, (String)this._deviceList[((String)cbPairedDevices.SelectedItem)]);
                }

 
                CConfigPersisted.GPSDeploy = cbEnableGpsDeploy.Checked;
                
                key.Close();
                this.lblMessage.TextAlign =  ContentAlignment.TopCenter;
                lblMessage.Text = CResourceHandler.Instance.NameText("Gen_Saved_Str");
               
            }
            catch (ArgumentNullException anEx)
            {
                MessageBox.Show(anEx.Message);
            }
            catch (ArgumentException anEx)
            {
                MessageBox.Show(anEx.Message);
            }
            catch (UnauthorizedAccessException anEx)
            {
                MessageBox.Show(anEx.Message);
            }
        }

        private void cbPairedDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the saved confirmation so it does not stay visible after the selection
            // changes.
            lblMessage.Text = "";
        }

        private void frmSetup_Load(object sender, EventArgs e)
        {
            // Clearing and re-adding leaves the patrol setup page as the only tab.
            tbSetup.TabPages.Clear();
            tbSetup.TabPages.Add(this.tbpPatrolSetup);
            mitemSave.Enabled = true;
        }
    }
}
