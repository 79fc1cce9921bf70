using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Patroller2.Utilities
{
    /// <summary>
    /// Application settings, kept in the same registry key that CConfigPersisted reads
    /// (a "0"/"1" setting is stored as the DWORD that CConfigPersisted's flags are).
    /// </summary>
    public static class Services
    {
        private const string APP_SETTINGS_KEY = @"SOFTWARE\LANLAVIO\Patroller";

        public static void SetAppSetting(string key, string value)
        {
            RegistryKey settingsReg = Registry.LocalMachine.CreateSubKey(APP_SETTINGS_KEY);
            if (value == "0" || value == "1")
                settingsReg.SetValue(key, int.Parse(value), RegistryValueKind.DWord);
            else
                settingsReg.SetValue(key, value);
            settingsReg.Close();
        }

        public static string GetAppSetting(string key)
        {
            RegistryKey settingsReg = Registry.LocalMachine.CreateSubKey(APP_SETTINGS_KEY);
            object value = settingsReg.GetValue(key);
            settingsReg.Close();
            return (value == null) ? null : value.ToString();
        }

        public static bool CheckForString(string regex, string input)
        {
            if (input == null)
                return false;
            return Regex.IsMatch(input, regex);
        }
    }
}
