/*
 * Publishes one location's devices: it starts the publish, saves the location, builds a DeviceSet
 * from it on a background thread, records a publish event and sends the devices. Any failure is
 * reported through the messenger as an error screen. A keypad-linking error gets its own message
 * and is logged as an exception event.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Common;

public class PublishLocationViewModel : ViewModelBase
{
    private Location location;
    private IMessenger messenger;
    private IPersistenceService persistenceService;
    private IInstallationDetailCommands installationCommands;

    public PublishLocationViewModel(Location location, IMessenger messenger, IPersistenceService persistenceService, IInstallationDetailCommands installationCommands)
    {
        this.location = location;
        this.messenger = messenger;
        this.persistenceService = persistenceService;
        this.installationCommands = installationCommands;
    }

    protected async Task PublishLocationAsync()
    {
        try
        {
            installationCommands.BeginPublish();
            // This empty set is replaced inside the Task.Run below.
            DeviceSet deviceSet = new DeviceSet();

            // The location is saved before the device set is built from it.
            await persistenceService.SaveLocationAsync(location, true);

            // The build runs on the thread pool, and the await resumes once deviceSet has been
            // assigned.
            await Task.Run(() => { deviceSet = DeviceSetFactory.Create(location); });

            persistenceService.CreateEvent(Event.EventTypes.DevicePublish, "Global", location, null);

            await installationCommands.PublishDevicesAsync(deviceSet, false, true);
        }
        catch (TooManyLinkedKeypadsException exception)
        {
            messenger.Send(new MessageDefinitions.ViewModelMessage
            {
                ViewModel = new GeneralErrorViewModel(messenger, "Too Many Linked Keypads", "You have too many keypads linked together.", "Please unlink some of your keypads before trying to publish again.")
            });
            persistenceService.CreateExceptionEvent(exception, location, "", null);
        }
        catch (Exception exception)
        {
            // Other failures show a generic error screen and forward the exception as a separate
            // message; unlike the keypad case, no exception event is created.
            messenger.Send(new MessageDefinitions.ViewModelMessage { ViewModel = new GeneralErrorViewModel(messenger) });
            messenger.Send(new MessageDefinitions.ExceptionMessage { Error = exception });
        }
    }
}
