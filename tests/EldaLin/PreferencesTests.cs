using System.Configuration;
using _eldaLin;
using Xunit;

namespace Tests.EldaLin
{
    /// <summary>
    /// The rules the options panel's check boxes and SetInitialPosition rest on. Settings stay in
    /// memory: nothing here saves them.
    /// </summary>
    public class PreferencesTests
    {
        [Fact]
        public void InitialPositionIsStoredByNameAndUnknownNamesFallBack()
        {
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(Preferences).Assembly
                .GetType("_eldaLin.Properties.Settings").GetProperty("Default").GetValue(null, null);

            Preferences.InitialPosition = Preferences.eInitialPosition.NearToMouseCursor;
            Assert.Equal("NearToMouseCursor", settings["InitialPosition"]);
            Assert.Equal(Preferences.eInitialPosition.NearToMouseCursor, Preferences.InitialPosition);
            Assert.False(Preferences.NextToInputCursor);

            settings["InitialPosition"] = "nearToMouseCursor";
            Assert.Equal(Preferences.eInitialPosition.NextToInputCursor, Preferences.InitialPosition);
        }

        [Fact]
        public void UncheckingNextToInputCursorSelectsLastPosition()
        {
            Preferences.NextToInputCursor = false;
            Assert.Equal(Preferences.eInitialPosition.LastPosition, Preferences.InitialPosition);

            Preferences.NextToInputCursor = true;
            Assert.Equal(Preferences.eInitialPosition.NextToInputCursor, Preferences.InitialPosition);
        }
    }
}
