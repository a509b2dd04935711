using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// One run of the example, typed into as a player would, with its own prefs file.
/// </summary>
public sealed class Game : IDisposable {

    public readonly string Prefs = Path.GetTempFileName();
    readonly Process Run;
    readonly System.Threading.Tasks.Task<string> Errors;

    //saved: the prefs file's lines before the run
    public Game(string saved = "") {
        File.WriteAllText(Prefs, saved);
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        // Each run gets its own temp prefs file through PLAYERPREFS, so tests never share
        // progress.
        start.Environment["PLAYERPREFS"] = Prefs;
        Run = Process.Start(start);
        Run.StandardInput.AutoFlush = true;
        // Stderr is drained in the background so a full error pipe cannot stall the run while
        // stdout is read.
        Errors = Run.StandardError.ReadToEndAsync();
    }

    /// <summary>
    /// Types the commands, and returns what the game printed up to the last one's end.
    /// </summary>
    public string Play(string commands) {
        Run.StandardInput.WriteLine(commands + "\nwait 0");
        StringBuilder output = new StringBuilder();
        // The echo of the appended wait 0 ends this batch and is not returned; a closed stdout
        // also ends it.
        for (string line; (line = Run.StandardOutput.ReadLine()) != null && line != "> wait 0";) {
            output.Append(line).Append('\n');
        }
        return output.ToString();
    }

    public void Dispose() {
        Run.StandardInput.Close();
        Run.WaitForExit();
        File.Delete(Prefs);
        // Errors.Result blocks until stderr closes, so it is read only after the process has
        // exited.
        Assert.DoesNotContain("Exception", Errors.Result);
    }
}
