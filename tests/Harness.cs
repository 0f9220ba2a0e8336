// Runs the game as player/ starts it, each step of a test in a new process of its own (the game keeps
// its state in statics, as a process does): a data folder for the test, scene 0, then the player's
// typed commands through the engine stand-in's loop. The parent serves the network clock.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public static class Game
{
    /// <summary>
    /// −1 marks the parent. A child sets its step from the arguments, so the same Run call there
    /// runs only that step.
    /// </summary>
    static int step = -1;
    public static string DataPath => Environment.GetEnvironmentVariable("GAME_DATA_PATH");

    // each step is a new start of the game on the test's data folder
    public static void Run(Action[] steps, [CallerMemberName] string test = null)
    {
        if (step >= 0)
        {
            Program.AddScenes();
            Engine.LoadScene(0);
            steps[step]();
            return;
        }
        Type type = steps[0].Method.DeclaringType;
        while (type.IsNested) type = type.DeclaringType;
        // One fresh folder serves all steps of this test, so later steps see what earlier ones
        // saved. A failing step throws before the delete, which leaves the folder in place.
        string data = Path.Combine(Path.GetTempPath(), "idle-rpg-tests", Guid.NewGuid().ToString("N"));
        // Serve starts one listener per process and returns at once on later calls.
        Clock.Serve();
        for (int i = 0; i < steps.Length; i++)
        {
            ProcessStartInfo p = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string a in new[] { typeof(Game).Assembly.Location, type.FullName, test, i.ToString() }) p.ArgumentList.Add(a);
            p.Environment["GAME_DATA_PATH"] = data;
            p.Environment["IDLE_TIME_URL"] = Clock.Url;
            using Process child = Process.Start(p);
            // Stderr is read in the background while stdout is read to its end, so neither pipe
            // can fill and stall the child.
            Task<string> err = child.StandardError.ReadToEndAsync();
            string output = child.StandardOutput.ReadToEnd();
            child.WaitForExit();
            // The output is shown whole, and the log only as its last 4000 characters.
            Assert.True(child.ExitCode == 0, "step " + i + " failed:\n" + output + "\n--- log (tail) ---\n" + Tail(err.Result));
        }
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    public static void Run(Action body, [CallerMemberName] string test = null) { Run(new[] { body }, test); }

    static string Tail(string s) { return s.Length > 4000 ? s.Substring(s.Length - 4000) : s; }

    // the child: runs one step of one test
    public static int Main(string[] args)
    {
        // Under "dotnet <assembly>" the assembly path is not passed, so the arguments are: type,
        // test name, step.
        step = int.Parse(args[2]);
        try
        {
            Type type = typeof(Game).Assembly.GetType(args[0]);
            // A failing test throws through Invoke, wrapped in TargetInvocationException. Any
            // other exception ends the process with a non-zero code too.
            type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
            return 1;
        }
    }

    // typed commands, as at the player's prompt; returns what they printed
    public static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        // All commands run as one newline-separated script in a single engine run.
        Engine.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString();
    }

    public static string Screen => Engine.Screen();
}

// the network clock the game asks (IDLE_TIME_URL): an HTTP server on this machine that sends a Date header
public static class Clock
{
    static HttpListener listener;
    public static string Url { get; private set; }

    // on a free port of this machine
    public static void Serve()
    {
        // Tests in one process may call this together, and only the first starts a listener.
        lock (typeof(Clock))
        {
            if (listener != null) return;
            // Starts at a random port from 20000 to 39999 and steps upward. A port already taken
            // fails Start and is skipped.
            for (int port = new System.Random().Next(20000, 40000); listener == null; port++)
            {
                try
                {
                    listener = new HttpListener();
                    listener.Prefixes.Add(Url = "http://127.0.0.1:" + port + "/");
                    listener.Start();
                }
                catch (HttpListenerException) { listener = null; }
            }
        }
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext c = listener.GetContext();
                // An "at" query overrides the current time. "r" is the RFC 1123 form a Date header
                // uses.
                c.Response.Headers["Date"] = (DateTime.TryParse(c.Request.QueryString["at"], out DateTime at) ? at : DateTime.UtcNow).ToString("r");
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
    }

    // the clock says this date (UTC) for the step
    public static void At(DateTime date) { Environment.SetEnvironmentVariable("IDLE_TIME_URL", Environment.GetEnvironmentVariable("IDLE_TIME_URL") + "?at=" + date.ToString("s")); }

    // no clock: the address answers nothing
    public static void Unreachable() { Environment.SetEnvironmentVariable("IDLE_TIME_URL", "http://127.0.0.1:9/"); }
}
