using Oblania.Data.Entities;
using Xunit;

namespace Oblania.Tests.ControlScreens
{
    public class ControlScreensKeypadTests
    {
        // The keypad list's entries (KeypadViewModel on the lamp control BaseEntryViewModel): a name typed into the
        // entry goes to the keypad; binding back the name the entry already shows renames nothing.
        [Fact]
        public void A_name_typed_into_a_keypad_entry_renames_the_keypad_and_an_unchanged_one_does_not()
        {
            var keypad = new Keypad { Name = "Lobby" };
            var entry = new KeypadViewModel(keypad);
            Assert.Equal("Lobby", entry.DisplayName);

            entry.DisplayName = "Front desk";
            Assert.Equal("Front desk", keypad.Name);

            keypad.Name = "Renamed elsewhere";
            entry.DisplayName = "Front desk";
            Assert.Equal("Renamed elsewhere", keypad.Name);

            // Refresh takes the keypad's own name back into the entry.
            entry.Refresh(keypad);
            Assert.Equal("Renamed elsewhere", entry.DisplayName);
        }
    }
}
