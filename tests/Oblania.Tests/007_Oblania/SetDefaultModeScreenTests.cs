using System.Xml.Linq;
using GalaSoft.MvvmLight.Messaging;
using Oblania.MockUp.Modules.InstallationRoot;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The default-mode screen (made by the factory): Save is closed until an installation type is picked
    /// (SelectInstallationTypeCommand); then it stores the type as the secure-installation setting in settings.xml
    /// and the step completes.
    /// </summary>
    public class SetDefaultModeScreenTests
    {
        [Fact]
        public void SaveMode_stores_the_picked_installation_type_and_completes_the_step()
        {
            var screen = new ViewModelFactory(null, null, new Messenger(), null, null, null, null).CreateSetDefaultModeAsync().Result;
            int completed = 0;
            screen.SaveCompleted += () => completed++;
            Assert.False(screen.SaveModeCommand.CanExecute(null));

            screen.SelectInstallationTypeCommand.Execute(true);
            Assert.True(screen.SaveModeCommand.CanExecute(null));
            screen.SaveModeCommand.Execute(null);
            Assert.Equal(1, completed);
            Assert.True(AppSettings.UseSecureInstallation);
            Assert.Equal("True", XDocument.Load("settings.xml").Root.Element("IsUsingSecureInstallation").Value);

            screen.SelectInstallationTypeCommand.Execute(false);
            screen.SaveModeCommand.Execute(null);
            Assert.Equal(2, completed);
            Assert.Equal("False", XDocument.Load("settings.xml").Root.Element("IsUsingSecureInstallation").Value);
        }
    }
}
