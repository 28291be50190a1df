/*
 * Shows the app-starting cursor for roughly a second once the application becomes busy, then
 * restores the normal cursor on its own. Both begin calls set the shared static flag; going from
 * idle to busy starts a one-second dispatcher timer at ApplicationIdle priority, whose first tick
 * clears the flag and cursor. Calls made while already busy start no further timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Oblania.MockUp.Modules.LampControl;

public class BusyIndicator
{
    private static bool IsBusy;

    public static void BeginGroupBusy(GroupEntryViewModel lcvm)
    {
        SetBusy(true);
    }

    public static void BeginBusy()
    {
        SetBusy(true);
    }

    static void SetBusy(bool busy)
    {
        if (busy != IsBusy)
        {
            IsBusy = busy;
            // A null override lets each element under the mouse choose its own cursor again.
            Mouse.OverrideCursor = busy ? Cursors.AppStarting : null;

            if (IsBusy)
            {
                var timer = new System.Windows.Threading.DispatcherTimer(TimeSpan.FromSeconds(1.0), DispatcherPriority.ApplicationIdle, new EventHandler(OnTick), System.Windows.Application.Current.Dispatcher);
                timer.Start();
            }
        }
    }

    static void OnTick(object sender, EventArgs eventArgs)
    {
        DispatcherTimer timer = sender as DispatcherTimer;
        if (timer != null)
        {
            SetBusy(false);
            timer.Stop();
            // The handler stops and detaches itself after a single tick.
            timer.Tick -= OnTick;
        }
    }
}
