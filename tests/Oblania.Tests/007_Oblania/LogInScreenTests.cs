using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.Sync;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The sign-in screen's Login (LogInViewModel's LoginCommand), made by the factory on the ApplicationService the
    /// Bootstrapper registers, against the cloud server replacement on 127.0.0.1.
    /// </summary>
    [Collection("ApplicationService")]
    public class LogInScreenTests
    {
        internal static ApplicationService NewService(CloudServer server)
        {
            Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", server.BaseUrl);
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string root = Path.Combine(profile, "Oblania", Oblania.Data.Endpoint.Local.ToString());
            if (Directory.Exists(root)) Directory.Delete(root, true);
            return new ApplicationService(new DesktopSyncService(new PersistenceService(Oblania.Data.Endpoint.Local), Endpoint.Local));
        }

        static LogInViewModel Screen(ApplicationService service, string email, string password)
        {
            var screen = new ViewModelFactory(null, null, new Messenger(), service, null, null, null).CreateLogInAsync().Result;
            screen.Email = email;
            foreach (char c in password) screen.Password.AppendChar(c);
            return screen;
        }

        static void Login(LogInViewModel screen)
        {
            screen.LoginCommand.Execute(null);
            for (int i = 0; i < 200 && !screen.HasError && !screen.HasSuccess; i++) Thread.Sleep(50);
        }

        [Fact]
        public async Task Login_refuses_a_wrong_password_and_signs_in_with_the_right_one()
        {
            using (var server = new CloudServer(Loopback.FreePort()))
            {
                server.Start();
                var service = NewService(server);
                string email = Guid.NewGuid().ToString("N") + "@example.test";
                Assert.Equal(PersistenceStatus.Successful, service.CreateUserAsync("Ada Installer", email, "secret").Result.Status);

                var wrong = Screen(service, email, "not-the-secret");
                Login(wrong);
                Assert.True(wrong.HasError);
                Assert.Equal("Your login information is incorrect", wrong.ErrorText);

                var right = Screen(service, email, "secret");
                User signedIn = null;
                right.LogInSucceeded += u => signedIn = u;
                Login(right);
                Assert.False(right.HasError, right.ErrorText);
                Assert.True(right.HasSuccess);
                // The screen shows its success before it raises LogInSucceeded.
                Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => signedIn != null));
                Assert.Equal("Ada Installer", signedIn.Name);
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
