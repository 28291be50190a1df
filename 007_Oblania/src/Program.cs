using System;
using System.IO;
using System.Windows.Forms;
using Oblania.Data.Services;
using Oblania.Data.Entities;
using com.oblania.API.Implementation;
using System.Reflection;
using System.Threading;
using System.Linq;
using System.Diagnostics;
using System.Configuration;

public partial class ArgumentParser
{
    static ArgumentParser()
    {
        // Registered in the static constructor so it is in place before Main runs code that loads
        // types from embedded assemblies.
        AppDomain.CurrentDomain.AssemblyResolve += OnResolveAssembly;
    }

    [STAThread]
    public static void Main(string[] args)
    {
        if (args.Contains("ForceRemoteConnection"))
        {
            // Other code reads this through the process environment, where the value is "True".
            Environment.SetEnvironmentVariable("ForceRemoteConnection", true.ToString());
        }


        int workerThreads;
        int completionPortThreads;
        ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
        // Raises the pool floor to at least 50 worker and 8 I/O threads without lowering larger
        // minimums. For example, a default of 4 workers becomes 50. This lets bursts of blocking
        // work start without waiting for the pool to grow.
        ThreadPool.SetMinThreads(Math.Max(50, workerThreads), Math.Max(8, completionPortThreads));

        AppLog.Initialize(LogOutput.File);

        // The check is shared with the Tech Tool, so only one of the two runs at a time.
        // processName reports which one already holds it.
        using (ProcessCheck processCheck = new ProcessCheck("OblaniaDesignStudioAndTechTool"))
        {
            string processName = null;
            if (!processCheck.IsProcessUnique("Design Studio", ref processName))
            {
                string message = "Another instance of Oblania Design Studio or Tech Tool is already running.";
                if (!string.IsNullOrEmpty(processName))
                {
                    if (processName == "Design Studio")
                    {
                        message = "Another instance of " + processName + " is running.  Only one instance can run at a time.";
                    }
                    else
                    {
                        message = "Please close " + processName + " before launching Design Studio.";
                    }
                }

                MessageBox.Show(message);
                return;
            }

            // Hooked only after the instance check, so a rejected launch never reports a crash.
            AppDomain.CurrentDomain.UnhandledException += OnException;

            try
            {
                // Don't want to require the host to set this up, so we do it here.
                AppBootstrap.Initialize();

                // Item1 is the sync endpoint and Item2 the data endpoint.
                Tuple<Oblania.Sync.Endpoint, Oblania.Data.Endpoint> endpoints = ArgumentParser.ParseEndpoints(args);
				
                DependencyFactory.Endpoint = endpoints.Item1;
                
                OpenStorage(endpoints.Item2);
            }
            catch (ConfigurationErrorsException configurationException)
            {
                // The exe.config file might be messed up.  If this is the case just delete it and we will regenerate it next time
                string filesName = ((ConfigurationErrorsException)configurationException.InnerException).Filename;
                File.Delete(filesName);
                Application.Restart();
                return;
            }

            // Runs inside the using block so the single-instance check holds for the whole life of
            // the app.
            Oblania.MockUp.App.Main();
        }
    }

    /// <summary>
    /// Resolves referenced assemblies that are embedded as manifest resources of this executable.
    /// </summary>
    private static Assembly OnResolveAssembly(object sender, ResolveEventArgs args)
    {
        // Looks for a resource named "<simple name>.dll". Returning null lets the normal load
        // failure go ahead.
        Assembly thisAssembly = Assembly.GetExecutingAssembly();
        AssemblyName assemblyName = new AssemblyName(args.Name);

        var path = assemblyName.Name + ".dll";            
        using (Stream stream = thisAssembly.GetManifestResourceStream(path))
        {                
            if (stream == null) return null;

            var assemblyRawBytes = new byte[stream.Length];
            stream.Read(assemblyRawBytes, 0, assemblyRawBytes.Length);
            return Assembly.Load(assemblyRawBytes);
        }
    }

    [DebuggerNonUserCode]
    private static void OnException(object sender, UnhandledExceptionEventArgs e)
    {
        try
        {
            // The report is first stored locally; then the crash is always reported and shown,
            // even if storing failed.
            Exception exception = (Exception)e.ExceptionObject;

            // Errors that occur reporting our own error should be guarded by the top-most try-catch in Main.  If they aren't we could
            // end up in an infinite loop.
            persistenceService.CreateExceptionEvent(exception, null, "", null);
        }
        catch (Exception)
        {
            // If there's an error generating a report, we can't log it into the database.
        }

        ExceptionReporter.ReportUncaughtException((Exception)e.ExceptionObject, userDetails);
        MessageBox.Show("Something unexpected has occured. You may need to close the application and restart. If this problem persists please contact Oblania Support.",
            "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
    }

}
