// Runs the host as a player would: a fresh process with its own PlayerPrefs folder, fed commands on
// standard input; returns all it printed.
using System;
using System.Diagnostics;
using System.IO;

public class Host : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Host() { Directory.CreateDirectory(Prefs); }

    /// <summary>Starts the game, types the commands and returns the output once it ends.</summary>
    public string Run(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --prefs \"" + Prefs + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(string.Join("\n", commands) + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>Writes PlayerPrefs before a start, as an earlier session of play would have left them ("key=value").</summary>
    public void Saved(params string[] prefs)
    {
        File.AppendAllLines(Path.Combine(Prefs, "playerprefs.txt"), Array.ConvertAll(prefs, p => p.Replace('=', '\t')));
    }

    /// <summary>What one command printed: the lines after its echo, up to the next command.</summary>
    public static string After(string output, string command)
    {
        int at = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
        if (at < 0) return "";
        string rest = output.Substring(at + command.Length + 3);
        int next = rest.IndexOf("\n> ", StringComparison.Ordinal);
        return next < 0 ? rest : rest.Substring(0, next + 1);
    }

    public void Dispose() { Directory.Delete(Prefs, true); }
}
