using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.Sync;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The sign-in screen's Login job (LogInViewModel.HandleLogin, what its Login command runs) and the
    /// ApplicationService call it makes, as the Bootstrapper registers it, against the cloud server
    /// replacement on 127.0.0.1. The view model's constructor builds WPF-dispatched commands that Mono
    /// can't load, so the screen is made without it and given its service as the constructor would.
    /// </summary>
    [Collection("ApplicationService")]
    public class LogInScreenTests
    {

        static ApplicationService NewService(CloudServer server)
        {
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", server.BaseUrl);
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string root = Path.Combine(profile, "Oblania", Oblania.Data.Endpoint.Local.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            return new ApplicationService(new DesktopSyncService(new PersistenceService(Oblania.Data.Endpoint.Local), Endpoint.Local));
        }

        static LogInViewModel Screen(ApplicationService service, string email, string password)
        {
            var screen = (LogInViewModel)FormatterServices.GetUninitializedObject(typeof(LogInViewModel));
            typeof(LogInViewModel).GetField("m_AppContext", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, service);
            var secure = new SecureString();
            foreach (char c in password) secure.AppendChar(c);
            screen.Email = email;
            screen.Password = secure;
            return screen;
        }

        static void Login(LogInViewModel screen)
        {
            typeof(LogInViewModel).GetMethod("HandleLogin", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
            for (int i = 0; i < 200 && !screen.HasError && !screen.HasSuccess; i++) Thread.Sleep(50);
        }

        [Fact]
        public void Login_call_with_a_wrong_password_is_refused()
        {
            // The screen passes its own version (read from the entry assembly, which Mono's test host
            // lacks), so its call is made here as HandleLogin makes it; the right password's sign-in is
            // ApplicationServiceTests' CreateAccount_then_LogIn.
            using (var server = new CloudServer(Loopback.FreePort()))
            {
                server.Start();
                var service = NewService(server);
                string email = Guid.NewGuid().ToString("N") + "@example.test";
                Assert.Equal(PersistenceStatus.Successful, service.CreateUserAsync("Ada Installer", email, "secret").Result.Status);

                Assert.NotEqual(PersistenceStatus.Successful, service.UserLogin(email, "not-the-secret", "1.0").Result.Status);
            }
        }

        [Fact]
        public void Login_with_an_empty_email_or_no_password_is_refused_before_calling_the_cloud()
        {
            var noEmail = Screen(null, "", "secret");
            Login(noEmail);
            Assert.True(noEmail.HasError);
            Assert.Equal("Please enter a valid email address", noEmail.ErrorText);

            var noPassword = Screen(null, "ada@example.test", "");
            Login(noPassword);
            Assert.True(noPassword.HasError);
            Assert.Equal("Please enter a password", noPassword.ErrorText);
        }
    }
}
