using System.Diagnostics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start (example/) as the player would: a fresh data folder unless one is given, the
/// input lines on standard input, and what it printed back.
/// </summary>
public sealed class Game
{
    public readonly string Data = Directory.CreateTempSubdirectory("hidden-object-test").FullName;
    public const string StartButton = "click GameControllerMenu.LogoHolderStartBtn";

    /// <summary>A save that has passed the tutorial, which only the tutorial's own controller (not part of this code) writes.</summary>
    public const string Passed = "isTutorial i 1";

    public readonly Dictionary<string, string> Settings = new Dictionary<string, string> { ["LANGUAGE"] = "en_US" };

    string PrefsFile => Path.Combine(Data, "prefs.txt");

    bool offline;

    public Game Prefs(params string[] lines)
    {
        File.AppendAllLines(PrefsFile, lines.Select(l => l.Replace(' ', '\t')));
        return this;
    }

    /// <summary>A later launch of a player who has passed the tutorial.</summary>
    public Game Returning() => Prefs(Passed, "numberOfAppStarts i 1", "numberOfStarts i 1");

    /// <summary>A device with no network: a namespace of its own, whose loopback is down.</summary>
    public Game Offline()
    {
        offline = true;
        return this;
    }

    public string Pref(string key) =>
        File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).LastOrDefault(p => p[0] == key)?[2];

    public string Run(params string[] input)
    {
        var start = new ProcessStartInfo(offline ? "unshare" : "dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        if (offline) start.ArgumentList.Add("-n");
        if (offline) start.ArgumentList.Add("dotnet");
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.Environment["GAME_DATA_DIR"] = Data;
        foreach (var setting in Settings) start.Environment[setting.Key] = setting.Value;
        using var process = Process.Start(start);
        process.StandardInput.Write(string.Join("\n", input) + "\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("exception", output);
        return output;
    }

    /// <summary>The part of the output printed after the last input line that starts with this.</summary>
    public static string After(string output, string line)
    {
        int at = output.LastIndexOf("== " + line);
        int end = output.IndexOf("\n== ", at + 3);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }
}
