using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.MockUp.Modules.LogIn;
using Xunit;

namespace Oblania.Tests.Screens
{
    /// <summary>
    /// The create-account screen's CreateAccount (CreateAccountViewModel's CreateAccountCommand), made by the factory
    /// on the ApplicationService the Bootstrapper registers, against the cloud server replacement on 127.0.0.1.
    /// </summary>
    [Collection("ApplicationService")]
    public class CreateAccountScreenTests
    {
        static CreateAccountViewModel Screen(ApplicationService service, string name, string email, string password, string confirm)
        {
            var screen = new ViewModelFactory(null, null, new Messenger(), service, null, null, null).CreateNewAccountAsync().Result;
            screen.Name = name;
            screen.Email = email;
            foreach (char c in password) screen.Password.AppendChar(c);
            foreach (char c in confirm) screen.ConfirmPassword.AppendChar(c);
            return screen;
        }

        static void CreateAccount(CreateAccountViewModel screen)
        {
            screen.CreateAccountCommand.Execute(null);
            for (int i = 0; i < 200 && !screen.HasError && !screen.HasSuccess; i++) Thread.Sleep(50);
        }

        [Fact]
        public async Task CreateAccount_creates_the_account_and_signs_the_new_user_in()
        {
            using (var server = new CloudServer(Loopback.FreePort()))
            {
                server.Start();
                var service = LogInScreenTests.NewService(server);

                string email = Guid.NewGuid().ToString("N") + "@example.test";
                var screen = Screen(service, "Grace Installer", email, "longsecret", "longsecret");
                User created = null;
                screen.AccountCreated += u => created = u;
                CreateAccount(screen);

                Assert.False(screen.HasError, screen.ErrorText);
                Assert.True(screen.HasSuccess);
                // The screen shows its success before it raises AccountCreated.
                Assert.True(await ControlScreens.ControlScreensLampTests.Eventually(() => created != null));
                Assert.Equal("Grace Installer", created.Name);
                Assert.Equal(email, created.Email);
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
