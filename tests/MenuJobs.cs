/*
 * Each test starts the program from a saved prefs state, drives the menu with clicks, keys, swipes
 * and taps, and checks the printed scene lines and the final prefs dump. Opened reproduces what a
 * first open saves, so tests that start from it skip the starter grant. Retired(n) marks the first
 * n missions as done, so that later missions fill the slots. Money is set in the prefs when a
 * purchase is tested.
 */
using System.Linq;
using Xunit;
using static Player;

/// <summary>The Menu scene's jobs, M1 to M11, played through the example.</summary>
public class MenuJobs
{
    [Fact]
    public void M1_FirstOpenGrantsTheStarterKitAndFillsTheMenu()
    {
        // With no prefs at all, the first open grants the starter kit, fills three mission slots
        // and shows the banner.
        var lines = Play("", "show Top", "show HighScore", "show BgMusic(Clone)", "prefs");
        Assert.Contains("Banner YOUR_ADMOB_BANNER_UNIT_ID shown", lines);
        Assert.Contains("Canvas/Top/Coins text \"0\"", lines);
        // The Gas label shows the getDrum count, so the starter's 5 drums print as "5".
        Assert.Contains("Canvas/Top/Gas text \"5\"", lines);
        Assert.Contains("Canvas/Main/HighScore text \"HIGH SCORE 0\"", lines);
        Assert.Contains("BgMusic(Clone) mute False", lines);
        foreach (var pref in new[] { "b0=1", "mo0=1", "t1=1", "getDrum=5", "m0=run50", "m1=coin10", "m2=jump1", "m2info=JUMP ONCE" })
            Assert.Contains(pref, lines);
    }

    [Fact]
    public void M1_LaterOpenShowsTheSavedStateAndGrantsNothing()
    {
        // firstOpen=1 skips the grant, so the labels read the stored 300 coins, 2 drums and 120
        // best score.
        var lines = Play("firstOpen=1\nmoney=300\ngetDrum=2\nhScore=120\n", "show Top", "show HighScore", "prefs");
        Assert.Contains("Canvas/Top/Coins text \"300\"", lines);
        Assert.Contains("Canvas/Top/Gas text \"2\"", lines);
        Assert.Contains("Canvas/Main/HighScore text \"HIGH SCORE 120\"", lines);
        Assert.DoesNotContain("b0=1", lines);
    }

    [Fact]
    public void M2_MusicAndSoundToggleMuteAndGreyTheirIcons()
    {
        var lines = Play("", "click MusicBtn", "show BgMusic(Clone)", "show MusicBtn", "click MusicBtn", "show BgMusic(Clone)",
            "click SoundBtn", "show SoundBtn", "prefs", "click TapToPlayBtn", "wait 0.1", "show motorbike(Clone)", "show BgMusic(Clone)");
        // After muting and unmuting, music stays unmuted into the game scene, which is the third
        // line, printed after Play.
        Assert.Equal(new[] { "BgMusic(Clone) mute True", "BgMusic(Clone) mute False", "BgMusic(Clone) mute False" }, lines.Where(l => l.StartsWith("BgMusic")));
        Assert.Contains("Canvas/Main/MusicBtn image on RGBA(107, 107, 107, 255) fill 1.00", lines);
        Assert.Contains("Canvas/Main/MusicBtn/Icon image on RGBA(107, 107, 107, 255) fill 1.00", lines);
        Assert.Contains("Canvas/Main/SoundBtn image on RGBA(107, 107, 107, 255) fill 1.00", lines);
        // The prefs store 1 for muted: music ends at 0 after being turned back on, and sound at 1
        // after one click.
        Assert.Contains("music=0", lines);
        Assert.Contains("sound=1", lines);
        // The sound setting carries into the game, so the bike's audio starts muted.
        Assert.Contains(lines, l => l.StartsWith("motorbike(Clone) mute True"));
    }

    [Theory]
    [InlineData("click TapToPlayBtn")]
    [InlineData("tap 540 960")]
    public void M3_PlayDestroysTheBannerAndLoadsTheGame(string play)
    {
        // The tap at 100,100 misses the play area and starts nothing, so the HUD appears only
        // after the row's play command.
        var lines = Play("", "tap 100 100", "show HUD", play, "wait 0.1", "show HUD/Score");
        Assert.Equal(new[] { "Banner YOUR_ADMOB_BANNER_UNIT_ID shown", "Banner YOUR_ADMOB_BANNER_UNIT_ID destroyed" }, lines.Where(l => l.StartsWith("Banner")));
        Assert.Single(lines, l => l.StartsWith("Main Camera/Canvas/HUD/Score text"));
    }

    /// <summary>
    /// Each row names a shop button, its screen, its buy and select buttons, and the price of the
    /// second item, followed by the pref and mission flags set by buying and the pref and material
    /// set by choosing.
    /// </summary>
    [Theory]
    [InlineData("BikersBtn", "Bikers", "BikerBuyBtn", "BikerSelectBtn", "3000", "b1=1", "biker1=1", "bikerMat=1", "Rider material racer_mat 1")]
    [InlineData("MotorsBtn", "Motors", "MotorBuyBtn", "MotorSelectBtn", "5000", "mo1=1", "motor1=1", "motorMat=1", "Body material motorbike_mat 1")]
    public void M4_M5_ShopsBrowseBuyAndDressTheRider(string open, string screen, string buy, string select, string price, string owned, string mission, string chosen, string dressed)
    {
        // Retired(8) retires every mission in the list, so biker1 and motor1 can take a slot. The
        // left swipe moves to the second item, for example 5500 - 3000 leaves money=2500.
        var lines = Play(Opened + Retired(8) + "money=5500\n", "click " + open, "wait 1.1", "swipe left", "wait 0.5", "show " + screen,
            "click " + buy, "show " + screen, "click " + select, "wait 1.1", "show motorbike_Prefab", "show Main", "prefs");
        Assert.Contains($"Canvas/{screen}/Price text \"{price}\"", lines);
        // The buy button is printed before the purchase and the select button after it, so the
        // screen swaps them.
        Assert.Contains($"Canvas/{screen}/{buy}", lines);
        Assert.Contains($"Canvas/{screen}/{select}", lines);
        Assert.Contains("money=" + (5500 - int.Parse(price)), lines);
        Assert.Contains(owned, lines);
        Assert.Contains(mission, lines);
        Assert.Contains(chosen, lines);
        Assert.Contains("motorbike_Prefab/" + dressed, lines);
        Assert.Contains("Canvas/Main", lines);
    }

    [Fact]
    public void M6_TricksPlayTheirPreviewsAndCanBeBought()
    {
        // Retired(2) keeps trick1 in a slot; Trick1 is already owned from Opened, and the swipe
        // selects Trick2.
        var lines = Play(Opened + Retired(2) + "money=6000\n", "click TricksBtn", "show TrickRow/Trick1", "swipe left", "wait 0.5",
            "show Tricks", "show TrickRow/Trick2", "click TrickBuyBtn", "show Tricks", "click TrickMenuBtn", "show motorbike_Prefab", "prefs");
        Assert.Contains("TrickRow/Trick1 animator drive_trick_01", lines);
        Assert.Contains("TrickRow/Trick2 animator drive_trick_02", lines);
        Assert.Contains("Canvas/Tricks/Price text \"5000\"", lines);
        Assert.Contains("Canvas/Tricks/Owned", lines);
        // 6000 - 5000 = 1000 after buying the second trick.
        Assert.Contains("money=1000", lines);
        Assert.Contains("t2=1", lines);
        Assert.Contains("trick1=1", lines);
        Assert.Contains("motorbike_Prefab", lines);
    }

    [Fact]
    public void M7_MissionsPayRetireAndPromptToSkip()
    {
        // run50=1 is completed but unpaid. Unlocking slot 0 pays 1000, writes run50=2 and pulls
        // coin10 into m0. Slot 1 holds an unfinished mission, so its unlock asks to skip.
        var lines = Play(Opened + "run50=1\n", "click MissionsBtn", "show Missions", "click MissionUnlockBtn 0", "show Missions",
            "click MissionUnlockBtn 1", "show Prompt", "click MissionsNoBtn", "show Prompt", "click MissionsMenuBtn", "show Main", "prefs");
        Assert.Contains("Canvas/Missions/run50 animator MCompleted", lines);
        Assert.Contains("Canvas/Missions/run50/Text text \"RIDE 50 M\"", lines);
        Assert.Contains("Canvas/Missions/coin10/Done image off RGBA(255, 255, 255, 255) fill 1.00", lines);
        Assert.Contains("Canvas/Missions/trick1/Text text \"DO A TRICK\"", lines);
        // The prompt text is shown once, and MissionsNoBtn closes it before the second show.
        Assert.Single(lines, l => l.StartsWith("Canvas/Missions/Prompt/Text"));
        Assert.Contains("Canvas/Main", lines);
        Assert.Contains("run50=2", lines);
        Assert.Contains("money=1000", lines);
        Assert.Contains("m0=coin10", lines);
    }

    [Fact]
    public void M8_EscapeLeavesCarouselsAndOpensTheExitPrompt()
    {
        // Escape closes the carousel back to the menu, then opens the exit prompt; after No,
        // escape and Yes end the program.
        var lines = Play("", "click BikersBtn", "wait 1.1", "key escape", "wait 1.1", "show Main/TapToPlayBtn",
            "key escape", "show Exit", "show motorbike_Prefab", "click ExitNoBtn", "show motorbike_Prefab", "key escape", "click ExitYesBtn", "show Canvas");
        Assert.Single(lines, l => l == "Canvas/Main/TapToPlayBtn");
        Assert.Contains("Canvas/Exit/ExitYesBtn", lines);
        // The preview is shown twice around the exit prompt, but only one show finds it.
        Assert.Single(lines, l => l == "motorbike_Prefab");
        // The output ends with a newline, so Split leaves a trailing empty line, which is skipped
        // to reach the last printed word.
        Assert.Equal("Quit", lines.Last(l => l != ""));
    }

    [Fact]
    public void M9_AdsPayOnlyWhenFinishedAndOnline()
    {
        // The ad outcomes, with net off and on, leave coins at 1000 and drums at 8, up from the
        // starter's 0 and 5.
        var lines = Play("", "click Free1000G", "ad skipped", "click Free1000G", "ad failed", "click FreeDrum", "net off", "click FreeDrum",
            "net on", "click FreeDrum", "show Top", "prefs");
        Assert.Contains("Canvas/Top/Coins text \"1000\"", lines);
        Assert.Contains("Canvas/Top/Gas text \"8\"", lines);
        Assert.Contains("money=1000", lines);
        Assert.Contains("getDrum=8", lines);
    }

    [Fact]
    public void M10_MoreGamesOpensTheStore()
    {
        // Only the prefix of the printed Opened line is checked.
        Assert.Contains(Play("", "click MoreGamesBtn"), l => l.StartsWith("Opened https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void M11_TheLeaderboardShowsTheBestScoreReported()
    {
        // The first leaderboard view comes before any run; the second comes after a 9 s run has
        // saved a best score.
        var lines = Play("", "click SignLeaderBoard", "seed 16", "click TapToPlayBtn", "wait 9", "click MenuBtn", "click SignLeaderBoard", "prefs");
        // Substring(7) strips the seven characters of "hScore=", leaving the number that the
        // leaderboard must report.
        var best = lines.Single(l => l.StartsWith("hScore=")).Substring(7);
        Assert.Equal(new[] { "Leaderboard LEADERBOARD_ID_PLACEHOLDER: no scores", "Leaderboard LEADERBOARD_ID_PLACEHOLDER: " + best },
            lines.Where(l => l.StartsWith("Leaderboard")));
    }
}
