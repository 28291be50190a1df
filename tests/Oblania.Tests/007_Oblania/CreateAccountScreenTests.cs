using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LogIn;
using Oblania.Sync;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The create-account screen's CreateAccount job (CreateAccountViewModel.SaveData, what its command runs)
    /// on the ApplicationService the Bootstrapper registers, against the cloud server replacement on
    /// 127.0.0.1. The constructor's WPF-dispatched commands don't load under Mono, so the screen is made
    /// without it and given its service as the constructor would.
    /// </summary>
    [Collection("ApplicationService")]
    public class CreateAccountScreenTests
    {

        static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (char c in text) secure.AppendChar(c);
            return secure;
        }

        static CreateAccountViewModel Screen(ApplicationService service, string name, string email, string password, string confirm)
        {
            var screen = (CreateAccountViewModel)FormatterServices.GetUninitializedObject(typeof(CreateAccountViewModel));
            typeof(CreateAccountViewModel).GetField("userService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, service);
            screen.Name = name;
            screen.Email = email;
            screen.Password = Secure(password);
            screen.ConfirmPassword = Secure(confirm);
            return screen;
        }

        static void CreateAccount(CreateAccountViewModel screen)
        {
            typeof(CreateAccountViewModel).GetMethod("SaveData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
            for (int i = 0; i < 200 && !screen.HasError && !screen.HasSuccess; i++) Thread.Sleep(50);
        }

        [Fact]
        public void CreateAccount_creates_the_account_and_signs_the_new_user_in()
        {
            using (var server = new CloudServer(Loopback.FreePort()))
            {
                server.Start();
                Oblania.Tests.Start.ProgramSettings.Set("LocalCloudUrl", server.BaseUrl);
                string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Oblania", Oblania.Data.Endpoint.Local.ToString());
                if (Directory.Exists(root)) Directory.Delete(root, true);
                var service = new ApplicationService(new DesktopSyncService(new PersistenceService(Oblania.Data.Endpoint.Local), Endpoint.Local));

                string email = Guid.NewGuid().ToString("N") + "@example.test";
                var screen = Screen(service, "Grace Installer", email, "longsecret", "longsecret");
                User created = null;
                screen.AccountCreated += u => created = u;
                CreateAccount(screen);

                Assert.False(screen.HasError, screen.ErrorText);
                Assert.True(screen.HasSuccess);
                Assert.Equal("Grace Installer", created.Name);
                Assert.Equal(PersistenceStatus.Successful, service.LogInUserAsync(email, "longsecret", "1.0").Result.Status);
            }
        }

        [Fact]
        public void CreateAccount_refuses_a_short_password_and_a_mismatched_confirmation()
        {
            var shortPassword = Screen(null, "Grace", "grace@example.test", "short", "short");
            CreateAccount(shortPassword);
            Assert.Equal("Your password must be longer than 8 characters", shortPassword.ErrorText);

            var mismatch = Screen(null, "Grace", "grace@example.test", "longsecret", "longsecreT");
            CreateAccount(mismatch);
            Assert.Equal("Your passwords do not match", mismatch.ErrorText);
        }
    }
}
