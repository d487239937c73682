/*
 * Starts the built server and game programs as child processes through dotnet, drives the game
 * with lines on its standard input, and reads its standard output as test evidence. Built finds
 * each program's dll by walking up from the test output to the folder that holds stubs, and it
 * reuses the test build's configuration folder name. Proc queues output lines from a background
 * read and logs every line it takes. Server picks a free loopback port and waits for its ready
 * line; Game points the host at that server's version URL, waits for its own ready line, then
 * exchanges commands for screen dumps. Tests in the assembly run one at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Where the built programs are: beside this test build, under the same configuration.</summary>
    static class Built
    {
        /// <summary>
        /// Name of the folder above the test output, e.g. Debug for .../bin/Debug/net10.0/, so
        /// programs are looked up under the same configuration as the tests.
        /// </summary>
        static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs"))) dir = dir.Parent;
                return dir.FullName;
            }
        }
        /// <summary>
        /// E.g. Program("GameServer") gives Root/stubs/GameServer/bin/Debug/net10.0/GameServer.dll.
        /// </summary>
        public static string Program(string name) { return Path.Combine(Root, "stubs", name, "bin", Config, "net10.0", name + ".dll"); }
    }

    /// <summary>A program run as a user runs it, its standard output collected line by line.</summary>
    class Proc : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// Filled by the output event handler and drained by ReadUntil; once CompleteAdding has
        /// run, TryTake on the empty queue returns false at once, so a read after the program exits
        /// fails fast.
        /// </summary>
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        public readonly StringBuilder Log = new StringBuilder();

        public Proc(string dll, string args, string workDir)
        {
            // The dll path is quoted so a path with spaces stays one argument; args are appended
            // as given.
            var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + args)
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
                WorkingDirectory = workDir, StandardOutputEncoding = Encoding.UTF8
            };
            process = Process.Start(info);
            // A null Data marks the end of the output stream.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); else lines.CompleteAdding(); };
            // The handler is attached before reading starts, so no early line is lost.
            process.BeginOutputReadLine();
        }

        /// <summary>Reads lines until one starts with the marker; all of them go to the log.</summary>
        public string ReadUntil(string marker, int seconds = 30)
        {
            var read = new StringBuilder();
            // The deadline is fixed once, so the whole read gets the given seconds, not each line.
            var until = DateTime.Now.AddSeconds(seconds);
            string line;
            // Math.Max keeps the wait at zero or more once the deadline has passed, since -1 would
            // mean wait forever.
            while (lines.TryTake(out line, Math.Max(0, (int)(until - DateTime.Now).TotalMilliseconds)))
            {
                Log.AppendLine(line);
                read.AppendLine(line);
                // The returned text runs through the marker line; every line before it is consumed
                // too.
                if (line.StartsWith(marker)) return read.ToString();
            }
            // The message carries everything logged so far, to show what the program printed
            // instead.
            throw new TimeoutException("no line starting with '" + marker + "' in:\n" + Log);
        }

        /// <summary>
        /// Flushed so the child sees each command at once.
        /// </summary>
        public void Send(string line) { process.StandardInput.WriteLine(line); process.StandardInput.Flush(); }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree; the exception is swallowed because the
            // process can exit between the check and the kill.
            try { if (!process.HasExited) process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }
    }

    /// <summary>The game server stand-in on a free loopback port.</summary>
    sealed class Server : IDisposable
    {
        public readonly int Port;
        Proc proc;
        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // Port 0 lets the OS choose; the listener is stopped so the server can bind that port.
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            proc = new Proc(Built.Program("GameServer"), Port.ToString(), AppContext.BaseDirectory);
            // Blocks until the server prints its ready line, or throws after 30 seconds.
            proc.ReadUntil("GameServer listening");
        }
        public string VersionUrl { get { return "http://127.0.0.1:" + Port + "/server_version?version=1"; } }
        public void Dispose() { proc.Dispose(); }
    }

    /// <summary>A GameHost run in its own fresh working folder (or a given one, to keep its PlayerPrefs).</summary>
    sealed class Game : IDisposable
    {
        readonly Proc proc;
        public readonly string WorkDir;

        public Game(Server server, string options = "", string workDir = null)
        {
            // A given folder lets a second run see what an earlier run stored there.
            WorkDir = workDir ?? Directory.CreateTempSubdirectory("game").FullName;
            proc = new Proc(Built.Program("GameHost"), options + " --version-url " + server.VersionUrl, WorkDir);
            proc.ReadUntil("GameHost ready");
        }

        /// <summary>Sends the commands, then a screen; gives back that screen.</summary>
        public string Do(params string[] commands)
        {
            foreach (string c in commands) proc.Send(c);
            proc.Send("screen");
            // This consumes the output of the commands up to the screen header.
            string read = proc.ReadUntil("--- screen");
            // Reads the screen body, up to and including the next line that starts with ---.
            return proc.ReadUntil("---").Replace(read, "");
        }

        public string Screen() { return Do(); }

        /// <summary>Everything the game printed so far.</summary>
        public string Log { get { return proc.Log.ToString(); } }

        /// <summary>
        /// quit goes first so the game can end on its own; Dispose then kills whatever is left.
        /// </summary>
        public void Dispose() { proc.Send("quit"); proc.Dispose(); }
    }
}
