using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the built start (example/) as a child process with its own persistentDataPath, feeds it
/// commands and keeps each screen it printed and its log.
/// </summary>
class GameRun
{
    public const string ToMainMenu = "wait 2.2\nclick TapToContinue";
    public const string ToRound = ToMainMenu + "\nclick Play\nwait 1.5\nclick Fight";

    public readonly string DataPath;
    public readonly string Output;
    public readonly string Log;
    /// <summary>Screen 0 is the one at start; screen n is printed after command n.</summary>
    public readonly string[] Screens;

    public GameRun(string commands, string scene = null, string dataPath = null)
    {
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("boxing").FullName;
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        if (scene != null) start.ArgumentList.Add(scene);
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
        using Process process = Process.Start(start);
        var log = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        try
        {
            process.StandardInput.Write(commands + "\n");
            process.StandardInput.Close();
        }
        catch (IOException)
        {
            // The game ended before it read every command.
        }
        process.WaitForExit();
        Output = output.Result;
        Log = log.Result;
        Screens = Regex.Split(Output, "^(?=time )", RegexOptions.Multiline).Where(s => s.Length > 0).ToArray();
    }

    public string Last { get { return Screens[Screens.Length - 1]; } }

    /// <summary>The game time of the first log line that matches.</summary>
    public double LoggedAt(string pattern)
    {
        return double.Parse(Regex.Match(Log, @"^\[([\d.]+)\] .*" + pattern, RegexOptions.Multiline).Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
