/*
 * Keeps the program's settings as named values under one local-machine registry key, read and
 * written through static properties so no instance is needed. The two string properties pass
 * values straight through, while each boolean property goes through a shared pair of helpers that
 * store the flag as a DWORD of 1 or 0 and read any nonzero DWORD as true. Each boolean getter
 * supplies its own default, returned when the value is absent or not stored as a DWORD, so a fresh
 * device reads every flag at its default until something writes it. Nothing is cached, so every
 * get and set reaches the registry.
 */
using System;
using Microsoft.Win32;

namespace Patroller2
{
    /// <summary>
    /// Holds no instance state, and being internal, only code in this assembly reads or writes
    /// these settings.
    /// </summary>
    internal class CConfigPersisted
    {
        /// <summary>
        /// Opens the key anew on every access, and CreateSubKey makes it when absent, so on a new
        /// device the first read leaves an empty key and each getter falls back on its default
        /// instead of meeting a missing key.
        /// </summary>
        private static RegistryKey patrollerReg { get { return Registry.LocalMachine.CreateSubKey(
            @"SOFTWARE\LANLAVIO\Patroller"); } }

        /// <summary>
        /// Writes 1 for true and 0 for false as a DWORD, so the int cast in GetBool always succeeds
        /// on values written here, and any earlier value of another kind under the same name is
        /// replaced.
        /// </summary>
        private static void SetBool(string key, bool value)
        {
            patrollerReg.SetValue(key, value ? 1 : 0, RegistryValueKind.DWord);
        }

        /// <summary>
        /// The default is handed to the registry as 1 or 0, so a missing value comes back through
        /// the same int cast as a stored one; any nonzero number counts as true, so a DWORD of 5
        /// reads as true and 0 as false.
        /// </summary>
        private static bool GetBool(string key, bool defaultValue)
        {
            try
            {
                return (int)patrollerReg.GetValue(key, (defaultValue ? 1 : 0)) != 0;
            }
            catch (InvalidCastException)
            {
                // A value stored as another kind, such as the string "1" entered by hand, does not
                // unbox to int, so the cast throws and the caller's default wins over the stored
                // text.
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns null when the value is missing, since no default is passed; data of a non-string
        /// kind makes the cast throw, with no fallback as in GetBool, and assigning null throws
        /// from SetValue.
        /// </summary>
        public static String ServerAccount
        {
            get { return (String)patrollerReg.GetValue("ServerAccount"); }
            set { patrollerReg.SetValue("ServerAccount", value); }
        }

        /// <summary>
        /// Follows the same rules as ServerAccount: null when absent, and an exception on
        /// non-string data.
        /// </summary>
        public static String ServerURL
        {
            get { return (String)patrollerReg.GetValue("ServerURL"); }
            set { patrollerReg.SetValue("ServerURL", value); }
        }

        /// <summary>
        /// The default lives only in each getter, so changing it changes the result on every device
        /// that has never written the value.
        /// </summary>
        public static bool EmailResults
        {
            get { return GetBool("EmailResults", false); }
            set { SetBool("EmailResults", value); }
        }

        /// <summary>
        /// Defaults to true, one of ten flags here that read as on until 0 is written.
        /// </summary>
        public static bool LSAutoInc
        {
            get { return GetBool("LSAutoInc", true); }
            set { SetBool("LSAutoInc", value); }
        }

        /// <summary>
        /// LSOrderBySerial and LSOrderByLocation are separate values with defaults true and false;
        /// nothing here keeps them from both being set or both cleared.
        /// </summary>
        public static bool LSOrderBySerial
        {
            get { return GetBool("LSOrderBySerial", true); }
            set { SetBool("LSOrderBySerial", value); }
        }

        public static bool LSOrderByLocation
        {
            get { return GetBool("LSOrderByLocation", false); }
            set { SetBool("LSOrderByLocation", value); }
        }

        public static bool LSAddTimestamp
        {
            get { return GetBool("LSAddTimestamp", true); }
            set { SetBool("LSAddTimestamp", value); }
        }

        public static bool LSSetupLoggers
        {
            get { return GetBool("LSSetupLoggers", false); }
            set { SetBool("LSSetupLoggers", value); }
        }

        public static bool LSSleep
        {
            get { return GetBool("LSSleep", false); }
            set { SetBool("LSSleep", value); }
        }

        public static bool LSClearLsInfo
        {
            get { return GetBool("LSClearLsInfo", true); }
            set { SetBool("LSClearLsInfo", value); }
        }

        public static bool GPSDeploy
        {
            get { return GetBool("GPSDeploy", false); }
            set { SetBool("GPSDeploy", value); }
        }

        public static bool AutoImportAutoCloseForm
        {
            get { return GetBool("AutoImportAutoCloseForm", false); }
            set { SetBool("AutoImportAutoCloseForm", value); }
        }

        public static bool DeployAllowDeleteLogger
        {
            get { return GetBool("DeployAllowDeleteLogger", false); }
            set { SetBool("DeployAllowDeleteLogger", value); }
        }

        /// <summary>
        /// Patrol through PermalogCowl all follow the plain pattern, with the value name equal to
        /// the property name and a default of false.
        /// </summary>
        public static bool Patrol
        {
            get { return GetBool("Patrol", false); }
            set { SetBool("Patrol", value); }
        }

        public static bool FastPatrol
        {
            get { return GetBool("FastPatrol", false); }
            set { SetBool("FastPatrol", value); }
        }

        public static bool HistoryAdd29DayLevelSpreadToDB
        {
            get { return GetBool("HistoryAdd29DayLevelSpreadToDB", false); }
            set { SetBool("HistoryAdd29DayLevelSpreadToDB", value); }
        }

        public static bool Deploy
        {
            get { return GetBool("Deploy", false); }
            set { SetBool("Deploy", value); }
        }

        public static bool DataAnalysis
        {
            get { return GetBool("DataAnalysis", false); }
            set { SetBool("DataAnalysis", value); }
        }

        public static bool LiftAndShift
        {
            get { return GetBool("LiftAndShift", false); }
            set { SetBool("LiftAndShift", value); }
        }

        public static bool LiftAndShiftAdditionalOptions
        {
            get { return GetBool("LiftAndShiftAdditionalOptions", false); }
            set { SetBool("LiftAndShiftAdditionalOptions", value); }
        }

        public static bool Aqualog
        {
            get { return GetBool("Aqualog", false); }
            set { SetBool("Aqualog", value); }
        }

        public static bool History
        {
            get { return GetBool("History", false); }
            set { SetBool("History", value); }
        }

        public static bool PplusSetup
        {
            get { return GetBool("PplusSetup", false); }
            set { SetBool("PplusSetup", value); }
        }

        public static bool PDASetup
        {
            get { return GetBool("PDASetup", false); }
            set { SetBool("PDASetup", value); }
        }

        public static bool InterfaceSetup
        {
            get { return GetBool("InterfaceSetup", false); }
            set { SetBool("InterfaceSetup", value); }
        }

        public static bool PermalogCowl
        {
            get { return GetBool("PermalogCowl", false); }
            set { SetBool("PermalogCowl", value); }
        }

        public static bool DMAManagementImportDMA
        {
            get { return GetBool("DMAManagementImportDMA", false); }
            set { SetBool("DMAManagementImportDMA", value); }
        }

        public static bool DMAManagementDMA
        {
            get { return GetBool("DMAManagementDMA", false); }
            set { SetBool("DMAManagementDMA", value); }
        }

        public static bool DataAnalysisMenuDMDeleteLogs
        {
            get { return GetBool("DataAnalysisMenuDMDeleteLogs", false); }
            set { SetBool("DataAnalysisMenuDMDeleteLogs", value); }
        }

        public static bool DataAnalysisMenuDMDeleteLogsBySerial
        {
            get { return GetBool("DataAnalysisMenuDMDeleteLogsBySerial", false); }
            set { SetBool("DataAnalysisMenuDMDeleteLogsBySerial", value); }
        }

        public static bool DeploySetPplusRTCOnDeploy
        {
            get { return GetBool("DeploySetPplusRTCOnDeploy", false); }
            set { SetBool("DeploySetPplusRTCOnDeploy", value); }
        }

        public static bool HistoryDeleteLevelSpreadHistory
        {
            get { return GetBool("HistoryDeleteLevelSpreadHistory", false); }
            set { SetBool("HistoryDeleteLevelSpreadHistory", value); }
        }

        public static bool MenuDatabaseDMATransfer
        {
            get { return GetBool("MenuDatabaseDMATransfer", false); }
            set { SetBool("MenuDatabaseDMATransfer", value); }
        }

        public static bool AqualogAllowDeleteHistograms
        {
            get { return GetBool("AqualogAllowDeleteHistograms", false); }
            set { SetBool("AqualogAllowDeleteHistograms", value); }
        }

        public static bool FastPatrolExportDataAll
        {
            get { return GetBool("FastPatrolExportDataAll", false); }
            set { SetBool("FastPatrolExportDataAll", value); }
        }

        /// <summary>
        /// With neither value written, this reads true while FastPatrolExportDataAll reads false.
        /// </summary>
        public static bool FastPatrolExportDataToday
        {
            get { return GetBool("FastPatrolExportDataToday", true); }
            set { SetBool("FastPatrolExportDataToday", value); }
        }

        /// <summary>
        /// Stored under the value name LiftShiftExportDataToday rather than the property name, so a
        /// renaming must keep that string or settings already saved stop being found and the true
        /// default comes back.
        /// </summary>
        public static bool LiftShiftExportDataTodayOnly
        {
            get { return GetBool("LiftShiftExportDataToday", true); }
            set { SetBool("LiftShiftExportDataToday", value); }
        }

        public static bool InterfaceSetupProductionTab
        {
            get { return GetBool("InterfaceSetupProductionTab", false); }
            set { SetBool("InterfaceSetupProductionTab", value); }
        }

        public static bool InterfaceSetupCustomTab
        {
            get { return GetBool("InterfaceSetupCustomTab", false); }
            set { SetBool("InterfaceSetupCustomTab", value); }
        }

        public static bool PplusSetupDisableSensorCheck
        {
            get { return GetBool("PplusSetupDisableSensorCheck", true); }
            set { SetBool("PplusSetupDisableSensorCheck", value); }
        }

        /// <summary>
        /// PplusSetupRestrictPatrol8hr defaults to false and PplusSetupRestrictPatrol9hr to true;
        /// they are independent values, so both can read true once this one is written.
        /// </summary>
        public static bool PplusSetupRestrictPatrol8hr
        {
            get { return GetBool("PplusSetupRestrictPatrol8hr", false); }
            set { SetBool("PplusSetupRestrictPatrol8hr", value); }
        }

        public static bool AqualogLoggingTimeMinute
        {
            get { return GetBool("AqualogLoggingTimeMinute", false); }
            set { SetBool("AqualogLoggingTimeMinute", value); }
        }

        public static bool PplusSetupRestrictPatrol9hr
        {
            get { return GetBool("PplusSetupRestrictPatrol9hr", true); }
            set { SetBool("PplusSetupRestrictPatrol9hr", value); }
        }

        public static bool IFSetupSetIFRTC
        {
            get { return GetBool("IFSetupSetIFRTC", false); }
            set { SetBool("IFSetupSetIFRTC", value); }
        }

        public static bool IFSetupRadioPower
        {
            get { return GetBool("IFSetupRadioPower", false); }
            set { SetBool("IFSetupRadioPower", value); }
        }

        public static bool IFSetupRadioRegion
        {
            get { return GetBool("IFSetupRadioRegion", false); }
            set { SetBool("IFSetupRadioRegion", value); }
        }

        public static bool IFSetupPplusLEDStatus
        {
            get { return GetBool("IFSetupPplusLEDStatus", false); }
            set { SetBool("IFSetupPplusLEDStatus", value); }
        }

        /// <summary>
        /// Defaults to true, so it reads as on until 0 is written.
        /// </summary>
        public static bool AqualogRestrictLogsTo10_5_1
        {
            get { return GetBool("AqualogRestrictLogsTo10_5_1", true); }
            set { SetBool("AqualogRestrictLogsTo10_5_1", value); }
        }

        /// <summary>
        /// Defaults to true, so a device that never wrote this value reads it as on.
        /// </summary>
        public static bool PatrolLeakStatusFromLevelSpread
        {
            get { return GetBool("PatrolLeakStatusFromLevelSpread", true); }
            set { SetBool("PatrolLeakStatusFromLevelSpread", value); }
        }
    }
}
