using System;
using System.IO;
using System.Threading;

/// <summary>
/// Single-instance check shared by the programs that use the same check name: the first to ask
/// holds a named mutex until it is disposed and records its own name, which later callers are told.
/// </summary>
public sealed class ProcessCheck : IDisposable
{
    private readonly string checkName;
    private Mutex mutex;
    private bool owned;

    public ProcessCheck(string checkName)
    {
        this.checkName = checkName;
    }

    private string HolderFile
    {
        get { return Path.Combine(Path.GetTempPath(), checkName + ".holder"); }
    }

    /// <summary>
    /// True when no other program holds the check; this one then holds it under processName.
    /// Otherwise false, and runningProcessName is set to the holder's name when it is known.
    /// </summary>
    public bool IsProcessUnique(string processName, ref string runningProcessName)
    {
        if (mutex == null)
        {
            mutex = new Mutex(false, checkName);
            try
            {
                owned = mutex.WaitOne(0);
            }
            catch (AbandonedMutexException)
            {
                // The previous holder ended without releasing; the check is now ours.
                owned = true;
            }
        }

        if (owned)
        {
            File.WriteAllText(HolderFile, processName);
            return true;
        }

        try
        {
            runningProcessName = File.ReadAllText(HolderFile);
        }
        catch (IOException)
        {
        }
        return false;
    }

    public void Dispose()
    {
        if (mutex == null)
            return;
        if (owned)
        {
            owned = false;
            mutex.ReleaseMutex();
        }
        mutex.Dispose();
        mutex = null;
    }
}
