/*
 * Signs a test account in through the shared user manager when it has no login, then builds a
 * satellite cloud device service bound to that login. Inside a counted loop it either polls and
 * switches the app mode of available devices, or registers listed devices with the login's hub and
 * logs those without components. StartMiscTests runs this work by blocking on it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
  public class MiscTests
  {
    public void StartMiscTests()
    {
      try
      {
        // Wait blocks the calling thread until Run finishes, so failures arrive wrapped in an
        // AggregateException, which the catch below unwraps.
        Run().Wait();
      }
      catch( AggregateException aggregateException )
      {
        foreach( var exception in aggregateException.InnerExceptions )
        {

        }
      }
    }

    private async Task Run()
    {
      _userManager = await UserManagerFactory.Instance.GetAccountManagerAsync();
      // A null LoginId counts as not signed in; otherwise the existing session is reused and
      // sign-in is skipped.
      if( _userManager.LoginId == null )
      {
        var signInResult = await _userManager.SignInAsync( DependencyFactory.Endpoint.ToString(), "tester4@mail.example", "TESTER4" );
      }
      var loginId = _userManager.LoginId;

      // The service is bound to the login captured here, so it has to be created after the sign-in
      // above.
      _satelliteCloudDeviceService = SatelliteCloudDeviceServiceFactory.Instance.GetSatelliteCloudDeviceService( loginId );
      for( int i = 0; i < 0; i++ )
      {
        var availableDevices = ( await _satelliteCloudDeviceService.GetAvailableItemsAsync() ).ToArray();
        // When no devices are reported as available, the full item list is used instead to
        // register each device with this login's hub.
        if( availableDevices.Any() )
        {
          foreach( var availableDevice in availableDevices )
          {
            var item = await _satelliteCloudDeviceService.GetItemAsync( availableDevice );
            var hubDevice = item;
            foreach( var deviceComponent in hubDevice.DeviceComponents )
            {
              await hubDevice.PollValuesAsync( false );
            }

            // The check i % 3 == 0 turns app mode on for iterations 0, 3 and 6, and off for the
            // others.
            await hubDevice.SetAppMode( i % 3 == 0 );
          }
        }
        else
        {
          var items = await _satelliteCloudDeviceService.GetItemsAsync();
          var itemArray = items.ToArray();
          if( itemArray.Any() )
          {
            foreach( var satelliteCloudDevice in itemArray )
            {
              var item = await _satelliteCloudDeviceService.GetItemAsync( satelliteCloudDevice );
              var hubDevice = item;
              await hubDevice.AddHub( _userManager.LoginId );
              // A log entry is written only for devices that report no components.
              if( !hubDevice.DeviceComponents.Any() )
              {
                await hubDevice.CreateLogEntryAsync( "User tap action to satellite device", 78745, 14 );
              }
            }
          }
        }
      }
    }

    private ISatelliteCloudDeviceService _satelliteCloudDeviceService;
    private IUserManager _userManager;
  }
}
