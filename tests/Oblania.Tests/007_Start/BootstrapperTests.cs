using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Services;
using Xunit;

namespace Oblania.Tests.Start
{
    /// <summary>
    /// The Bootstrapper's registrations (its static constructor, which App.OnStartup runs first), each resolved by the
    /// container to the program's class; the factory gets them all in its constructor.
    /// </summary>
    public class BootstrapperTests
    {
        [Fact]
        public void Every_service_the_Bootstrapper_registers_resolves_to_a_built_class()
        {
            Oblania.Tests.Service.HubProvisioningTests.Factory();

            Assert.IsType<PersistenceService>(SimpleIoc.Default.GetInstance<IPersistenceService>());
            Assert.IsType<Messenger>(SimpleIoc.Default.GetInstance<IMessenger>());
            Assert.IsType<InstallationTreeItemFactory>(SimpleIoc.Default.GetInstance<IDataService>());
            Assert.IsType<InstallationDetailProvider>(SimpleIoc.Default.GetInstance<ConnectionOpenerBase>());
            Assert.IsType<NetworkDeviceSynchronizer>(SimpleIoc.Default.GetInstance<IDialogService>());
            Assert.IsType<BuildingTypeCatalog>(SimpleIoc.Default.GetInstance<BuildingTypeProviderBase>());
            Assert.NotNull(SimpleIoc.Default.GetInstance<ApplicationService>());
            Assert.IsType<ViewModelFactory>(SimpleIoc.Default.GetInstance<IDialogService2>());
        }
    }
}
