/*
 * Signs a test account in, then syncs hub items for the fixed hub key, tags each item with that
 * key, logs it and adds the hub to the login. It then syncs satellite devices using a fresh GUID,
 * the user's GUID and the hub's capabilities, and tags and logs each device.
 */
using System.Threading;
using System.Threading.Tasks;

namespace com.oblania.API.Implementation
{
  public class ServiceTests
  {
    public async Task TestServices()
    {
      var cancellationToken = new System.Threading.CancellationToken();
      var userManager = await UserManagerFactory.Instance.GetAccountManagerAsync(cancellationToken);
      var signInResult = await userManager
        .SignInAsync(
          DependencyFactory.Endpoint.ToString(),
          "tester4@mail.example",
          "TESTER4");
      var loginId = userManager.LoginId;

      // A new GUID is made on every call and is passed only to the device sync below.
      var newId = System.Guid.NewGuid();
      var hubSyncItems = new HubSyncItems(UserTests.HubKey, null, new HubSyncItemsInfo());
      var satelliteCloudDevices =
        await hubSyncItems.SyncItemsAsync(cancellationToken);
      foreach (var satelliteCloudDevice in satelliteCloudDevices)
      {
        ((IHubDescriptor)satelliteCloudDevice).Identifier = UserTests.HubKey;
        await satelliteCloudDevice.CreateLogEntryAsync(cancellationToken);
        await satelliteCloudDevice.AddHub(loginId, cancellationToken);
      }

      // The login is read as a User so that its GUID can be passed to the device sync.
      var userId = (loginId as User).UserId_GUID;
      // HubCapabilities is read only after the hub sync above has been awaited.
      var satelliteCloudDeviceSyncItems = new SatelliteCloudDeviceSyncItems(UserTests.HubKey, newId, userId, hubSyncItems.HubCapabilities);
      var enumuarbedDevices = await satelliteCloudDeviceSyncItems.SyncItemsAsync(cancellationToken);
      foreach (var satelliteDevice in enumuarbedDevices)
      {
        // Each device gets the fixed device key before its log entry is written.
        satelliteDevice.Identifier = UserTests.DeviceKey;
        await satelliteDevice.CreateLogEntryAsync(cancellationToken);
      }
    }

  }
}
