using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the built host as its own process with some command lines and returns what it printed, so
/// statics and saved values start fresh for each run.
/// </summary>
static class Host
{
    /// <summary>One arrow: the press, then the draw, the recoil and the idle the animator would play.</summary>
    public const string Shot = "press Combat Attack\nanim Bow_BasicAttacks-SM.standing_draw_arrow 0.9\nwait 0.1\n" +
        "release Combat Attack\nanim Bow_BasicAttacks-SM.standing_aim_recoil 0.5\nwait 0.1\n" +
        "anim Bow_BasicAttacks-SM.standing_idle_01\nwait 0.1\n";

    /// <summary>A level with the rate-us popup already answered, after its first frames.</summary>
    public const string Level = "pref RateUsStatus 1\nwait 0.1\n";

    public static string Hits(params int[] rings)
    {
        return string.Concat(rings.Select(ring => Shot + "hit " + ring + "\n"));
    }

    /// <summary>From the menu scene, through the level selection, into level N (one-based).</summary>
    public static string GoToLevel(int level)
    {
        return "pref RateUsStatus 1\npref CurrentLevel " + (level - 1) + "\nwait 0.1\nclick NextButton\nwait 0.1\nscene 1\nwait 0.1\n";
    }

    public static string Run(string lines, int scene = 1)
    {
#if DEBUG
        const string configuration = "Debug";
#else
        const string configuration = "Release";
#endif
        string host = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "example", "bin", configuration, "net10.0", "example.dll"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(host);
        start.ArgumentList.Add(scene.ToString());
        using Process process = Process.Start(start);
        process.StandardInput.Write(lines);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>What the command printed, up to the next command.</summary>
    public static string Block(string output, string command, int occurrence = 1)
    {
        string[] parts = output.Split("> " + command + "\n");
        return parts.Length > occurrence ? parts[occurrence].Split("\n> ")[0] + "\n" : "(no " + command + ")";
    }
}
