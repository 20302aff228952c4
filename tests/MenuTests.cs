using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuStartShowsSavedMatchPointsKeepsScreenAwakeAndAppliesSavedVolume()
    {
        DataSerialization.Save(new PlayerData().FileName,
            new PlayerData { matchPoints = 42, volume = 0.25f, countryData = new CountryData[0] });
        Screen.sleepTimeout = 0;
        MenuManager menuManager = Program.BuildMenuScene();

        Host.Run(0.1f);

        Assert.Equal("42", menuManager.GetComponent<Text>().text);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.True(menuManager.homeScreen.gameObject.activeSelf);
        Assert.False(menuManager.countryScreen.gameObject.activeSelf);
    }

    [Fact]
    public void MenuInTournamentModeOpensOnTheCountryScreen()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        Object.FindObjectOfType<PlayerManager>().gameMode = GameMode.Tournament;

        Host.Run(0.1f);

        Assert.True(menuManager.countryScreen.gameObject.activeSelf);
        Assert.False(menuManager.homeScreen.gameObject.activeSelf);
    }
}
