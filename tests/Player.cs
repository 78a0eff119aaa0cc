using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Plays the example program as a player would: the saved PlayerPrefs it starts from, then
/// commands on its standard input. Returns what it printed, a line each.
/// </summary>
static class Player
{
    /// <summary>The first state after a first open, with the listed missions already retired.</summary>
    public const string Opened = "firstOpen=1\nb0=1\nmo0=1\nt1=1\ngetDrum=5\n";

    public static string[] Play(string prefs, params string[] commands)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, prefs);
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment["PLAYERPREFS"] = file;
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        File.Delete(file);
        return output.Split('\n');
    }

    /// <summary>Retires the first missions of the Menu's list, so that later ones fill the slots.</summary>
    public static string Retired(int count) =>
        string.Concat(new[] { "run50", "coin10", "jump1", "trick1", "magnet1", "x2coin1", "drum1", "usedrum1" }.Take(count).Select(m => m + "=2\n"));

    /// <summary>The bike's positions, in the order shown.</summary>
    public static (float x, float y, float z)[] Bike(string[] lines) =>
        lines.Select(l => Regex.Match(l, @"^motorbike\(Clone\) .*position \((.+), (.+), (.+)\)$")).Where(m => m.Success)
            .Select(m => (Number(m.Groups[1].Value), Number(m.Groups[2].Value), Number(m.Groups[3].Value))).ToArray();

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
