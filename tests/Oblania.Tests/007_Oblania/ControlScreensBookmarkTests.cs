using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.LampControl;
using Oblania.MockUp.Modules.LightContentControl;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensBookmarkTests
    {
        // The light content browser's Bookmark (a preset's detail, made by the factory as the category screen makes
        // it, over the lighting state, LightingViewModel, loaded): a private copy of the public preset is stored with
        // the user's content and saved, and the colour director that opened the browser lists it among the bookmarks.
        [Fact]
        public async Task Bookmarking_a_public_preset_saves_a_private_copy_that_the_colour_director_lists()
        {
            var location = new Location();
            var messenger = new Messenger();
            var store = new PersistenceService(Oblania.Data.Endpoint.Test);
            // The user's stored content starts empty.
            await store.SavePrivateContentAsync(new LightContentCategory { IsPublic = false });
            var factory = new ViewModelFactory(null, null, messenger, null, null, null, store);
            var connection = new InstallationConnection(new ControllerSession { DiscoveryAddress = "127.0.0.1" });
            var lighting = new LightingViewModel(location, connection, null, null, messenger, store);
            await lighting.InitializeAsync();
            ColorDirectorViewModel director = await factory.GetColorDirectorViewModelAsync(location, lighting, ColorDirectorViewModel.ColorDirectorModes.Device, connection, false);
            var preset = new LightContent { Title = "Sunset", XValue = 0.5, YValue = 0.4, Intensity = 70, WhiteSpectrum = 60, IsPublic = true, ContentType = LightContent.ContentTypes.Scene };
            ContentDetailViewModel detail = await factory.CreateContentDetailAsync(preset, lighting, ColorDirectorViewModel.ColorDirectorModes.Device);

            detail.BookmarkCommand.Execute(null);

            Assert.True(await ControlScreensLampTests.Eventually(() => director.UserLightContentCategory.Count == 1));
            LightContent copy = Assert.Single(lighting.ActiveContents);
            Assert.NotSame(preset, copy);
            Assert.False(copy.IsPublic);
            Assert.True(preset.IsPublic);
            Assert.Equal(new object[] { "Sunset", 70.0, 0.5 }, new object[] { copy.Title, copy.Intensity, copy.XValue });
            // The stored user content holds the copy.
            LightContent stored = Assert.Single(Assert.Single((await store.LoadPrivateContentAsync()).Select(r => r.Item)).LightContent);
            Assert.Equal(new object[] { copy.Id, "Sunset", 70.0, 0.5, false }, new object[] { stored.Id, stored.Title, stored.Intensity, stored.XValue, stored.IsPublic });
            Assert.Same(copy, director.UserLightContentCategory.Single().LightContent);
        }
    }
}
