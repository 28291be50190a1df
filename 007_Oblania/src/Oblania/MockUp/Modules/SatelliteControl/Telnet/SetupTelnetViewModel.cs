/*
 * Backs a settings screen that turns Telnet support on or off for a SatelliteCloud and exports the
 * location's lighting commands as CSV files in a Telnet or Belridor layout. LoadFromCloud must run
 * first: it stores the cloud that the toggle, the button state and the export prompts read, and
 * fills the username, password and port fields, whose setters validate input and recompute whether
 * enabling is allowed. The enable command flips the cloud's flag, pushes it through the network
 * service, restores the flag on failure and broadcasts the cloud. The export command prompts the
 * user and picks a target file. It then feeds one batch of group commands and one
 * name-deduplicated batch per scene through ProcessWritingChunk, which buffers entries in shared
 * fields, writes a numbered file whenever the next batch would pass the line limit, and empties
 * the buffer on a final flush.
 */
using System;
using System.Collections.Generic;
using Oblania.Data.Services;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using System.Threading.Tasks;
using Oblania.MockUp.Common;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections;
using System.IO;
using Oblania.Data.Entities;
using Microsoft.Win32;

namespace Oblania.MockUp.Modules.SatelliteControl.Telnet
{
    public partial class SetupTelnetViewModel : GalaSoft.MvvmLight.ViewModelBase, IViewModel
    {
        #region Private Fields

        IPersistenceService _SvcData;
        IDialogService2 _MB;
        private readonly IMessenger _Messenger;
        Location _LE;
        public ICommand EnableTelnetSupportCommand { get { return _EnableTelnetSupportCommand; } }
        private readonly ICommand _EnableTelnetSupportCommand;
        public ICommand ExportTelnetCommandListCommand { get { return _ExportTelnetCommandListCommand; } }
        private readonly ICommand _ExportTelnetCommandListCommand;
        private ObservableCollection<String> _AvailableExportFormats;
        private string _CurrentExportFormat;
        private ExportFormats _CurrentExportFormatType;
        private string _TelnetSupportState;
        /// <summary>
        /// Set by LoadFromCloud and read without a null check by the toggle, the enable check and
        /// the export prompts, so LoadFromCloud must run before any of them.
        /// </summary>
        private SatelliteCloud _SatelliteCloud;
        private string _TelnetEnableDisableButtonCaption;
        private string _Username;
        private string _Password;
        private string _Port;
        private bool _TelnetSupportMayBeEnabled;
        /// <summary>
        /// One overlay instance serves both the toggle and the export; each path ends its wait
        /// overlay before showing a result dialog.
        /// </summary>
        private OverlayService _Overlay;
        /// <summary>
        /// Path chosen in the save dialog; the first file is written here, and later files get a
        /// "(n)" suffix before the extension.
        /// </summary>
        private string _SaveToSelectedFile;
        /// <summary>
        /// Number of files written in the current export; it also supplies the suffix for the next
        /// file name.
        /// </summary>
        private int _FileCount;
        /// <summary>
        /// Number of entries held in _BunchOfOpcodes for the file that is still open, kept in step
        /// with the buffer by ProcessWritingChunk.
        /// </summary>
        private int _CurrentOpcodeCount;
        /// <summary>
        /// Lines per file that are not commands; it is set per format at the start of each export
        /// and subtracted from the line limit.
        /// </summary>
        private int _REDCommandsCount;
        private string _ExportFileMaxLines = DefaultFileMaxlength;
        private string _ExportCommandNameMaxLength = DefaultCommandNameMaxlength;
        /// <summary>
        /// Entries waiting to go into the current output file; it is cleared after each file is
        /// written and replaced by a sorted copy before writing.
        /// </summary>
        private List<CommandEntry> _BunchOfOpcodes = new List<CommandEntry>();

        #endregion

        AppContext _SAP;

        #region Public Constructors and Methods

        public SetupTelnetViewModel(
            IMessenger iMessenger,
            IDialogService2 messageBox,
            AppContext sap,
            Location le,
            IPersistenceService svc
            )
        {
            // Maps the three motion opcode types to their display labels.
            _OpcodeParsingDictionary = new Dictionary<DmxDefinitions.OpcodeType, string>()
            {
                { DmxDefinitions.OpcodeType.kOpcodeType_IncreaseMb, OpcodeShow },
                { DmxDefinitions.OpcodeType.kOpcodeType_DecreaseMb, OpcodeHide },
                { DmxDefinitions.OpcodeType.kOpcodeType_StopMb, OpcodeStop }
            };


            // Named parameter values keyed by the opcode label constants.
            _ParamData = new Dictionary<string, UInt16>()
            {  {OpcodeOff,  0},
                                                  #region Intensity Map
                                            {OpcodeMinIntensity,  655},
                                            {OpcodeMaxIntensity,  65535}
                                #endregion
            };

            _SvcData = svc;
            _MB = messageBox;
            _Messenger = iMessenger;
            _SAP = sap;
            _LE = le;
            // Wire Up Commands
            _ExportTelnetCommandListCommand = new RelayCommand(
                            p =>
                            {
                                // Runs the prompts and the file dialog; the export itself starts
                                // only if the user confirms every step.
                                Task_SetState();
                            });
            _EnableTelnetSupportCommand = new RelayCommand(
                            p =>
                            {
                                Task_EnableDisableTelnetSupport();
                            });
            _Overlay = new OverlayService();

            var arr = Enum.GetNames(typeof(ExportFormats));
            // Names are sorted alphabetically for the picker, so Belridor is listed before Telnet.
            AvailableExportFormats = new ObservableCollection<String>(arr.OrderBy(e => e));


            // Going through the property setter also sets _CurrentExportFormatType, which the
            // writers read.
            CurrentExportFormat = Enum.GetName(typeof(ExportFormats), ExportFormats.Belridor);
        }

        /// <summary>
        /// Completes at once without doing any work.
        /// </summary>
        public async Task NoOpAsync()
        {

        }

        public void LoadFromCloud(SatelliteCloud sc)
        {
            // Assigned before Username and Password because their setters call the enable check,
            // which reads this cloud.
            _SatelliteCloud = sc;

            // Blank or null values become "" because the Username and Password setters call Trim
            // on the value.
            Username = string.IsNullOrWhiteSpace(sc.TelnetUsername) ? "" : sc.TelnetUsername;
            Password = string.IsNullOrWhiteSpace(sc.TelnetPassword) ? "" : sc.TelnetPassword;
            // A stored port of zero or less falls back to 23.
            Port = sc.TelnetPort > 0 ? sc.TelnetPort.ToString() : "23";
            // Refreshes the captions and broadcasts the newly loaded cloud.
            Task_UpdateTelnetSupportState();



        }
        private void Task_UpdateTelnetSupportState()
        {
            // The caption names the opposite action: an enabled cloud shows "Disable Telnet".
            if (_SatelliteCloud.TelnetEnabled)
            {
                TelnetSupportState = "Telnet is Enabled:";
                TelnetEnableDisableButtonCaption = "Disable Telnet";
            }
            else
            {
                TelnetSupportState = "Telnet is Disabled:";
                TelnetEnableDisableButtonCaption = "Enable Telnet";
            }
            // Sent after every state refresh, whether the toggle worked or not, so listeners
            // always get the current cloud object.
            _Messenger.Send(new MessageDefinitions.SatelliteCloudMessage { Cloud = _SatelliteCloud });
        }
        private void Task_VerifyTelnetSupportCanBeEnabled()
        {
            // Blank credentials block only enabling; while Telnet is on, the button stays
            // available so it can be turned off.
            if (!_SatelliteCloud.TelnetEnabled)
            {
                if (string.IsNullOrWhiteSpace(_Username) || string.IsNullOrWhiteSpace(_Password))
                {
                    TelnetSupportMayBeEnabled = false;
                    return;
                }
            }
            TelnetSupportMayBeEnabled = true;
        }
        public bool TelnetSupportMayBeEnabled { get { return _TelnetSupportMayBeEnabled; } set { _TelnetSupportMayBeEnabled = value; RaisePropertyChanged(() => TelnetSupportMayBeEnabled); } }
        public string CurrentExportFormat
        {
            get
            {
                return _CurrentExportFormat;
            }
            set
            {
                _CurrentExportFormat = value;
                // Enum.Parse throws on a name that is not an ExportFormats member; the picker
                // offers only valid names.
                _CurrentExportFormatType = (ExportFormats)Enum.Parse(typeof(ExportFormats), value);
                RaisePropertyChanged(() => CurrentExportFormat);
            }
        }
        public ObservableCollection<String> AvailableExportFormats { get { return _AvailableExportFormats; } set { _AvailableExportFormats = value; RaisePropertyChanged(() => AvailableExportFormats); } }
        /// <summary>
        /// Trimming happens before the enable check, so "  " counts as blank and disables the
        /// button.
        /// </summary>
        public string Username { get { return _Username; } set { _Username = value.Trim(); Task_VerifyTelnetSupportCanBeEnabled(); RaisePropertyChanged(() => Username); } }
        public string Password { get { return _Password; } set { _Password = value.Trim(); Task_VerifyTelnetSupportCanBeEnabled(); RaisePropertyChanged(() => Password); } }
        public string Port
        {
            get
            {
                return _Port;
            }
            set
            {
                int port;
                // Anything that is not a positive integer resets to 23: "abc" or "0" gives "23",
                // while "8023" is kept.
                if (int.TryParse(value, out port) && port > 0)
                {
                    _Port = value;
                }
                else
                {
                    _Port = "23";
                }

                RaisePropertyChanged(() => Port);
            }
        }
        public string ExportFileMaxLines
        {
            get
            {
                return _ExportFileMaxLines;
            }
            set
            {
                int numLines;
                // Non-numeric or non-positive input resets to 1500, so later parsing always gets a
                // positive limit.
                if (int.TryParse(value, out numLines) && numLines > 0)
                {
                    _ExportFileMaxLines = value;
                }
                else
                {
                    _ExportFileMaxLines = DefaultFileMaxlength;
                }
                RaisePropertyChanged(() => ExportFileMaxLines);
            }
        }
        public string ExportCommandNameMaxLength
        {
            get
            {
                return _ExportCommandNameMaxLength;
            }
            set
            {
                int numLength;
                // Non-numeric or non-positive input resets to 50, so the name-length check always
                // has a positive limit.
                if (int.TryParse(value, out numLength) && numLength > 0)
                {
                    _ExportCommandNameMaxLength = value;
                }
                else
                {
                    _ExportCommandNameMaxLength = DefaultCommandNameMaxlength;
                }
                RaisePropertyChanged(() => ExportCommandNameMaxLength);
            }
        }

        public string TelnetEnableDisableButtonCaption
        {
            get
            {
                return _TelnetEnableDisableButtonCaption;
            }
            set
            {
                _TelnetEnableDisableButtonCaption = value;
                RaisePropertyChanged(() => TelnetEnableDisableButtonCaption);
            }
        }
        public string TelnetSupportState
        {
            get
            {
                return _TelnetSupportState;
            }
            set
            {
                _TelnetSupportState = value;
                RaisePropertyChanged(() => TelnetSupportState);
            }
        }
        #endregion

        #region Defaults
        UInt16 _hubTelnetPort = 21930;
        #endregion

        /// <summary>
        /// One exported row: Name goes into the command-name column, Command holds the hex data
        /// text, and Direction is written by name in Belridor rows.
        /// </summary>
        class CommandEntry
        {
            public enum CommandDirection { To, From, Both }
            public string Name;
            public string Command;
            public CommandDirection Direction;
            public CommandEntry() { }
            /// <summary>
            /// Gives "Name,Command", for example "Lobby-Evening,0A 0B".
            /// </summary>
            public override string ToString()
            {
                return Name + "," + Command;
            }

        }
        /// <summary>
        /// Treats entries as equal when their names match under case-insensitive current-culture
        /// comparison, so "Lobby-Up" and "lobby-up" collapse into one.
        /// </summary>
        class CommandEntryComparer : EqualityComparer<CommandEntry>
        {
            public override bool Equals(CommandEntry c1, CommandEntry c2)
            {
                try
                {

                    // A null entry or name raises an exception here, which is logged to the
                    // console and rethrown.
                    return c1.Name.Equals(c2.Name, StringComparison.CurrentCultureIgnoreCase);
                }
                catch (Exception err)
                {
                    Console.WriteLine(c1.Name, c2.Name);
                    throw err;
                }
            }
            public override int GetHashCode(CommandEntry c)
            {
                // Returns the comparer's own hash, which is the same for every entry, so a set
                // using this comparer decides matches by Name alone.
                return base.GetHashCode();
            }
        }

        #region Opcodes

        readonly Dictionary<DmxDefinitions.OpcodeType, String> _OpcodeParsingDictionary;

        readonly Dictionary<String, UInt16> _ParamData;

        public enum ExportFormats { Telnet, Belridor };
        private const string ComandNameSeperator = "-";
        private const string ASCIIStringDelimiter = ",";
        /// <summary>
        /// Starts the Belridor command-set name and the suggested file name.
        /// </summary>
        private const string ScenePrefix = "Oblania N4: ";
        private const string FixtureAddressPrefix = "*";
        private const string OpcodeOff = "Off";
        private const string OpcodeMinIntensity = "Min Intensity";
        private const string OpcodeMaxIntensity = "Max Intensity";
        private const string OpcodeShow = "Intensity Up";
        private const string OpcodeHide = "Intensity Down";
        private const string OpcodeStop = "Intensity Stop";
        private const string DefaultFileMaxlength = "1500";
        private const string DefaultCommandNameMaxlength = "50";

        #endregion
        #region Actions/Tasks


        /// <summary>
        /// Toggles Telnet on the cloud, sends the change to the hub through the network service and
        /// restores the flag if that call throws. The captions and the broadcast are refreshed
        /// afterwards in both cases.
        /// </summary>
        private async void Task_EnableDisableTelnetSupport()
        {
            var errorReport = "";
            try
            {
                // Flipped before the network call so that the cloud sent to UpdateTelnetSettings
                // already carries the new state.
                _SatelliteCloud.TelnetEnabled = !_SatelliteCloud.TelnetEnabled;

                var enabling = _SatelliteCloud.TelnetEnabled ? "Enabling" : "Disabling";
                // The wait overlay is ended on both the success and the catch path before any
                // error dialog appears.
                await _Overlay.ShowWaitOverlayAsync("Updating telnet support", enabling + " telnet support...");

                // Only enabling copies the screen's credentials and port onto the cloud; disabling
                // sends the stored values unchanged.
                if (_SatelliteCloud.TelnetEnabled)
                {
                    // Update the telnet* props if applicable
                    _SatelliteCloud.TelnetUsername = this.Username;
                    _SatelliteCloud.TelnetPassword = this.Password;
                    int port;
                    // The Port setter keeps only positive integer text, so this parse succeeds
                    // once LoadFromCloud has run; a port that was never set parses to 0.
                    int.TryParse(Port, out port);
                    _SatelliteCloud.TelnetPort = port;
                }
                else
                {
                    // With the flag now false, blank credentials make the button unavailable for
                    // turning Telnet back on.
                    Task_VerifyTelnetSupportCanBeEnabled();
                }
                await _SAP._Network.UpdateTelnetSettings(_SatelliteCloud, true);
                _Overlay.EndOperation();

            }
            catch (Exception exc)
            {
                _SvcData.CreateExceptionEvent(exc, _LE, "", null);
                errorReport = exc.Message;
                // Restores the flag to its value before the attempt so the captions and the
                // broadcast show the state that was in place.
                _SatelliteCloud.TelnetEnabled = !_SatelliteCloud.TelnetEnabled;

                _Overlay.EndOperation();
            }
            Task_UpdateTelnetSupportState();

            if (!string.IsNullOrEmpty(errorReport))
            {
                // After the restore the flag holds the old value, so the failed action is its
                // opposite: a failed enable leaves false and reads "Enable".
                var whatAction = _SatelliteCloud.TelnetEnabled ? "Disable" : "Enable";
                await _Overlay.ShowErrorAsync("Unable to " + whatAction + " Telnet Support", "The following error occurred.  Most likely the selected hub was not available on the network to which you're connected.", errorReport);
            }
        }
        /// <summary>
        /// Writes the buffered entries to one CSV file in the chosen format and returns false only
        /// when a name is over the length limit. In that case the file is still written, and the
        /// overlay is ended and an error listing the names is shown before returning.
        /// </summary>
        private async Task<bool> Task_WriteToFile(string saveTo, int fileNameCount)
        {
            var longNames = new List<string>();

            // Open the file
            using (StreamWriter sw = new StreamWriter(saveTo, false))
            {
                // The StreamWriter has already created or truncated the file, so with no location
                // an empty file is left and true is returned.
                if (_LE == null)
                {
                    return true;
                }
                var belridor_InitialJsonParameters = "";
                // Write the File contents            
                if (_CurrentExportFormatType == ExportFormats.Belridor)
                {
                    // Quotes inside the name are doubled for CSV. Example: title Lobby and
                    // fileNameCount 2 give "Oblania N4: Lobby (2)", while file 0 has no suffix.
                    belridor_InitialJsonParameters = "\"" + (ScenePrefix + _LE.Title + (fileNameCount != 0 ? " (" + fileNameCount.ToString() + ")" : "")).Replace("\"", "\"\"") + "\"";
                    // The Belridor header is four lines and the footer one, which matches the
                    // overhead of 5 used to size each file.
                    sw.WriteLine("Command Set,Data Format (ASCII or Hex),Terminator String");
                    sw.WriteLine(belridor_InitialJsonParameters + ",Hex,0D 0A");
                    sw.WriteLine("---End of Integration Command Set---");
                    sw.WriteLine("Command Set,Command Name,\"Command Direction (To 3rd Party = To, From 3rd Party = From, To & From 3rd Party = Both)\",Command Data");
                }
                else
                {
                    sw.WriteLine("Command Name,Command Data");
                }

                int maxLength;
                // The setter keeps this text a positive integer, so the parse always yields a
                // usable limit.
                int.TryParse(ExportCommandNameMaxLength, out maxLength);
                foreach (var item in _BunchOfOpcodes)
                {
                    // Over-long names are still written to the file; they are only collected for
                    // the report shown after it closes.
                    if (item.Name.Length > maxLength)
                    {
                        longNames.Add(item.Name);
                    }
                    var hexData = item.Command; // The hexstringified data
                    {
                        if (_CurrentExportFormatType == ExportFormats.Belridor)
                        {
                            // Every Belridor row repeats the quoted command-set name, and
                            // Direction is written by its enum name, such as To.
                            sw.WriteLine(String.Format("{0},\"{1}\",{2},{3}", belridor_InitialJsonParameters, item.Name, item.Direction, hexData));
                        }
                        else
                        {
                            // The plain layout has a single header and a single footer line, which
                            // matches the overhead of 2.
                            sw.WriteLine(String.Format("\"{0}\",{1}", item.Name, hexData));

                        }
                    }
                }

                if (_CurrentExportFormatType == ExportFormats.Belridor)
                {
                    sw.WriteLine("---End of Integration Command---");
                }
                else
                {
                    sw.WriteLine("---End of Command List---");
                }


            }

            // Checked after the using block, so the file is complete and closed before any dialog
            // appears.
            if (!longNames.Any())
            {
                return true;
            }

            // Ends the export's wait overlay here; callers that get false just return and do not
            // end it again.
            _Overlay.EndOperation();
            var listOfBadNames = "";
            foreach (var item in longNames)
            {
                // Each name is followed by ", ", so the list ends with a trailing separator.
                listOfBadNames = listOfBadNames + item + ", ";
            }


            await _Overlay.ShowErrorAsync("Maximum Command Name Length Exceeded",
                            "The following command names are over the " + ExportCommandNameMaxLength + " characters limit.",
                            "Edit names or change limit and re-export" + Environment.NewLine + listOfBadNames);
            return false;
        }

        /// <summary>
        /// Asks for confirmation, suggests a file name and starts the export. Any answer other than
        /// Acknowledged sends a FlagMessage and stops before the file dialog opens.
        /// </summary>
        private async void Task_SetState()
        {
            // The Telnet warning appears only while Telnet is off; the publish warning below
            // always appears.
            if (!_SatelliteCloud.TelnetEnabled)
            {
                var tkEnabled = _MB.PromptToUserWithYesNoDialogue("Telnet is not enabled", "The command set you're about to export won't be valid until Telnet has been enabled.", "You can export now, just make sure to enable Telnet before using these commands.", "Proceed", "Cancel");
                var rspEnabled = await tkEnabled;
                var answerEnabled = await rspEnabled.AwaitOperationAsync();

                if (answerEnabled != ConfirmationResult.Acknowledged)
                {
                    _Messenger.Send(new MessageDefinitions.FlagMessage());
                    return;
                }
            }

            // Asked on every export, since the command list depends on the installation as
            // published.
            var tkYN = _MB.PromptToUserWithYesNoDialogue("Have you published all changes?", "The command set you're about to export won't be valid until the installation has been published.", "You can export now, just make sure the installation has been published before using these commands." + Environment.NewLine + "IMPORTANT: any installation changes made after export may affect the command list.  You should export a fresh command list after making any changes to the installation.", "Proceed", "Cancel");
            var rspYN = await tkYN;
            var answerYN = await rspYN.AwaitOperationAsync();

            if (answerYN != ConfirmationResult.Acknowledged)
            {
                _Messenger.Send(new MessageDefinitions.FlagMessage());
                return;
            }

            var validFile = new SaveFileDialog();

            // Spaces become underscores, and then any invalid file-name character does too.
            // Example: title Lobby with format Belridor gives "Oblania_N4__Lobby_Belridor", with
            // the colon replaced.
            var skySaveAs = ScenePrefix + _LE.Title + "_" + CurrentExportFormat;
            skySaveAs = skySaveAs.Replace(' ', '_');

            foreach (var chr in System.IO.Path.GetInvalidFileNameChars())
            {
                skySaveAs = skySaveAs.Replace(chr, '_');
            }
            validFile.FileName = skySaveAs;

            validFile.DefaultExt = ".csv";
            validFile.Filter = "CSV Files (.csv)|*.csv";
            validFile.OverwritePrompt = true;
            validFile.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var result = validFile.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true continues; cancelling
            // leaves _SaveToSelectedFile as it was.
            if (result == true)
            {
                _SaveToSelectedFile = validFile.FileName;
                // This async void call returns at its first await; its failures are caught and
                // reported inside the method.
                Task_PerformExport();
            }

        }
        #endregion


        /// <summary>
        /// Gathers group commands first, then per-scene commands, and sends each batch through
        /// ProcessWritingChunk before a final flush. Any false result has already shown its own
        /// error, so the method just returns.
        /// </summary>
        private async void Task_PerformExport()
        {
            // With no location the method returns before any overlay or dialog appears.
            if (_LE == null)
            {
                return;
            }
            Exception failure = null;
            try
            {
                await _Overlay.ShowWaitOverlayAsync("Export in Progress", "Exporting your command set...");


                // Resets the shared buffer and counters so file numbering and splitting start
                // fresh for each export.
                _BunchOfOpcodes.Clear();
                _FileCount = 0;
                _CurrentOpcodeCount = 0;

                if (_CurrentExportFormatType == ExportFormats.Belridor)
                {
                    // Overhead lines per file that aren't commands: Belridor writes four header
                    // lines plus one end line, plain writes one header plus one end line.
                    _REDCommandsCount = 5;
                }
                else
                {
                    _REDCommandsCount = 2;
                }

                List<Group> listOfEverything = new List<Group>();
                listOfEverything.Add(_LE.RootGroup);
                // The root group comes first, followed by its descendants.
                listOfEverything.AddRange(_LE.RootGroup.Descendants);
                // CommandEntry does not override Equals or GetHashCode, so this set drops only
                // repeated references, not entries that share a name.
                var hashList = new HashSet<CommandEntry>();

                foreach (var group in listOfEverything.ToArray())
                {
                    // All group commands are collected into one batch before any writing, so they
                    // are split across files as a single batch.
                    hashList.UnionWith(WriteOutCommand(group.Name, group.LogicalAddress));
                }


                // A false result means a name was too long; that error has already been shown and
                // the overlay ended.
                var everythingGood = await ProcessWritingChunk(hashList);
                if (!everythingGood)
                {
                    return;
                }
                foreach (var scene in _LE.Scenes)
                {
                    var trailingStateOff = scene.SceneStates.Count();
                    // Normal scenes without states produce no commands and are skipped; ShowOnly
                    // scenes are skipped below, and any other type goes on to
                    // ReferrentialTransparency.
                    if (scene.SceneType == Scene.SceneTypes.Normal && trailingStateOff == 0)
                    {
                        continue;
                    }

                    if (scene.SceneType == Scene.SceneTypes.ShowOnly)
                    {
                        continue;
                    }

                    IEqualityComparer<CommandEntry> nameComparer;
                    nameComparer = new CommandEntryComparer();
                    // Within one scene, entries whose names match ignoring case are reduced to the
                    // first one added.
                    var secondList = new HashSet<CommandEntry>(nameComparer);
                    secondList.UnionWith(ReferrentialTransparency(scene));

                    everythingGood = await ProcessWritingChunk(secondList);
                    if (!everythingGood)
                    {
                        return;
                    }
                }

                {  // Flush file writer
                    // Writes whatever is still buffered as the last file; an empty buffer writes
                    // nothing.
                    everythingGood = await ProcessWritingChunk(null, true);
                }
                if (!everythingGood)
                {
                    return;
                }



                _Overlay.EndOperation();
                // Example: three files give "path plus 2 additional files have been created."
                // under the title "Export Complete (3 files)".
                var successError = _FileCount == 1
                    ? _SaveToSelectedFile + Environment.NewLine + "has been created."
                    : _SaveToSelectedFile + " plus " + (_FileCount - 1) + " additional files have been created.";

                await _Overlay.ShowSuccessAsync("Export Complete" + (_FileCount > 1 ? " (" + _FileCount + " files)" : ""), "Format: " + this.CurrentExportFormat, successError, null);
            }
            catch (Exception exc)
            {
                failure = exc;
                _SvcData.CreateExceptionEvent(exc, _LE, "", null);
            }

            // The overlay is ended here because the catch block only records and logs the failure.
            if (failure != null)
            {
                _Overlay.EndOperation();
                await _Overlay.ShowErrorAsync("Error During Export", "The following error occured during export, please contact Oblania Support for help.", failure.Message);
            }
        }
        /// <summary>
        /// Adds a batch to the shared buffer and writes a file each time the batch would push the
        /// current file past ExportFileMaxLines; entries that fit stay buffered for later batches.
        /// With flush set, it writes any remaining buffer as one file. It returns false as soon as
        /// a file reports an over-long name.
        /// </summary>
        private async Task<bool> ProcessWritingChunk(IEnumerable<CommandEntry> cmdList, bool flush = false)
        {
            // Flushing takes no new entries, so a batch passed together with flush is refused.
            if (flush && cmdList != null)
            {
                throw new ArgumentException("cmdList must be null when flush is true.");
            }
            int _count = 0;
            int maxLines;
            // The setter keeps this text a positive integer, so the parse yields the real limit.
            int.TryParse(ExportFileMaxLines, out maxLines);
            // Loops while flushing with buffered entries, or while the incoming batch would
            // overflow the current file. Example with maxLines 1500, the Belridor overhead of 5 and
            // 1400 buffered entries: a batch of 200 gives 1605, over 1500, so 95 entries top up
            // this file and the other 105 go on to the next check.
            while (flush && _BunchOfOpcodes.Any() || cmdList != null && (cmdList.Any() && _CurrentOpcodeCount + _REDCommandsCount + cmdList.Count() > maxLines))  // do until no more opcodes to write
            {
                // During a flush nothing new is taken; the loop only writes what is already
                // buffered.
                if (!flush)
                {
                    // Fills the file exactly to maxLines after subtracting the overhead lines and
                    // the entries already buffered; with nothing buffered, at least one entry is
                    // taken so each pass makes progress.
                    _count = Math.Max(_CurrentOpcodeCount == 0 ? 1 : 0, maxLines - _REDCommandsCount - _CurrentOpcodeCount);
                    // Continuing the example in the loop comment, the 105 left over then give
                    // 0+5+105=110, within 1500, so they are buffered and the count becomes 105.
                    // With a limit of 3 in Belridor each file gets one command.
                    _BunchOfOpcodes.AddRange(cmdList.Take(_count));
                    // The remainder is copied into a list so that later Any, Count and Skip calls
                    // work on fixed items.
                    cmdList = cmdList.Skip(_count).ToList();
                }


                // Sorting uses the default string comparison and orders entries only within each
                // file, not across files.
                _BunchOfOpcodes = _BunchOfOpcodes.OrderBy(e => e.Name).ToList();
                var updatedFileName = Path.GetDirectoryName(_SaveToSelectedFile);
                var fileName = Path.GetFileNameWithoutExtension(_SaveToSelectedFile);
                var ext = Path.GetExtension(_SaveToSelectedFile);
                // Example: with the selection C:\Docs\Export.csv and _FileCount 1, the file is
                // C:\Docs\Export(1).csv; the first file has no suffix.
                fileName = fileName + (_FileCount > 0 ? "(" + _FileCount + ")" : "") + ext;
                var maskedFileName = Path.Combine(updatedFileName, fileName);

                var written = await Task_WriteToFile(maskedFileName, _FileCount);
                if (!written)
                {
                    // The buffer and counters are left as they were, and the export stops.
                    return false;
                }
                // Resets for the next file; the incremented _FileCount both numbers that file and
                // counts files for the success message.
                _BunchOfOpcodes.Clear();
                _CurrentOpcodeCount = 0;
                _FileCount++;

            }

            if (!flush)
            {
                // Entries that fit without passing the limit stay buffered until a later batch
                // overflows or the final flush.
                _BunchOfOpcodes.AddRange(cmdList);
                _CurrentOpcodeCount = _BunchOfOpcodes.Count();
            }
            return true;
        }

        /// <summary>
        /// Builds one scene-recall command per target group of the scene, named "group-scene".
        /// Show-enable scenes yield nothing unless the location is a hub and the scene has shows,
        /// and any other scene type yields an empty set.
        /// </summary>
        private HashSet<CommandEntry> ReferrentialTransparency(Scene iScene)
        {
            var returnValue = new HashSet<CommandEntry>();
            var listOfTT = new HashSet<ContentTarget>();

            var sceneName = "";
            if (iScene.SceneType == Scene.SceneTypes.ShowEnable)
            {

                var shows = iScene.Shows;
                // For a show-enable scene, the name is made from its shows instead of the scene's
                // own name.
                if (LocationRules.IsHub(_LE) && shows.Any())
                {
                    listOfTT.UnionWith(iScene.ApplicableGroups());
                    // Show names are sorted and joined by commas, so shows B and A give "A,B".
                    sceneName = string.Join(",", shows.Select(x => x.Name).OrderBy(x => x));
                }
                else
                {
                    return returnValue;
                }
            }
            else if (iScene.SceneType == Scene.SceneTypes.Normal)
            {
                listOfTT.UnionWith(iScene.ApplicableGroups());
                sceneName = iScene.Name;
            }

            // Only Group targets produce commands; other content targets are dropped.
            var groupTargets = listOfTT
                .Where(e => e is Group)
                .ToList();

            foreach (var k in groupTargets)
            {
                var thisOne = (k as Group).LogicalAddress;
                var b = new GroupCommand
                {
                    GroupAddress = thisOne
                };
                ILightingCommand message = b;
                var type = DmxDefinitions.MessageType.LightScene;
                // The scene's logical identifier is the data value, cast to UInt16.
                var data = (UInt16)iScene.LogicalIdentifier;
                // Example: group Lobby and scene Evening give the name "Lobby-Evening".
                var scratchPad =
                        k.Name
                        + ComandNameSeperator
                        + sceneName
                        ;
                var xx =
                WriteOutCommand(message, type,
                    data, scratchPad);
                // This set compares entries by reference, so same-named entries all survive here;
                // the caller reduces them by name.
                returnValue.Add(xx);
            }
            return returnValue;
        }
    }
}
