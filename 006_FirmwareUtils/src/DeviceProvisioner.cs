/*
 * Provisions and flashes devices by running external command-line tools and matching their text
 * output, and finds devices through services from DiscoveryServiceFactory. Almost every device
 * command goes through ExecuteCommandAndConfirmExit or its async twin: it puts a --tcp or --serial
 * option in front, chosen by ComposeTcpConnectionString, and runs the tool up to three times while
 * the output still reports a sending status. The flash sequence erases, sends several commands,
 * checks a read-back, then starts the bootloader, stopping at the first failed step. Synchronous
 * and asynchronous variants mirror each other step for step, and thisLock is shared state used
 * only around retry logging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Stateless apart from the static fields below, so every method can be called from any thread
/// without setup.
/// </summary>
public static class DeviceProvisioner
{
    /// <summary>
    /// Default bootloader firmware file name
    /// </summary>
    public const string BootloaderFilePath = "\"\\\\10.8.8.22\\project\\Common\\Control System\\SystemsTest\\ConfigFiles\\bootloader_3585.s37\"";

    /// <summary>
    /// Default key file path
    /// </summary>
    public const string KeyFilePath = "\"\\\\10.8.8.22\\project\\Common\\Control System\\SystemsTest\\ConfigFiles\\oblania_key_file.txt\"";

    /// <summary>
    /// Default PHY configuration file
    /// </summary>
    public const string PhyConfigFilePath = "\"\\\\10.8.8.22\\project\\Common\\Control System\\SystemsTest\\ConfigFiles\\phy_config.txt\"";

    public static ulong PrimaryId = 3781220685790822;
    public static ulong SecondaryId = 3781220682501454;

    /// <summary>
    /// Held only while the retry message is written, so log lines from concurrent async commands
    /// are written one at a time.
    /// </summary>
    static Object thisLock = new Object();

    /// <summary>
    /// Runs up to six discovery passes and merges their results by serial number. With deviceIds it
    /// keeps only requested serials and stops early once the count found equals the count
    /// requested. Without deviceIds all six passes always run.
    /// </summary>
    public static async Task<IEnumerable<DeviceInfo>> QueryDevicesAsync(string tcpConnectionString, string udpConnectionString, IEnumerable<string> deviceIds = null)
    {
        List<DeviceInfo> allKetras = new List<DeviceInfo> { };

        Console.WriteLine($"Searching for Ketras...");
        int maxTries = 6;

        for (int counter = 0; counter < maxTries; counter++)
        {
            // A new service is created on each pass, and the wait value 42 is passed through
            // unchanged.
            var newKetras = await DiscoveryServiceFactory.CreateService().QueryRecordsAsync(tcpConnectionString, udpConnectionString, 42);

            IEnumerable<DeviceInfo> ketrasToAdd;

            if (deviceIds != null)
            {
                // only requested Ketras that aren't listed yet
                ketrasToAdd = newKetras.Where(oblania => deviceIds.Any(deviceId => deviceId == oblania.SerialNumber)
                                                       && !allKetras.Any(existingOblania => existingOblania.SerialNumber == oblania.SerialNumber))
                                       .ToList();
            }
            else
            {
                // make sure we don't list the same Oblania twice
                ketrasToAdd = newKetras.Where(oblania => !allKetras.Any(existingOblania => existingOblania.SerialNumber == oblania.SerialNumber));
            }

            // ToList runs the lazy Where while allKetras still holds the previous list, so a
            // serial seen in an earlier pass is not added twice.
            allKetras = allKetras.Concat(ketrasToAdd).ToList();

            // if all of the requested ketras are found, finish here
            if (deviceIds != null)
            {
                Console.WriteLine(StringTable.newdokvyti(15112) + allKetras.Count() + StringTable.newdokvyti(15119) + deviceIds.Count());

                // Example: requested {A, B}, and the first pass finds only A, so 1 != 2 and B is
                // logged as missing. A later pass adds B, giving 2 == 2, and the loop breaks.
                if (deviceIds.Count() == allKetras.Count())
                {
                    break;
                }

                Console.WriteLine($"Some Ketras are missing: {string.Join(",", deviceIds.Except(allKetras.Select(oblania
                    => oblania.SerialNumber)))}");
            }
        }

        // After six passes this can hold fewer devices than requested; no exception is raised.
        return allKetras;
    }

    public static Task<IEnumerable<DeviceInfo>> ScanDevicesAsync(string tcpConnectionString, string udpConnectionString, ulong waitTimeMs)
    {
        return DiscoveryServiceFactory.CreateService().QueryRecordsAsync(tcpConnectionString, udpConnectionString, waitTimeMs);
    }

    public static IEnumerable<DeviceInfo> GetKetrasList(string tcpConnectionString, string udpConnectionString, ulong waitTimeMs)
    {
        // ToList forces the whole query to run before the method returns.
        return DiscoveryServiceFactory.CreateService().QueryRecords(tcpConnectionString, udpConnectionString, waitTimeMs).ToList();
    }

    public static async Task<IEnumerable<DeviceInfo>> GetAllAvailableKetrasAsync()
    {
        var scanner = DiscoveryServiceFactory.CreateService();
        // One query per IPv4 broadcast address from AllIpsInSubnet, each with an empty UDP string
        // and zero wait; all are started before any is awaited.
        List<Task<IEnumerable<DeviceInfo>>> tasksList = AllIpsInSubnet().Select(address => scanner.QueryRecordsAsync(address, "", 0)).ToList();

        // If any query faults, awaiting WhenAll rethrows, so the Result reads below only run when
        // every task has finished successfully.
        await Task.WhenAll(tasksList);

        var allKetrasList = new List<DeviceInfo>();

        foreach (var task in tasksList)
        {
            // Results from all interfaces are appended without removing duplicates.
            allKetrasList.AddRange(task.Result);
        }

        return allKetrasList;
    }

    /// <summary>
    /// Runs a tool and parses its output for a device id and serial number. When no device id is
    /// found it returns the default value if noErrorOnFail is set; otherwise it throws.
    /// </summary>
    public static DeviceInfo GetOblania(string tcpConnectionString, bool noErrorOnFail = false)
    {
        // Run process with arguments
        DeviceInfo oblania = default(DeviceInfo);
        Process process = new Process();
        process.StartInfo.FileName = StringTable.newdokvyti(16338);
        process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.UseShellExecute = false;
        process.StartInfo.RedirectStandardOutput = true;

        string argument = ComposeTcpConnectionString(tcpConnectionString);
        process.StartInfo.CreateNoWindow = true;
        process.StartInfo.Arguments = argument;
        // Standard output is read to the end before waiting, so a full output pipe cannot block
        // the child while this thread waits for it to exit.
        process.Start();

        // Read output from process
        string output = process.StandardOutput.ReadToEnd();

        process.WaitForExit(20000);

        // The captured id is parsed as hexadecimal; for example "(1A)" gives 26, and a non-hex
        // capture makes ulong.Parse throw.
        Match m = Regex.Match(output, @"found Oblania with deviceid \((.+)\)");

        if (m.Success)
        {
            oblania.UniqueId = ulong.Parse(m.Groups[1].ToString(), System.Globalization.NumberStyles.HexNumber);
            oblania.Connection = tcpConnectionString;

            Match m2 = Regex.Match(output, @"Serial Number is \((.+)\)");

            if (!m2.Success)
            {
                // Found id but no serial throws even when noErrorOnFail is true.
                throw new Exception("No Serial Number was found on a Oblania found with deviceid " + tcpConnectionString);
            }
            oblania.SerialNumber = m2.Groups[1].ToString();

        }else  
        {
            if (noErrorOnFail)
            {
                return default(DeviceInfo);
            }
            // otherwise, throw an exception
            throw new Exception("No Ketras Found");
        }

        return oblania;
    }

    public static void UpgradeBootLoader(string tcpConnectionString)
    {
        // The byte list is passed to the tool verbatim.
        var argument = ComposeTcpConnectionString(tcpConnectionString) + @" --write-aon {0xF0, 0x32535900010E95, 0x0B, 0xF2}";
        // Runs the process directly, without the retry wrapper, and ignores its output.
        ExecuteFtdiProcess(StringTable.newdokvyti(16338), argument);
    }

    public static void SendConfigCommand(string tcpConnectionString)
    {
        var argument = ComposeTcpConnectionString(tcpConnectionString) + @" --write-aon {0xF0, 0x32535900000284, 0x01, 0xF2}";
        ExecuteFtdiProcess(StringTable.newdokvyti(16338), argument);
    }

    /// <summary>
    /// Fixed order: bootloader write, 1 s pause, config write, 2 s pause. Neither step's result is
    /// returned.
    /// </summary>
    public static void SendBootloaderSequence(string tcpConnectionString)
    {
        UpgradeBootLoader(tcpConnectionString);
        System.Threading.Thread.Sleep(1000);
        SendConfigCommand(tcpConnectionString);
        System.Threading.Thread.Sleep(2000);
    }

    /// <summary>
    /// The erase result is ignored. Each later step short-circuits, so the first failure returns
    /// false and the remaining commands are not run. keyFilePath is passed as given (the default
    /// constants already carry quotes), while targetS37Path is wrapped in quotes here.
    /// </summary>
    public static bool ValidateFlashSetup(string tcpConnectionString, string targetS37Path, string keyFilePath = BootloaderFilePath, string registerKeyPath = KeyFilePath, string phyConfigFile = "")
    {
        // erase the aon
        ExecuteCommand(tcpConnectionString, @"--erase-aon");

        if (ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(16047))
            && ExecuteCommand(tcpConnectionString, keyFilePath)
            && ExecuteCommand(tcpConnectionString, $"\"{targetS37Path}\"")
            && ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(16059) + registerKeyPath))
             {
                // An empty phyConfigFile skips this step. A non-empty one also makes ReadCheck
                // expect the phy markers in the output.
                if(phyConfigFile == "" || ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(16059) + phyConfigFile))
                {
                    if(ReadCheck(tcpConnectionString, phyConfigFile != "") && ExecuteCommand(tcpConnectionString, @"--start-bootloader " + @"--write-aon-byte 0")){

                        // A one-second pause follows a successful bootloader start before the
                        // method returns true.
                        System.Threading.Thread.Sleep(1000);
                        return true;
                    }
                }
                
            }

        return false;
    }

    public static bool ExecuteCommandWithErrorHandling(string tcpConnectionString, string commandToExecute)
    {
        // Puts a fixed option from the string table in front of the caller's command, then runs it
        // with the usual retries.
        return ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(15685) + commandToExecute);
    }

    /// <summary>
    /// Same steps, order and short-circuiting as ValidateFlashSetup, with awaited commands and
    /// Task.Delay in place of blocking calls.
    /// </summary>
    public static async Task<bool> ValidateFlashSetupAsync(string tcpConnectionString, string targetS37Path, string keyFilePath = BootloaderFilePath, string registerKeyPath = KeyFilePath, string phyConfigFile = "")
    {
        // erase the aon
        await ExecuteCommandAsync(tcpConnectionString, @"--erase-aon");

        if (await ExecuteCommandAsync(tcpConnectionString, StringTable.newdokvyti(16047))
            && await ExecuteCommandAsync(tcpConnectionString, keyFilePath)
            && await ExecuteCommandAsync(tcpConnectionString, $"\"{targetS37Path}\"")
            && await ExecuteCommandAsync(tcpConnectionString, StringTable.newdokvyti(16059) + registerKeyPath))
             {
                if(phyConfigFile == "" || await ExecuteCommandAsync(tcpConnectionString, StringTable.newdokvyti(16059) + phyConfigFile))
                {
                    if(await ReadCheckAsync(tcpConnectionString, phyConfigFile != "") && await ExecuteCommandAsync(tcpConnectionString, @"--start-bootloader " + @"--write-aon-byte 0")){

                        await Task.Delay(1000);
                        return true;
                    }
                }
                
            }

        return false;
    }

    /// <summary>
    /// Only writes the image and restarts the bootloader; there is no erase and no key or config
    /// step.
    /// </summary>
    public static async Task<bool> LoadFromS37AfterAppCrashAsync(string tcpConnectionString, string targetS37Path, string keyFilePath = BootloaderFilePath, string registerKeyPath = KeyFilePath, string phyConfigFile = "")
    {
        if (await ExecuteCommandAsync(tcpConnectionString, $"\"{targetS37Path}\"")
            && await ExecuteCommandAsync(tcpConnectionString, @"--start-bootloader " + @"--write-aon-byte 0"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The read-back runs once, without the status retry loop, and its output is judged by
    /// CheckOutput.
    /// </summary>
    static bool ReadCheck(string tcpConnectionString, bool expectPhyConfig)
    {
        string output = ExecuteFtdiProcess(StringTable.newdokvyti(15710), ComposeTcpConnectionString(tcpConnectionString) + StringTable.newdokvyti(15725));
        return CheckOutput(output, expectPhyConfig);
    }

    static async Task<bool> ReadCheckAsync(string tcpConnectionString, bool expectPhyConfig)
    {
        string output = await ExecuteFtdiProcessAsync(StringTable.newdokvyti(15710), ComposeTcpConnectionString(tcpConnectionString) + StringTable.newdokvyti(15725));
        return CheckOutput(output, expectPhyConfig);
    }

    /// <summary>
    /// Picks one pair of markers by expectPhyConfig, and both markers of that pair must appear. A
    /// further common marker is also required; without it the result is false whatever the pair
    /// matched.
    /// </summary>
    static bool CheckOutput(string output, bool expectPhyConfig)
    {
        bool result = expectPhyConfig
            ? output.Contains(StringTable.newdokvyti(15843)) && output.Contains(StringTable.newdokvyti(15789))
            : output.Contains(StringTable.newdokvyti(15743)) && output.Contains(StringTable.newdokvyti(15673));

        if (output.Contains(StringTable.newdokvyti(15447)))
        {
            return result;
        }

        return false;
    }

    /// <summary>
    /// True only if the restart command finished without a status line within three attempts.
    /// </summary>
    public static bool RestartOblaniaBootloader(string connectionString)
    {
        if (ExecuteCommand(connectionString, @"--start-bootloader " + @"--write-aon-byte 0"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Both results are discarded, so a failed erase goes unreported to the caller.
    /// </summary>
    public static void EraseApplication(string tcpConnectionString)
    {
        ExecuteCommand(tcpConnectionString, @"--erase-aon");
        ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(15369));
    }

    public static void EraseAndPrepare(string tcpConnectionString)
    {
        ExecuteCommand(tcpConnectionString, @"--erase-aon");
        ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(16047));
    }

    /// <summary>
    /// Readiness means the fixed command finished without a status line within its three attempts.
    /// </summary>
    public static bool CheckReady(string tcpConnectionString)
    {
        if (ExecuteCommand(tcpConnectionString, StringTable.newdokvyti(15361)))
        {
            return true;
        }

        return false;
    }

    public static async Task<bool> CheckReadyAsync(string tcpConnectionString)
    {
        if (await ExecuteCommandAsync(tcpConnectionString, StringTable.newdokvyti(15361)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Waits at most 20 s for the tool. Any exception from starting or waiting is replaced by a
    /// generic one, and the original is discarded.
    /// </summary>
    public static void LaunchTool()
    {
        try
        {
            Process process = new Process();
            process.StartInfo.FileName = StringTable.newdokvyti(15710);
            process.StartInfo.Arguments = StringTable.newdokvyti(12546);
            process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.WaitForExit(20000);
        }
        catch
        {
            throw new Exception(StringTable.newdokvyti(15376));
        }
    }

    /// <summary>
    /// ExecuteCommand and ExecuteUtilityCommand differ only in which executable they run.
    /// </summary>
    static bool ExecuteCommand(string connectionString, string argument)
    {
        return ExecuteCommandAndConfirmExit(StringTable.newdokvyti(15710), connectionString, argument);
    }

    static bool ExecuteUtilityCommand(string connectionString, string argument)
    {
        return ExecuteCommandAndConfirmExit(StringTable.newdokvyti(16338), connectionString, argument);
    }

    static Task<bool> ExecuteCommandAsync(string connectionString, string argument)
    {
        return ExecuteCommandAndConfirmExitAsync(StringTable.newdokvyti(15710), connectionString, argument);
    }

    static Task<bool> ExecuteUtilityCommandAsync(string connectionString, string argument)
    {
        return ExecuteCommandAndConfirmExitAsync(StringTable.newdokvyti(16338), connectionString, argument);
    }

    /// <summary>
    /// Output containing the status line counts as a failed attempt: it is logged, then the code
    /// waits 1 s and retries. No status line counts as success. Example: a status line on attempts
    /// one and two but not three gives true; a status line on all three gives false. This async
    /// version also echoes each full output to the console.
    /// </summary>
    static async Task<bool> ExecuteCommandAndConfirmExitAsync(string processName, string connectionString, string argument)
    {
        // The prefix is added once, before the loop, so retries reuse the same argument.
        argument = ComposeTcpConnectionString(connectionString) + " " + argument;

        for (int i = 0; i < 3; i++)
        {
            string output = await ExecuteFtdiProcessAsync(processName, argument);

            Console.WriteLine(output);

            Match match = Regex.Match(output, @"STATUS OF SENDING COMMAND: \((\d+)\)");

            if (match.Success)
            {
                lock (thisLock)
                {
                    Console.WriteLine(processName + StringTable.newdokvyti(15492) + argument + StringTable.newdokvyti(15531) + match.Groups[1].ToString());
                }

                // try command again
                await Task.Delay(1000);
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Blocking twin of the async method; it does not echo the full tool output.
    /// </summary>
    static bool ExecuteCommandAndConfirmExit(string processName, string connectionString, string argument)
    {
        argument = ComposeTcpConnectionString(connectionString) + " " + argument;

        for (int i = 0; i < 3; i++)
        {
            string output = ExecuteFtdiProcess(processName, argument);

            Match match = Regex.Match(output, @"STATUS OF SENDING COMMAND: \((\d+)\)");

            if (match.Success)
            {
                lock (thisLock)
                {
                    Console.WriteLine(processName + StringTable.newdokvyti(15492) + argument + StringTable.newdokvyti(15531) + match.Groups[1].ToString());
                }

                Thread.Sleep(1000);
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    static string ExecuteFtdiProcess(string processName, string argument)
    {
        return ProcessRunner.RunAndReadOutput(processName, argument);
    }

    static async Task<string> ExecuteFtdiProcessAsync(string processName, string argument)
    {
        // All process launching and output capture is left to ProcessRunner.
        return await ProcessRunner.RunAndReadOutputAsync(processName, argument);
    }

    /// <summary>
    /// Any string with three dots in order, such as "a.b.c.d", gets "--tcp". Anything else, such as
    /// "COM3", gets "--serial".
    /// </summary>
    static string ComposeTcpConnectionString(string connectionString)
    {
        if (Regex.Match(connectionString, @"(\.).*(\.).*(\.)").Success)
        {
            connectionString = "--tcp" + " " + connectionString;
        }
        else
        {
            connectionString = "--serial" + " " + connectionString;
        }

        return connectionString;
    }

    /// <summary>
    /// Lazily yields a broadcast address for each IPv4 unicast address on interfaces that are up
    /// and not loopback.
    /// </summary>
    static IEnumerable<string> AllIpsInSubnet()
    {
        NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

        foreach (var netInterface in networkInterfaces)
        {
            if (netInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback
            || netInterface.OperationalStatus != OperationalStatus.Up)
            {
                continue;
            }

            UnicastIPAddressInformationCollection unicastIPInfo = netInterface.GetIPProperties().UnicastAddresses;

            foreach (var ip in unicastIPInfo)
            {
                if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    byte[] ipAdressBytes = ip.Address.GetAddressBytes();
                    byte[] subnetMaskBytes = ip.IPv4Mask.GetAddressBytes();

                    byte[] broadcastAddress = new byte[ipAdressBytes.Length];
                    for (int i = 0; i < broadcastAddress.Length; i++)
                    {
                        // Each byte ORs the address with the inverted mask. A mask byte of 255
                        // keeps the host byte, and a mask byte of 0 with host byte 20 gives 20 |
                        // 255 = 255.
                        broadcastAddress[i] = (byte)(ipAdressBytes[i] | ~subnetMaskBytes[i]);
                    }

                    yield return new IPAddress(broadcastAddress).ToString();
                }
            }
        }
    }
}
