/*
 * Checks the game's rules in two ways. SlideSide calls the private slideSide method on a
 * Controller or Menu by reflection. The other tests pass Play a starting preferences text and text
 * commands (click, swipe, wait, seed, net, tap, show, prefs), then search the returned lines for
 * object state and saved entries. Tests that depend on chance fix it with a "seed" command before
 * that step.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Player;

/// <summary>The rules that the jobs rest on.</summary>
public class Rules
{
    /// <summary>
    /// Finds slideSide as a non-public instance method on the object's runtime type and invokes it
    /// with the given arguments; the result is unboxed to int, so slideSide must return exactly an
    /// int.
    /// </summary>
    static int SlideSide(object script, params object[] swipe) =>
        (int)script.GetType().GetMethod("slideSide", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, swipe);

    /// <summary>
    /// Pure axis swipes map to codes: +x gives 1, -x gives 2, +y gives 3, -y gives 4; diagonals
    /// such as (0.8, 0.6) give 0, so a swipe counts only near an axis.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1)]
    [InlineData(-1, 0, 2)]
    [InlineData(0, 1, 3)]
    [InlineData(0, -1, 4)]
    [InlineData(0.8f, 0.6f, 0)]
    [InlineData(-0.6f, -0.8f, 0)]
    public void RideSwipesCountOnlyWithinTheirBands(float x, float y, int side)
    {
        Assert.Equal(side, SlideSide(new Controller(), new Vector2(x, y)));
    }

    /// <summary>
    /// Only the horizontal travel decides: 600→700 (+100) and 100→151 (+51) give 1, 600→500 (-100)
    /// gives 2, and 600→650 (exactly +50) gives 0, so the distance must exceed 50.
    /// </summary>
    [Theory]
    [InlineData(600, 700, 1)]
    [InlineData(100, 151, 1)]
    [InlineData(600, 500, 2)]
    [InlineData(600, 650, 0)]
    public void MenuSwipesGoByMoreThan50PixelsAcross(float start, float finish, int side)
    {
        Assert.Equal(side, SlideSide(new Menu(), new Vector2(start, 900), new Vector2(finish, 100)));
    }

    [Theory]
    [InlineData("BikersBtn", "Bikers", "right left", "3000")]
    [InlineData("BikersBtn", "Bikers", "left left", "6000")]
    [InlineData("MotorsBtn", "Motors", "left left left right", "10000")]
    [InlineData("TricksBtn", "Tricks", "left left", "10000")]
    public void CarouselsShowThePriceOfTheIndexReached(string open, string screen, string swipes, string price)
    {
        // For "right left" this yields click BikersBtn, wait 1.1, swipe right, wait 0.5, swipe
        // left, wait 0.5; the waits let each transition finish before the next input.
        var commands = new[] { "click " + open, "wait 1.1" }.Concat(swipes.Split(' ').SelectMany(s => new[] { "swipe " + s, "wait 0.5" }));
        Assert.Contains($"Canvas/{screen}/Price text \"{price}\"", Play("", commands.Append("show " + screen).ToArray()));
    }

    [Theory]
    [InlineData("BikersBtn", "BikerBuyBtn", "b1=1")]
    [InlineData("MotorsBtn", "MotorBuyBtn", "mo1=1")]
    [InlineData("TricksBtn", "TrickBuyBtn", "t2=1")]
    public void TooFewCoinsBuyNothing(string open, string buy, string owned)
    {
        // With money 2999 and a buy click after one left swipe, the saved money must stay 2999 and
        // no ownership entry may appear.
        var lines = Play(Opened + "money=2999\n", "click " + open, "wait 1.1", "swipe left", "wait 0.5", "click " + buy, "prefs");
        Assert.Contains("money=2999", lines);
        Assert.DoesNotContain(owned, lines);
    }

    [Fact]
    public void OfflineNoBannerNorInterstitialIsShown()
    {
        var lines = Play("", "net off", "seed 16", "click TapToPlayBtn", "wait 9", "click MenuBtn", "wait 0.1");
        // Assert.Equal against a one-item array proves the banner is the only line ending in "
        // shown", so no interstitial appeared.
        Assert.Equal(new[] { "Banner YOUR_ADMOB_BANNER_UNIT_ID shown" }, lines.Where(l => l.EndsWith(" shown")));
    }

    [Fact]
    public void SkippingAMissionCosts2500AndNeedsThem()
    {
        // 2499 is one short of the 2500 cost: the prompt text is shown, but the coin10 slot does
        // not move to state 2.
        var lines = Play(Opened + "money=2499\n", "click MissionsBtn", "click MissionUnlockBtn 1", "click MissionsYesBtn", "show Prompt/Text", "prefs");
        Assert.Contains("Canvas/Missions/Prompt/Text text \"SKIP FOR 2500?\"", lines);
        Assert.DoesNotContain("coin10=2", lines);
        // Exactly 2500 is enough: money drops to 0, coin10 is saved as 2, trick1 fills its slot
        // and the prompt closes.
        lines = Play(Opened + "money=2500\n", "click MissionsBtn", "click MissionUnlockBtn 1", "click MissionsYesBtn", "show Missions", "prefs");
        Assert.Contains("coin10=2", lines);
        Assert.Contains("money=0", lines);
        Assert.Contains("Canvas/Missions/trick1/Text text \"DO A TRICK\"", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("Canvas/Missions/Prompt"));
    }

    [Fact]
    public void WithFewerThanThreeMissionsLeftTheSlotsShowADash()
    {
        // Here a biker mission fills one slot and two slots show a dash; m1 and m2 stay null, and
        // confirming on a dash slot leaves money at 3000.
        var lines = Play(Opened + Retired(8) + "motor1=2\nmoney=3000\n", "click MissionsBtn", "show Missions", "click MissionUnlockBtn 2", "click MissionsYesBtn", "prefs");
        Assert.Contains("Canvas/Missions/biker1/Text text \"BUY A BIKER\"", lines);
        Assert.Equal(2, lines.Count(l => l == "Canvas/Missions/-/Text text \"-\""));
        Assert.Contains("m1=null", lines);
        Assert.Contains("m2=null", lines);
        Assert.Contains("money=3000", lines);
    }

    [Fact]
    public void MissionsCountOnlyWhileInASlotAndShowCompletedInTheMenu()
    {
        // The down and up swipes earn run50 and jump1, which the menu shows as MCompleted, while
        // coin10 stays in New State and trick1 is not recorded.
        var lines = Play(Opened, "seed 26", "click TapToPlayBtn", "wait 0.3", "swipe down", "wait 2", "swipe up", "wait 1",
            "click PauseBtn", "click MenuPauseBtn", "click MissionsBtn", "show Missions", "prefs");
        Assert.Contains("run50=1", lines);
        Assert.Contains("jump1=1", lines);
        Assert.DoesNotContain("trick1=1", lines);
        Assert.Contains("Canvas/Missions/run50 animator MCompleted", lines);
        Assert.Contains("Canvas/Missions/jump1 animator MCompleted", lines);
        Assert.Contains("Canvas/Missions/coin10 animator New State", lines);
    }

    [Fact]
    public void TheBikeKeepsToTheThreeLanesAndJumpsOnceUntilItLands()
    {
        var lines = Play("", "seed 26", "click TapToPlayBtn", "swipe left", "wait 0.3", "swipe left", "wait 0.3", "show motorbike(Clone)",
            "swipe right", "wait 0.3", "swipe right", "wait 0.3", "swipe right", "wait 0.3", "show motorbike(Clone)",
            "swipe up", "swipe up", "wait 0.15", "show motorbike(Clone)");
        // Two lefts must end at x = -2 and three rights from there at x = 2, so the bike never
        // leaves ±2; after two quick ups the height must lie in 1..1.9.
        var bike = Bike(lines);
        Assert.Equal(-2, bike[0].x);
        Assert.Equal(2, bike[1].x);
        Assert.InRange(bike[2].y, 1, 1.9f);
    }

    [Theory]
    [InlineData(16, "", true)]
    [InlineData(22, "", true)]
    [InlineData(2, "", true)]
    [InlineData(26, "", false)]
    [InlineData(26, "wait 1.6\nswipe left", true)]
    public void HitsKillFromTheFrontOrSideButTheLowTrainCanBeRidden(int seed, string steer, bool dies)
    {
        // An empty steer adds an empty command line; "wait 1.6\nswipe left" adds two commands
        // before the 3 s wait.
        var lines = Play("", ("seed " + seed + "\nclick TapToPlayBtn\n" + steer + "\nwait 3\nshow motorbike(Clone)").Split('\n'));
        Assert.Equal(dies, lines.Any(l => l.StartsWith("motorbike(Clone) mute False animator die")));
    }

    [Fact]
    public void EachContinueInARunCostsOneDrumMoreUntilTooFewAreLeft()
    {
        // The shown prices must read x1, x2 and x3 in order; the last click leaves 2 drums on
        // screen and getDrum=2 in prefs.
        var lines = Play(Opened, "seed 16", "click TapToPlayBtn", "wait 3.7", "show ContinueBtn/Price", "click ContinueBtn", "wait 8", "show ContinueBtn/Price",
            "click ContinueBtn", "wait 8", "show ContinueBtn/Price", "click ContinueBtn", "show Continue/Drums", "prefs");
        Assert.Equal(new[] { "\"x1\"", "\"x2\"", "\"x3\"" }, lines.Where(l => l.Contains("Price text")).Select(l => l.Split(' ').Last()));
        Assert.Contains("Main Camera/Canvas/Continue/Drums text \"2\"", lines);
        Assert.Contains("getDrum=2", lines);
    }

    [Theory]
    [InlineData(1, "Coins text \"500\"", "money=505")]
    [InlineData(0, "Drum image on", "getDrum=6")]
    [InlineData(117, "Biker/Rider material racer_mat 1", "b1=1")]
    [InlineData(8, "Motor/Body material motorbike_mat 1", "mo1=1")]
    [InlineData(10, "Trick/Preview animator drive_trick_02", "t2=1")]
    [InlineData(12, "", "getDrum=5")]
    public void TheGiftRewardGoesByItsBand(int seed, string shown, string saved)
    {
        // The first seed fixes the run; the second, set just before the tap, picks the reward;
        // every case must reset getGift to 0.
        var lines = Play(Opened + "getGift=1\n", "seed 16", "click TapToPlayBtn", "wait 9", "click ShowGiftScreen", "seed " + seed,
            "tap 540 960", "wait 1.1", "show Rewards", "prefs");
        // With an empty shown, Contains("") is always true, so this demands that no Rewards line
        // is output at all.
        Assert.Equal(shown != "", lines.Any(l => l.StartsWith("Main Camera/Canvas/Gift/Rewards/") && l.Contains(shown)));
        Assert.Contains(saved, lines);
        Assert.Contains("getGift=0", lines);
    }
}
