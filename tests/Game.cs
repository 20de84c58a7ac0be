using System.Diagnostics;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start (example/) as the player would: a fresh data folder unless one is given, the
/// input lines on standard input, and what it printed back.
/// </summary>
public sealed class Game
{
    public readonly string Data = Directory.CreateTempSubdirectory("hidden-object-test").FullName;
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string> { ["LANGUAGE"] = "en_US" };

    string PrefsFile => Path.Combine(Data, "prefs.txt");

    /// <summary>A save that has passed the tutorial, which only the tutorial's own controller (not part of this code) writes.</summary>
    public Game Prefs(params string[] lines)
    {
        File.AppendAllLines(PrefsFile, lines.Select(l => l.Replace(' ', '\t')));
        return this;
    }

    public string Pref(string key) =>
        File.ReadAllLines(PrefsFile).Select(l => l.Split('\t')).LastOrDefault(p => p[0] == key)?[2];

    public string Run(params string[] input)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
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

    /// <summary>The part of the output printed after the input line that starts with this.</summary>
    public static string After(string output, string line)
    {
        int at = output.IndexOf("== " + line);
        int end = output.IndexOf("\n== ", at + 3);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }
}
