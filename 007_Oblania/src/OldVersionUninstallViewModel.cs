/*
 * Detects and removes an earlier installation listed among the current user's uninstall registry
 * entries. CheckForOldVersion searches for each disallowed display name. On a match it keeps the
 * uninstall command's arguments and sets DisallowedVersionFound; with no match it raises Changed
 * instead. Uninstall runs those stored arguments through rundll32, holds IsUninstalling true while
 * the process runs, then repeats the check. CheckForOldVersion must therefore find a match before
 * Uninstall, or _uninstallCmd is unset.
 */
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using Oblania.Utils;

using Microsoft.Win32;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

public class OldVersionUninstallViewModel : ViewModelBase, IViewModel
{
    private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";
    private const string DisplayNameKey = @"DisplayName";
    private const string RUN_32_DLL_EXECUTABLE = @"rundll32.exe";

    /// <summary>
    /// Names are tried in this order, and the first one with a matching uninstall entry decides
    /// which command is kept.
    /// </summary>
    private string[] _disallowedInstallationNames = {"Oblania Design Studio", "Design Studio"};

    public event EventHandler Changed;

    private IMessenger _messenger;
    private bool _disallowedVersionFound;
    private bool _isUninstalling;
    private string _uninstallCmd;

    public bool DisallowedVersionFound { get { return _disallowedVersionFound; } set { _disallowedVersionFound = value; RaisePropertyChanged("DisallowedVersionFound"); } }
    public bool IsUninstalling { get { return _isUninstalling; } set { _isUninstalling = value; RaisePropertyChanged("IsUninstalling"); } }

    public async Task RunAsync ()
    {
    }

    // Try to find the uninstall version.
    public void CheckForOldVersion ()
    {
        RegistryKey uninstallKey = null;

        for (int i = 0; i < _disallowedInstallationNames.Length; ++i) {
            uninstallKey = FindUninstaller(_disallowedInstallationNames[i]);
            if (uninstallKey != null) {
                string uninstallCommand = uninstallKey.GetValue("UninstallString").ToString();
                // Drops as many leading characters as "rundll32.exe" has, leaving only the
                // arguments: "rundll32.exe x.dll,Entry" becomes " x.dll,Entry".
                _uninstallCmd = uninstallCommand.Substring(RUN_32_DLL_EXECUTABLE.Length);
                break;
            }
        }

        // Setting the flag raises a property change that the version-check view's command reads; a
        // failed search raises Changed instead.
        if (uninstallKey != null) {
            DisallowedVersionFound = true;
        } else {
            RaiseChanged();
        }
    }

    protected virtual void RaiseChanged ()
    {
        if (Changed != null) {
            Changed(this, new EventArgs());
        }
    }

    public void Uninstall ()
    {
        // While this is true, the view's uninstall command cannot execute, so a second uninstall
        // cannot start.
        IsUninstalling = true;

        try {
            ProcessStartInfo psi = new ProcessStartInfo(RUN_32_DLL_EXECUTABLE, _uninstallCmd);
            psi.CreateNoWindow = true;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;

            Process uninstallerProcess = Process.Start(psi);

            if (uninstallerProcess == null) {
                throw new NullReferenceException();
            }

            // Reading all output before WaitForExit keeps the child process from blocking on a
            // full output pipe.
            uninstallerProcess.StandardOutput.ReadToEnd();

            uninstallerProcess.WaitForExit();
        }
        finally {
            // The flag is reset even on failure, but an exception still propagates and skips the
            // recheck below.
            IsUninstalling = false;
        }

        CheckForOldVersion();
    }

    private RegistryKey FindUninstaller (string uninstallName)
    {
        // Reads the current user's hive, whatever the variable name suggests.
        RegistryKey localMachineKey = Registry.CurrentUser.OpenSubKey(UninstallKey);

        RegistryKey uninstaller = null;
        bool stopSearch = false;

        if (localMachineKey != null) {
            string[] subKeys = localMachineKey.GetSubKeyNames();

            foreach (string subKey in subKeys) {
                RegistryKey currentSubKey = localMachineKey.OpenSubKey(
                    subKey,
                    RegistryKeyPermissionCheck.ReadWriteSubTree,
                    RegistryRights.ReadKey | RegistryRights.SetValue);

                if (currentSubKey == null) {
                    continue;
                }

                string[] currentValueNames = currentSubKey.GetValueNames();

                // Only a value named exactly DisplayName is compared, and its content must equal
                // the sought name exactly.
                foreach (string currentValueName in currentValueNames.Where(name => name.Equals(DisplayNameKey))) {
                    bool isKeyFound = currentSubKey.GetValue(currentValueName).Equals(uninstallName);

                    if (isKeyFound) {
                        uninstaller = currentSubKey;
                        break;
                    }
                }

                if (stopSearch) {
                    break;
                }
            }
        }

        return uninstaller;
    }
}
