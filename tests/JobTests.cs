/*
 * Drives the example's two scenes through the button words that Scenes wires, then checks what the
 * scripts leave behind: Texts, which objects are active, PlayerPrefs keys and console lines. The
 * menu tests count players and open and close panels. The game tests lay the pigs in set poses and
 * follow scores, turns, bots, wins and ads. The store tests run against the unpaid store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class JobTests : Launch
{
    [Fact]
    public void TheTutorialOpensOnTheFirstLaunchOnlyAndAReloadedMenuKeepsOneManager()
    {
        // The first load shows the tutorial and saves RanTutorial; after Relaunch the panel stays
        // hidden.
        Assert.True(Shown("InfoPanel"));
        Assert.True(PlayerPrefs.HasKey("RanTutorial"));
        Relaunch();
        Assert.False(Shown("InfoPanel"));

        // +human makes two humans; after a trip to the game and back, the menu still reads 2 and
        // only one object carries the GameController tag.
        Press("+human", "play", "menu");
        Assert.Single(GameObject.FindGameObjectsWithTag("GameController"));
        Assert.Equal("2", Text("Humans"));
    }

    [Fact]
    public void PlayerCountsStayWithinSixInAllAndAtLeastOneHuman()
    {
        // From one human and one bot, -human cannot go below one, and five +bot presses stop at
        // five because six is the total.
        Press("-human", "+bot", "+bot", "+bot", "+bot", "+bot");
        Assert.Equal(("1", "5"), (Text("Humans"), Text("Bots")));
        // At six in all, +human takes a bot away (2 and 4), and +bot takes a human away (1 and 5).
        Press("+human");
        Assert.Equal(("2", "4"), (Text("Humans"), Text("Bots")));
        Press("+bot");
        Assert.Equal(("1", "5"), (Text("Humans"), Text("Bots")));
        Press("-bot", "-bot", "-bot", "-bot", "-bot", "-bot", "+human", "+human", "+human", "+human", "+human", "+human");
        Assert.Equal(("6", "0"), (Text("Humans"), Text("Bots")));
    }

    [Fact]
    public void PlayLoadsTheGameWithTheChosenCountsAndMenuLoadsTheMenu()
    {
        Press("+human", "+bot", "play");
        DropPiggies game = GameObject.Find("DropPiggies").GetComponent<DropPiggies>();
        // Two humans and two bots fill the first four slots in order, humans first, and only those
        // four score objects stay active.
        Assert.Equal(new[] { false, false, true, true }, game.players.Take(4).Select(p => p.isBot));
        Assert.Equal(4, game.players.Count(p => p.gameObject.activeSelf));

        Press("menu");
        Assert.Equal(("2", "2"), (Text("Humans"), Text("Bots")));
        Manager manager = GameObject.FindWithTag("GameController").GetComponent<Manager>();
        // The Manager's own scene methods load the scenes too; one second of frames is enough,
        // since a load happens at the end of a frame.
        manager.GoToGameScene();
        Scenes.Wait(1);
        Assert.True(Shown("DropPiggies"));
        manager.GoToMenuScene();
        Scenes.Wait(1);
        Assert.True(Shown("NumberSelector"));
    }

    // Each pose by calculateScore's checks in their order: the first match wins.
    [Theory]
    [InlineData(60, 0, 0, 2)]
    [InlineData(-80, 0, 0, 3)]
    [InlineData(-45, 0, 0, 4)]
    [InlineData(-45, 0, -90, 4)]
    [InlineData(0, 0, -90, 1)]
    [InlineData(-30, 0, -90, 1)]
    [InlineData(-30, 0, 0, 5)]
    [InlineData(-30, 0, 90, 5)]
    [InlineData(0, 0, 90, 0)]
    [InlineData(0, 0, -30, 0)]
    public void APigAtRestIsReadInTheFirstPoseItsChecksMatch(float x, float y, float z, int state)
    {
        Press("play");
        Roll(new Vector3(x, y, z), Back);
        Assert.Equal(state, GameObject.Find("Piggy1").GetComponent<calculateScore>().GetState());
    }

    [Fact]
    public void ARollIsScoredThroughTheTablesWithTheControlsOffWhileThePigsFall()
    {
        Press("+human", "-bot", "play");
        // Once the pigs are falling, drop, swipe and end all refuse until the roll is scored.
        Assert.True(Scenes.Press("drop"));
        Assert.False(Scenes.Press("drop"));
        Assert.False(Scenes.Press("swipe"));
        Assert.False(Scenes.Press("end"));
        Lay(Back, Back);
        Scenes.Wait(5);
        Assert.Equal("DOUBLE RAZORBACK!", Text("RollName"));
        Assert.Equal("Back AND Back", Text("RollType"));
        Assert.Equal("Last Roll Score: 20", Text("LastRollScore"));

        Assert.True(Scenes.Press("swipe"));
        Lay(Snouter, Jowler);
        Scenes.Wait(5);
        Assert.Equal("SNOUTER + LEANING JOWLER!", Text("RollName"));
        // Round Score 45 is the first roll's 20 plus 25 for this one.
        Assert.Equal("Round Score: 45", Text("RoundScore"));

        // A Pig Out wipes the round, banks nothing for player 1 and passes the turn.
        Roll(Dot, Blank);
        Assert.Equal("PIG OUT!", Text("RollName"));
        Assert.Equal("Last Roll Score: RESET", Text("LastRollScore"));
        Assert.Equal("Round Score: 0", Text("RoundScore"));
        Assert.Equal("Player 2's turn", Text("TurnText"));
        Assert.Equal("Player 1: 0", Text("Score 1"));
    }

    [Fact]
    public void EndTurnBanksTheRoundAndNamesTheNextPlayer()
    {
        Press("-bot", "play");
        // With one human and no bots, ending the turn banks the 5 and gives the turn back to the
        // same player as Your turn.
        Roll(Back, Dot);
        Press("end");
        Assert.Equal("Player 1: 5", Text("Score 1"));
        Assert.Equal("Round Score: 0", Text("RoundScore"));
        Assert.Equal("Your turn", Text("TurnText"));
    }

    [Fact]
    public void ABotPlaysItsOwnTurnAndHandsTheControlsBack()
    {
        // End hands the turn to the bot, which rolls on its own before the drop button works for
        // the human again.
        Press("play", "end");
        Assert.NotEqual("", Text("RollName"));
        Assert.Equal("Your turn", Text("TurnText"));
        Assert.True(Scenes.Press("drop"));
    }

    [Fact]
    public void ReachingOneHundredWinsTurnsTheControlsOffAndShowsAnAdLater()
    {
        // Four addscore presses give 80, and Back with Back adds 20, which reaches exactly 100.
        Press("play", "addscore", "addscore", "addscore", "addscore");
        Roll(Back, Back);
        Assert.Equal("Player 1 wins!", Text("Winner"));
        Assert.Equal("Player 1: 100", Text("Score 1"));
        Assert.False(Scenes.Press("drop"));
        Assert.False(Scenes.Press("end"));
        // No ad shows in the first 1.4 s of frames after the winning roll; one does within the
        // next 0.2 s.
        Scenes.Wait(1.4f);
        Assert.DoesNotContain("Ad shown", console.ToString());
        Scenes.Wait(0.2f);
        Assert.Contains("Ad shown: rewardedVideo", console.ToString());
    }

    [Fact]
    public void AnAdShowsAfterEveryThirdFullRoundOfPlayers()
    {
        // With one player, each end closes a full round, so the third end shows the ad.
        Press("-bot", "play", "end", "end");
        Assert.DoesNotContain("Ad shown", console.ToString());
        Press("end");
        Assert.Contains("Ad shown: default", console.ToString());
    }

    [Fact]
    public void InfoAndShopPanelsShowAndHideWithTheButtons()
    {
        Assert.False(Shown("ShopButton"));
        Press("close", "shop");
        Assert.True(Shown("ShopPanel"));
        Assert.False(Shown("InfoButton") || Shown("QuitButton"));
        Press("back", "info");
        Assert.False(Shown("ShopPanel") || Shown("ShopButton"));
        Press("close");
        Assert.True(Shown("InfoButton") && Shown("ShopButton") && Shown("QuitButton"));

        Press("play", "info");
        Assert.True(Shown("InfoPanel"));
        Assert.False(Shown("InfoButton"));
        Press("close");
        Assert.True(Shown("InfoButton"));
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesTheMusicAndSwapsItsSprite()
    {
        AudioSource music = GameObject.Find("GameManager").GetComponent<AudioSource>();
        Press("sound");
        Assert.True(music.mute);
        Assert.Equal("muted", GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        Press("sound");
        Assert.False(music.mute);
        Assert.Equal("unmuted", GameObject.Find("SoundButton").GetComponent<Image>().sprite.name);
        // The game scene's sound button acts on the same GameManager AudioSource that the test
        // took from the menu.
        Press("play", "sound");
        Assert.True(music.mute);
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndOnlyAPurchaseOfRemoveAdsSavesAdFree()
    {
        Press("close", "shop", "buy");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'remove_ads'", console.ToString());
        Assert.False(PlayerPrefs.HasKey("AdFree"));
        Assert.True(Shown("ShopPanel"));

        // Calling ProcessPurchase directly stands in for a paid store: another product id changes
        // nothing, while remove_ads saves AdFree and closes the shop.
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("other")));
        Assert.False(PlayerPrefs.HasKey("AdFree"));
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("remove_ads")));
        Assert.True(PlayerPrefs.HasKey("AdFree"));
        Assert.False(Shown("ShopPanel"));
        Assert.True(Shown("ShopButton"));
    }

    [Fact]
    public void RestoringPurchasesRunsOnAnApplePlatformOnly()
    {
        Press("close", "shop", "restore");
        Assert.Contains("Not supported on this platform. Current = LinuxPlayer", console.ToString());
        Assert.True(Shown("ShopPanel"));
        // The platform is LinuxPlayer until the test sets IPhonePlayer, whose restore answers true
        // at once and closes the panel.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Press("restore");
        Assert.Contains("RestorePurchases continuing: True", console.ToString());
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void AddScoreGivesPlayerOneTwentyAndPrintAngleNamesEachPigsAngles()
    {
        Press("play", "addscore");
        Assert.Equal("Player 1: 20", Text("Score 1"));
        Roll(Back, Jowler);
        Press("angles");
        // Jowler's -30 degrees is read back as 330, since eulerAngles adds 360 and takes the
        // remainder modulo 360: -30 + 360 = 330.
        Assert.Contains("Piggy1: (60.0, 0.0, 0.0)", console.ToString());
        Assert.Contains("Piggy2: (330.0, 0.0, 0.0)", console.ToString());
    }
}
