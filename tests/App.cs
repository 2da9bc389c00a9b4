using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// The scripts keep static state: the app runs in its own process, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs example/ as a user does: types commands and reads what it prints up to the next prompt.
sealed class App : IDisposable
{
    readonly Process process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
    {
        RedirectStandardInput = true,
        RedirectStandardOutput = true
    });

    public App() => Read();

    // Starts from no saved progress, or from the progress given as key, value pairs.
    public static App Fresh(params object[] saved)
    {
        UnityEngine.PlayerPrefs.DeleteAll();
        for (int i = 0; i < saved.Length; i += 2)
            UnityEngine.PlayerPrefs.SetInt((string)saved[i], (int)saved[i + 1]);
        return new App();
    }

    public string Do(params string[] commands)
    {
        var output = new StringBuilder();
        foreach (var command in commands)
        {
            process.StandardInput.WriteLine(command);
            output.Append(Read());
        }
        return output.ToString();
    }

    // The line of `show` that names the object, trimmed; null when it is not shown.
    public static string Line(string show, string name) =>
        show.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));

    // The text shown in quotes after NAME.
    public static string Text(string show, string name) => Regex.Match(show, "\n *" + Regex.Escape(name) + " \"(.*?)\"").Groups[1].Value;

    string Read()
    {
        var output = new StringBuilder();
        while (output.Length < 2 || output[^2] != '>' || output[^1] != ' ')
        {
            int c = process.StandardOutput.Read();
            if (c < 0)
                throw new EndOfStreamException(output.ToString());
            output.Append((char)c);
        }
        return output.ToString(0, output.Length - 2);
    }

    public void Dispose()
    {
        process.StandardInput.WriteLine("quit");
        process.WaitForExit();
    }

    // The answers of an exercise chapter by question, from the texts the scene loads.
    public static Dictionary<string, string> Answers(int chapter) =>
        Texts("qtext" + chapter).Zip(Texts("atext" + chapter)).ToDictionary(p => p.First, p => p.Second);

    static string[] Texts(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name + ".txt")).Split('/').Select(s => s.Trim()).ToArray();
}
