using System;
using System.Linq;
using System.Windows.Forms;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// The start's steps beneath the WPF application (ArgumentParser.Main in Program.cs joins them).
/// </summary>
public partial class ArgumentParser
{
    /// <summary>
    /// A command-line "/Endpoint &lt;name&gt;" wins over the "Environment" setting, and both
    /// default to Production. Names match without regard to case, and the last flag wins. A
    /// trailing "/Endpoint" with no value keeps Production and still skips the setting.
    /// </summary>
    public static Tuple<Oblania.Sync.Endpoint, Oblania.Data.Endpoint> ParseEndpoints(string[] args)
    {
        Oblania.Sync.Endpoint syncEndpoint = Oblania.Sync.Endpoint.Production;
        Oblania.Data.Endpoint dataEndpoint = Oblania.Data.Endpoint.Production;

        bool endpointFlagFound = false;
        if (args.Count() > 0)
        {
            for (int argCountCurrent = 0; argCountCurrent < args.Count(); argCountCurrent++)
            {
                if (args[argCountCurrent] == "/Endpoint")
                {
                    endpointFlagFound = true;
                    argCountCurrent = argCountCurrent + 1;
                    if (argCountCurrent >= args.Count())
                    {
                        break;
                    }
                    if (Enum.TryParse<Oblania.Data.Endpoint>(args[argCountCurrent], true, out dataEndpoint))
                    {
                        if (!Enum.TryParse<Oblania.Sync.Endpoint>(args[argCountCurrent], true, out syncEndpoint))
                        {
                            // In case when there is no mapping between DB Endpoints and Sync Endpoints
                            syncEndpoint = Oblania.Sync.Endpoint.Production;
                        }
                    }
                    else
                    {
                        MessageBox.Show(args[argCountCurrent] + " is not a valid value for the Endpoint command line parameter. Production Endpoint will be used instead.",
                                            "Invalid input parameter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // A failed TryParse leaves the default enum value in its out argument, so
                        // Production is put back explicitly. syncEndpoint keeps whatever it held
                        // before.
                        dataEndpoint = Oblania.Data.Endpoint.Production;
                    }
                }
            }
        }

        if (!endpointFlagFound)
        {
            string endPointAppSetting = Oblania.MockUp.Properties.Settings.Default["Environment"].ToString();
            if (!string.IsNullOrWhiteSpace(endPointAppSetting))
            {
                if (Enum.TryParse<Oblania.Data.Endpoint>(endPointAppSetting, true, out dataEndpoint))
                {
                    if (!Enum.TryParse<Oblania.Sync.Endpoint>(endPointAppSetting, true, out syncEndpoint))
                    {
                        // In case when there is no mapping between DB Endpoints and Sync Endpoints
                        syncEndpoint = Oblania.Sync.Endpoint.Production;
                    }
                }
                else
                {
                    MessageBox.Show(endPointAppSetting + " is not a valid value for Endpoint. Production Endpoint will be used instead.",
                        "Invalid Settings parameter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    dataEndpoint = Oblania.Data.Endpoint.Production;
                }
            }
        }
        
        return new Tuple<Oblania.Sync.Endpoint,Oblania.Data.Endpoint>(syncEndpoint, dataEndpoint); 
    }

    private static string userDetails = "not available";
    private static PersistenceService persistenceService;

    /// <summary>
    /// The start's storage steps: opens the store of the data endpoint, migrates, then reads the
    /// signed-in user for crash reports. Storage and user-lookup failures are swallowed, so the
    /// app still starts. In that case userDetails stays "not available" and persistenceService
    /// may be null.
    /// </summary>
    public static string OpenStorage(Oblania.Data.Endpoint dataEndpoint)
    {
        string details = "not available";
        try
        {
            persistenceService = new PersistenceService(dataEndpoint);

            // Migration runs before the user is loaded so the query sees the current
            // schema.
            persistenceService.Migrate();
            var result = persistenceService.LoadCurrentUserAsync().Result;
            User user = null;
            if (result.Status == PersistenceStatus.Successful)
            {
                user = result.Item;
            }

            if (user != null)
            {
                details = string.Format("{0} <{1}>", user.Name, user.Email);
            }
        }
        catch
        {
        }

        userDetails = details;
        return details;
    }
}
