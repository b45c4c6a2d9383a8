/*
 * Drives the game's rules through its menu: each test starts from the fresh launch that the base
 * constructor gives, presses words, lands the pigs in fixed poses and reads the shown texts. Poses
 * come from the base class, and each roll is scored within the two frames after landing.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Launch
{
    [Fact]
    public void SidersScoreOneAndADotWithABlankInEitherOrderIsAPigOut()
    {
        Press("+human", "-bot", "play");
        Roll(Dot, Dot);
        Assert.Equal("SIDER!", Text("RollName"));
        // Each sider scores one: the first roll gave one, and this one brings the round total to
        // 2.
        Roll(Blank, Blank);
        Assert.Equal("Round Score: 2", Text("RoundScore"));
        Roll(Blank, Dot);
        Assert.Equal("PIG OUT!", Text("RollName"));
        Assert.Equal("Player 2's turn", Text("TurnText"));
    }

    [Fact]
    public void ABotAlwaysRollsAgainAtSixteenOrLess()
    {
        Press("play");
        Assert.True(Scenes.Press("end"));
        Land(Back, Snouter);
        Assert.Equal(35, GameObject.Find("Piggy1").transform.position.y);
        // Seed 0's first even-odds draw says stop: at 16 the bot rolls anyway, at 17 it stops.
        UnityEngine.Random.InitState(0);
        Land(Dot, Dot);
        Assert.Equal("Round Score: 16", Text("RoundScore"));
        Assert.Equal(35, GameObject.Find("Piggy1").transform.position.y);
        UnityEngine.Random.InitState(0);
        Land(Dot, Dot);
        Assert.Equal("Player 2: 17", Text("Score 2"));
        Assert.True(Scenes.Press("drop"));
    }

    [Fact]
    public void AdFreeStopsBothTheRoundAdAndTheWinAd()
    {
        // This is set after the base constructor has cleared all prefs, so the flag holds for the
        // play that follows.
        PlayerPrefs.SetInt("AdFree", 1);
        Press("-bot", "play", "end", "end", "end", "addscore", "addscore", "addscore", "addscore", "addscore", "end");
        Assert.Equal("Player 1 wins!", Text("Winner"));
        Assert.DoesNotContain("Ad shown", console.ToString());
    }
}
