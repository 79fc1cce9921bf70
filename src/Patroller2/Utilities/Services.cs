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

        // kept open as CConfigPersisted keeps it: under Mono, closing one copy of a key closes them all
        private static RegistryKey settingsReg = Registry.LocalMachine.CreateSubKey(APP_SETTINGS_KEY);

        public static void SetAppSetting(string key, string value)
        {
            if (value == "0" || value == "1")
                settingsReg.SetValue(key, int.Parse(value), RegistryValueKind.DWord);
            else
                settingsReg.SetValue(key, value);
        }

        public static string GetAppSetting(string key)
        {
            object value = settingsReg.GetValue(key);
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
