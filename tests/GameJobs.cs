/*
 * Each test starts the program from a saved state, begins a run with a fixed seed and
 * TapToPlayBtn, and then advances it with waits, swipes and clicks. It checks the printed scene
 * lines and the final prefs dump. Bike collects the bike's positions in the order its show
 * commands printed them, so bike[0], bike[1] and so on follow the script's order. Retired(n) marks
 * the first n listed missions as done, so the mission under test becomes active and its flag is
 * saved as 1.
 */
using System.Linq;
using Xunit;
using static Player;

/// <summary>
/// The Game scene's jobs, G1 to G8, reached from the Menu. The seed picks the track: with 26 the
/// middle lane can be ridden past 100, with 16 an obstacle stands in it at 55, then at 115 and 142.
/// </summary>
public class GameJobs
{
    /// <summary>
    /// With empty prefs the starter grant runs, so run50 holds the first mission slot and the
    /// default rider material 0 is worn.
    /// </summary>
    [Fact]
    public void G1_TheBikeRidesAnEndlessTrackAndCompletesTheRunMission()
    {
        var lines = Play("", "seed 26", "click TapToPlayBtn", "wait 2.2", "show MissionCompleted", "wait 2", "show motorbike(Clone)", "show HUD/Score", "prefs");
        // The banner is printed 2.2 s into the run, once 50 m are passed; run50=1 marks it
        // completed but not yet paid, since paying writes 2.
        Assert.Contains("Main Camera/Canvas/HUD/MissionCompleted/Text text \"RIDE 50 M\"", lines);
        Assert.Contains("motorbike(Clone)/Rider material racer_mat 0", lines);
        var bike = Bike(lines).Single();
        // The y bound allows for float noise around the ground level; a bike knocked down or sent
        // falling would fail it.
        Assert.True(bike.z > 95 && bike.y > -0.01f, bike.ToString());
        // The score is the truncated distance: for example, z 97.6 must print "97".
        Assert.Contains($"Main Camera/Canvas/HUD/Score text \"{(int)bike.z}\"", lines);
        Assert.Contains("run50=1", lines);
    }

    [Fact]
    public void G2_SwipesChangeLaneJumpAndPlayATrick()
    {
        // Retired(1) moves run50 out of the slots, so the flags of jump1 and trick1 can be checked
        // at the end.
        var lines = Play(Opened + Retired(1), "seed 26", "click TapToPlayBtn", "wait 0.3", "swipe right", "swipe right", "wait 0.2", "show motorbike(Clone)",
            "swipe left", "wait 0.4", "show motorbike(Clone)", "swipe up", "wait 0.1", "show motorbike(Clone)", "wait 1",
            "swipe down", "wait 0.1", "show motorbike(Clone)", "show HUD/Coins", "wait 1.7", "show HUD/Coins", "show TrickCompleted", "prefs");
        var bike = Bike(lines);
        // The first position follows two right swipes and the second follows one left swipe, so
        // these pin x at 2 and then back at 0.
        Assert.Equal(2, bike[0].x);
        Assert.Equal(0, bike[1].x);
        Assert.True(bike[2].y > 1, bike[2].ToString());
        // The expected line is rebuilt with F2 from the parsed position, so it matches the printed
        // line exactly and ties the trick animation to that same shown moment.
        Assert.Contains("motorbike(Clone) mute False animator trick1 position " + $"({bike[3].x:F2}, {bike[3].y:F2}, {bike[3].z:F2})", lines);
        // Each HUD/Coins line carries its count between the first pair of quotes, and the two
        // reads straddle the 1.7 s wait.
        var coins = lines.Where(l => l.StartsWith("Main Camera/Canvas/HUD/Coins")).Select(l => int.Parse(l.Split('"')[1])).ToArray();
        Assert.InRange(coins[1] - coins[0], 10, 15);
        Assert.Contains("Main Camera/Canvas/HUD/TrickCompleted text \"TRICK +10\"", lines);
        Assert.Contains("jump1=1", lines);
        Assert.Contains("trick1=1", lines);
    }

    [Theory]
    [InlineData(3, "magnet1=1", "MagnetIcon image on", "Coins text \"14\"")]
    [InlineData(0, "x2coin1=1", "X2CoinIcon image on", "Coins text \"15\"")]
    [InlineData(10, "drum1=1", "Drums text \"6\"", "Coins text \"5\"")]
    [InlineData(20, "getGift=1", "Coins text \"5\"", "Drums text \"5\"")]
    public void G3_PickupsGiveTheirPowers(int seed, string saved, string first, string later)
    {
        // The HUD is printed twice, 1 s apart, and each row's expected line must appear in one of
        // them. Opened starts the drums at 5, so the drum row's "6" is one pickup added.
        var lines = Play(Opened + Retired(4), "seed " + seed, "click TapToPlayBtn", "wait 1.8", "show HUD", "wait 1", "show HUD", "prefs");
        Assert.Contains(lines, l => l.StartsWith("Main Camera/Canvas/HUD/" + first));
        Assert.Contains(lines, l => l.StartsWith("Main Camera/Canvas/HUD/" + later));
        Assert.Contains(saved, lines);
        // Only icon lines carrying " fill " are compared. Their last token is a two-decimal value,
        // so an ordinal compare orders them like numbers ("0.80" > "0.45") and proves the timer
        // drains. Rows whose line is text yield no fills and pass.
        var fills = lines.Where(l => l.StartsWith("Main Camera/Canvas/HUD/" + first) && l.Contains(" fill ")).Select(l => l.Split(' ').Last()).ToArray();
        Assert.True(fills.Length == 0 || string.CompareOrdinal(fills[0], fills[1]) > 0, string.Join(" ", fills));
    }

    [Fact]
    public void G4_ACrashPlaysDeathThenOffersToContinueAndBanksTheCoins()
    {
        // Seed 16 puts an obstacle in the middle lane at 55, and nothing steers the bike, so it
        // crashes.
        var lines = Play("", "seed 16", "click TapToPlayBtn", "wait 2.5", "show motorbike(Clone)", "show Continue", "wait 1.2", "show Continue", "prefs");
        Assert.Contains(lines, l => l.StartsWith("motorbike(Clone) mute False animator die"));
        // Continue is shown twice, 1.2 s apart, but only one of those shows prints the panel
        // itself.
        Assert.Single(lines, l => l == "Main Camera/Canvas/Continue");
        Assert.Contains("Main Camera/Canvas/Continue/ContinueBtn/Price text \"x1\"", lines);
        Assert.Contains("Main Camera/Canvas/Continue/Coins text \"5\"", lines);
        Assert.Contains("money=5", lines);
    }

    [Fact]
    public void G5_ContinuePaysDrumsClearsTheWayAndCountsDown()
    {
        // Retired(7) leaves usedrum1 active. The click comes 3.7 s in, after the crash, and the
        // later 5 s wait runs the bike into the next obstacle.
        var lines = Play(Opened + Retired(7), "seed 16", "click TapToPlayBtn", "wait 3.7", "click ContinueBtn",
            "show Platform0/Obstacle", "show Countdown", "wait 1.1", "show Countdown", "wait 2", "show motorbike(Clone)", "wait 0.5", "show motorbike(Clone)", "wait 5", "show Continue/Coins", "prefs");
        Assert.Equal(2, lines.Count(l => l.StartsWith("Platform0/Obstacle")));
        Assert.Contains("Main Camera/Canvas/HUD/Countdown text \"3\"", lines);
        Assert.Contains("Main Camera/Canvas/HUD/Countdown text \"2\"", lines);
        var bike = Bike(lines);
        // The first position is read after the 2 s countdown, the second 0.5 s later; more than 10
        // of z gained proves riding resumed.
        Assert.True(bike[1].z > bike[0].z + 10, string.Join(" ", bike));
        // The continue price is "x1", so the Opened drums drop from 5 to 4.
        Assert.Contains("getDrum=4", lines);
        Assert.Contains("usedrum1=1", lines);
        Assert.Contains("Main Camera/Canvas/Continue/Coins text \"15\"", lines);
        Assert.Contains("money=15", lines);
    }

    [Fact]
    public void G5_WatchingAnAdContinuesForFree()
    {
        // No drum is spent, so getDrum stays at the Opened 5, and after 3.5 s the countdown is off
        // and the bike drives.
        var lines = Play(Opened, "seed 16", "click TapToPlayBtn", "wait 3.7", "click WatchContinue", "wait 3.5", "show HUD/Countdown", "show motorbike(Clone)", "prefs");
        Assert.Contains("Main Camera/Canvas/HUD/Countdown text off", lines);
        Assert.Contains(lines, l => l.StartsWith("motorbike(Clone) mute False animator drive"));
        Assert.Contains("getDrum=5", lines);
    }

    [Theory]
    [InlineData("hScore=20\n", "hScore=53", "money=10")]
    [InlineData("hScore=1000\n", "hScore=1000", "money=10")]
    public void G6_GameOverSavesTheScoreAndOffersDoubleCoins(string prefs, string best, string money)
    {
        // After 8.4 s the run has ended with no continue taken, and x2EarnGold then doubles the 5
        // banked coins to money=10.
        var lines = Play(prefs, "seed 16", "click TapToPlayBtn", "wait 8.4", "show Failed", "wait 0.2", "show Failed", "click x2EarnGold", "prefs");
        // TakeWhile stops at the first Interstitial line, so no Failed line may be printed before
        // the ad.
        Assert.DoesNotContain(lines.TakeWhile(l => !l.StartsWith("Interstitial")), l => l.Contains("Failed"));
        Assert.Contains("Interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID shown", lines);
        Assert.Contains("Main Camera/Canvas/Failed/Score text \"53\"", lines);
        Assert.Contains("Main Camera/Canvas/Failed/Coins text \"5\"", lines);
        Assert.Contains("myScore=53", lines);
        // A stored best of 20 is replaced by 53, while 1000 stays.
        Assert.Contains(best, lines);
        Assert.Contains(money, lines);
    }

    [Fact]
    public void G7_AfterTheRunRestartMenuAndTheGift()
    {
        // getGift=1 arms the gift. After the restart and a second 9 s run, ShowGiftScreen opens
        // it, seed 1 fixes its roll, and the tap reveals the rewards.
        var lines = Play(Opened + "getGift=1\n", "seed 16", "click TapToPlayBtn", "wait 9", "click RestartBtn", "wait 0.1", "show HUD/Score",
            "wait 9", "click ShowGiftScreen", "show Gift/Hint", "seed 1", "tap 540 960", "show Gift/Hint", "wait 1.1", "show Rewards", "click MenuBtn", "show Main/TapToPlayBtn", "prefs");
        // A score of "2" 0.1 s after RestartBtn shows the count started again from zero, not from
        // 53.
        Assert.Contains("Main Camera/Canvas/HUD/Score text \"2\"", lines);
        // The hint is asked for twice, but the tap removes it, so only the first show prints it.
        Assert.Single(lines, l => l.StartsWith("Main Camera/Canvas/Gift/Hint"));
        Assert.Contains("Main Camera/Canvas/Gift/Rewards/Coins text \"500\"", lines);
        Assert.Contains("Canvas/Main/TapToPlayBtn", lines);
        Assert.Contains("getGift=0", lines);
        // 510 is the gift's 500 added to the coins the two runs banked; the gift flag resets to 0.
        Assert.Contains("money=510", lines);
    }

    [Fact]
    public void G7_WithNoGiftTheGiftButtonGoesToTheMenu()
    {
        var lines = Play(Opened, "seed 16", "click TapToPlayBtn", "wait 9", "click ShowGiftScreen", "show Gift", "show Main/TapToPlayBtn");
        // With no gift armed, no line under Gift/ appears, and the button lands on the menu.
        Assert.DoesNotContain(lines, l => l.Contains("Gift/"));
        Assert.Contains("Canvas/Main/TapToPlayBtn", lines);
    }

    [Fact]
    public void G8_PauseOnlyWhileRidingThenCountDownOrLeave()
    {
        // The first PauseBtn comes during the ad continue's countdown and the second after it,
        // once the bike rides.
        var lines = Play(Opened, "seed 16", "click TapToPlayBtn", "wait 3.7", "click WatchContinue", "click PauseBtn", "show Pause", "wait 3.1",
            "click PauseBtn", "show Pause", "show motorbike(Clone)", "wait 0.5", "show motorbike(Clone)", "click ContinuePauseBtn", "show HUD/Countdown",
            "wait 3.1", "show motorbike(Clone)", "click PauseBtn", "click MenuPauseBtn", "show Main/TapToPlayBtn", "show BgMusic(Clone)");
        // Only one of the two Pause shows prints the panel.
        Assert.Single(lines, l => l == "Main Camera/Canvas/Pause");
        var bike = Bike(lines);
        // While paused, two reads 0.5 s apart must be identical.
        Assert.Equal(bike[0], bike[1]);
        Assert.True(bike[2].z > bike[1].z, string.Join(" ", bike));
        Assert.Contains("Main Camera/Canvas/HUD/Countdown text \"3\"", lines);
        Assert.Contains("Canvas/Main/TapToPlayBtn", lines);
        // Returning to the menu must not add a second music object.
        Assert.Single(lines, l => l.StartsWith("BgMusic(Clone)"));
    }
}
