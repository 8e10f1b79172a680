/*
 * Checks the menu scenes through printed output: the loading screen, Start versus Room, language
 * texts, the settings panel, lobby points and players online, the reward ad and its timer, the
 * info board and a lost connection. Scenes are told apart by the number after "scene" in the last
 * printed block. Start gives every test cleared preferences and a disconnected network. Point
 * totals are read from the PlayFab inventory through Points and compared before and after an
 * action.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void LoadingScreenGoesOnToTheMenuOnce()
    {
        // Boot prints scene 0; one second later the menu, scene 1, is on screen.
        Assert.StartsWith("scene 0", Start());
        Assert.StartsWith("scene 1", Screen(Run("wait 1")));
        Run("Settings OnOffScreen");
        // Three seconds later the settings panel is still printed, so the loading step has not
        // brought up the menu a second time.
        Assert.Contains("text SettingsText", Run("wait 3"));
    }

    [Fact]
    public void StartJoinsAGameAndRoomOpensOne()
    {
        Start();
        string start = Run("wait 1", "Menu Start_Click");
        Assert.Contains("sound: Click", start);
        Assert.StartsWith("scene 3", Screen(start));
        // Start joins without setting Test.Room. Room sets it and makes this client the master.
        Assert.False(Test.Room);
        Start();
        Assert.StartsWith("scene 3", Screen(Run("wait 1", "Menu Room_Click")));
        Assert.True(Test.Room);
        Assert.True(PhotonNetwork.isMasterClient);
    }

    [Fact]
    public void TextsFollowTheLanguageOnStartOnEnableAndOnRequest()
    {
        Start();
        // A language stored after boot but before the first wait is picked up when the menu opens.
        PlayerPrefs.SetString("Language", "Nederlands");
        Assert.Contains("text StartText: Spelen", Run("wait 1"));
        Assert.Contains("text StartText: Spielen", Run("Settings SwitchLang German"));
        // The info board takes the current language when it is enabled.
        Assert.Contains("text InfoText: Bediene", Run("GameInfo StartClick"));
    }

    [Fact]
    public void SettingsChooseLanguageAndSoundAndLogOut()
    {
        Start();
        Run("wait 1");
        PlayerPrefs.SetInt("Device", 1);
        // The flag shows UK before any language is chosen.
        Assert.Contains("image Flag: UK", Run("Settings OnOffScreen"));
        string choice = Run("Settings SwitchLan");
        Assert.Contains("image German: GER", choice);
        // Opening the language choice hides the settings texts.
        Assert.DoesNotContain("text SettingsText", Screen(choice));
        string german = Screen(Run("Settings SwitchLang German"));
        Assert.Contains("image Flag: GER", german);
        Assert.Contains("text SettingsText: Einstellungen", german);
        Assert.DoesNotContain("image German", german);
        string off = Run("Settings OnOffSound");
        Assert.Contains("image SoundButton: Off", off);
        Assert.Contains("image SoundIcon: OffSound", off);
        string closed = Run("Settings OnOffScreen");
        // With sound off, closing the panel plays no click.
        Assert.DoesNotContain("sound:", closed);
        Assert.DoesNotContain("text SettingsText", closed);
        // Logout deletes only the Device key: the menu returns with German and with sound still
        // off.
        string menu = Run("Settings Logout");
        Assert.False(PlayerPrefs.HasKey("Device"));
        Assert.StartsWith("scene 1", Screen(menu));
        Assert.Contains("text StartText: Spielen", menu);
        Assert.Contains("image SoundButton: Off", Run("Settings OnOffScreen"));
        Assert.Contains("image SoundButton: On", Run("Settings OnOffSound"));
        // Turning sound back on brings the click back.
        Assert.Contains("sound: Click", Run("Settings OnOffScreen"));
    }

    [Fact]
    public void LobbyShowsPointsAndPlayersOnline()
    {
        Start();
        // Grants 35 of currency KR. After two waits the lobby shows the total, which Points sums
        // over all currencies.
        PlayFabClientAPI.AddUserVirtualCurrency(new AddUserVirtualCurrencyRequest { VirtualCurrency = "KR", Amount = 35 }, result => { }, error => { });
        string menu = Run("wait 1", "wait 0");
        Assert.Contains("text Points: " + Points(), menu);
        // Only this client is online.
        Assert.Contains("text Players: 1", menu);
    }

    [Fact]
    public void AdTappedBeforeTheTimerAllowsPaysNothing()
    {
        Start();
        int points = Points();
        // One second after start the ad timer has not yet allowed a tap, so the tap is refused and
        // no points are paid.
        Assert.Contains("FreePoints takes no tap", Run("wait 1", "FreePoints StartAd"));
        Assert.Equal(points, Points());
    }

    [Fact]
    public void FinishedAdPaysTwentyPoints()
    {
        Start();
        // Ten seconds later the ready screen has no FreePoints button state line and shows the
        // label.
        string ready = Screen(Run("wait 1", "wait 10"));
        Assert.DoesNotContain("button FreePoints", ready);
        Assert.Contains("text FreePointsText: Free points", ready);
        int points = Points();
        string paid = Run("FreePoints StartAd");
        // A finished ad adds 20 to the inventory and to the label, and the button becomes
        // non-interactable again.
        Assert.Equal(points + 20, Points());
        Assert.Contains("text Points: " + (points + 20), paid);
        Assert.Contains("button FreePoints: not interactable", paid);
    }

    [Fact]
    public void InfoBoardOpensAndClosesAndFacebookPageOpens()
    {
        Start();
        Assert.Contains("text InfoText: Follow", Run("wait 1", "GameInfo StartClick"));
        Assert.DoesNotContain("text InfoText", Run("GameInfo ExitClick"));
        Assert.Contains("open: https://www.facebook.com/", Run("Friends OpenFbPage"));
    }

    [Fact]
    public void LostConnectionReturnsToTheMenu()
    {
        // After a disconnect in a game, the next loop step goes to scene 2.
        Game();
        PhotonNetwork.Disconnect();
        Assert.StartsWith("scene 2", Screen(Run("wait 0")));
    }
}
