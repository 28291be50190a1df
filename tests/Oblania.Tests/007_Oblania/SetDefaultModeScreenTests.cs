using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Oblania.MockUp.Modules.InstallationRoot;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The default-mode screen's SaveMode job: the installation type picked (SelectInstallationType's SetMode) is
    /// stored as the secure-installation setting in settings.xml and the step completes. The constructor's
    /// WPF-dispatched Save command doesn't load under Mono, so the screen is made without it.
    /// </summary>
    public class SetDefaultModeScreenTests
    {
        static void Run(SetDefaultModeViewModel screen, string method, params object[] args)
        {
            typeof(SetDefaultModeViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, args);
        }

        [Fact]
        public void SaveMode_stores_the_picked_installation_type_and_completes_the_step()
        {
            var screen = (SetDefaultModeViewModel)FormatterServices.GetUninitializedObject(typeof(SetDefaultModeViewModel));
            int completed = 0;
            screen.SaveCompleted += () => completed++;

            Run(screen, "SetMode", true);
            Run(screen, "CompleteStep");
            Assert.Equal(1, completed);
            Assert.True(AppSettings.UseSecureInstallation);
            Assert.Equal("True", XDocument.Load("settings.xml").Root.Element("IsUsingSecureInstallation").Value);

            Run(screen, "SetMode", false);
            Run(screen, "CompleteStep");
            Assert.Equal(2, completed);
            Assert.Equal("False", XDocument.Load("settings.xml").Root.Element("IsUsingSecureInstallation").Value);
        }
    }
}
