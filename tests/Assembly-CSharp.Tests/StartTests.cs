using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The start: from the splash screen to the login scene.
    public class StartTests : HostTest
    {
        [Fact]
        public void SplashShowsTheLogoThenLoadsTheLoginScene()
        {
            GameObject splash = Host.Place(typeof(SplashController));
            SplashController script = splash.GetComponent<SplashController>();
            Assert.True(script.m_LogoPanel.activeSelf);
            Assert.False(script.m_SplashPicsPanel.activeSelf);

            Host.Run(30); // one second: still the logo
            Assert.Equal("", Application.loadedLevelName);

            Host.Run(40); // past two seconds: no splash pictures, so on to the login scene
            Assert.Equal("Ayala", Application.loadedLevelName);
            Assert.Equal(1, PlayerPrefs.GetInt("SAV_FIRSTSPLASH", 0));
        }
    }
}
