using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DrareTra.Phone;
using DrareTra.Servers;
using Xunit;

namespace DrareTra.Tests.Phone
{
    /// <summary>
    /// The phone tests drive the app through the phone program, one child process per phone (the
    /// app keeps its state in statics, so one app per process), all against one stand-in server
    /// started here for the whole run. Their tests may check the server's Store.
    /// </summary>
    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<PhoneServers>
    {
    }

    /// <summary>
    /// The stand-in servers the phones of a test run talk to.
    /// </summary>
    public sealed class PhoneServers : IDisposable
    {
        public RunningServers Servers { get; } = StandInServers.Start();

        public string BaseUrl => Servers.BaseUrl;

        public ServerStore Store => Servers.Store;

        private readonly List<string> _storages = new List<string>();

        /// <summary>
        /// A phone with the app on it: a fresh one, or the one that last used storage; options are
        /// more start options of the phone program (e.g. --intent-extras JSON). Its storage goes
        /// with the servers.
        /// </summary>
        public PhoneProcess StartPhone(string storage = null, params string[] options)
        {
            var phone = PhoneProcess.Start(BaseUrl, storage, options);
            lock (_storages)
                _storages.Add(phone.Storage);
            return phone;
        }

        /// <summary>
        /// Whether the server's store comes to satisfy check within a few seconds: the app may send
        /// a call without waiting for it.
        /// </summary>
        public bool Sees(Func<ServerStore, bool> check)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (Store.Lock)
                    if (check(Store))
                        return true;
                System.Threading.Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// The format and size of the picture the server keeps at url (/files/...).
        /// </summary>
        public (SkiaSharp.SKEncodedImageFormat, int, int) Picture(string url)
        {
            byte[] bytes;
            lock (Store.Lock)
                bytes = Store.Fichiers[url.Substring(url.IndexOf("/files/") + "/files/".Length)].Bytes;
            using (var codec = SkiaSharp.SKCodec.Create(new System.IO.MemoryStream(bytes)))
                return (codec.EncodedFormat, codec.Info.Width, codec.Info.Height);
        }

        public void Dispose()
        {
            Servers.Dispose();
            lock (_storages)
                foreach (var storage in _storages.Where(Directory.Exists).ToList())
                {
                    try
                    {
                        Directory.Delete(storage, true);
                    }
                    catch (IOException)
                    {
                        // A phone left running by a failed test may still write there.
                    }
                }
        }
    }

    /// <summary>
    /// The phone program (stubs/Phone) run as a child process and scripted through its standard
    /// input: each command answers with one screen, read up to the end marker.
    /// </summary>
    public sealed class PhoneProcess : IDisposable
    {
        /// <summary>
        /// Longest wait for one screen; the phone itself gives up waiting for the app after 15 s.
        /// </summary>
        public static TimeSpan ScreenTimeout = TimeSpan.FromSeconds(60);

        private readonly Process _process;
        private readonly StringBuilder _errors = new StringBuilder();

        private PhoneProcess(Process process, string server, string storage)
        {
            _process = process;
            Server = server;
            Storage = storage;
        }

        /// <summary>
        /// The address of the servers the phone talks to.
        /// </summary>
        public string Server { get; }

        /// <summary>
        /// The app's storage folder; a second phone started on it is the same phone started again.
        /// </summary>
        public string Storage { get; }

        /// <summary>
        /// The phone's log (logcat), for the message of a failing test.
        /// </summary>
        public string Log => File.Exists(Path.Combine(Storage, "phone.log")) ? File.ReadAllText(Path.Combine(Storage, "phone.log")) : "";

        /// <summary>
        /// The last screen, without its end marker.
        /// </summary>
        public string Screen { get; private set; }

        /// <summary>
        /// Starts the phone on server with storage (null: a new temporary folder) and more start
        /// options, and reads its first screen.
        /// </summary>
        public static PhoneProcess Start(string server, string storage = null, params string[] options)
        {
            storage = storage ?? Path.Combine(Path.GetTempPath(), "DrareTra.Tests", "Phone-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo(DotnetHost())
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            start.ArgumentList.Add(PhoneDll());
            start.ArgumentList.Add("--server");
            start.ArgumentList.Add(server);
            start.ArgumentList.Add("--storage");
            start.ArgumentList.Add(storage);
            foreach (var option in options)
                start.ArgumentList.Add(option);

            var phone = new PhoneProcess(Process.Start(start), server, storage);
            phone._process.ErrorDataReceived += (sender, e) =>
            {
                lock (phone._errors)
                    phone._errors.AppendLine(e.Data);
            };
            phone._process.BeginErrorReadLine();
            phone.ReadScreen("(start)");
            return phone;
        }

        /// <summary>
        /// The dotnet host of the runtime running the tests (else the one on the PATH).
        /// </summary>
        private static string DotnetHost()
        {
            var root = Path.GetFullPath(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "..", "..", ".."));
            var host = Path.Combine(root, OperatingSystem.IsWindows() ? "dotnet.exe" : "dotnet");
            return File.Exists(host) ? host : "dotnet";
        }

        /// <summary>
        /// Phone.dll next to the tests (the test project references stubs/Phone), else in
        /// stubs/Phone's own output.
        /// </summary>
        private static string PhoneDll()
        {
            var here = Path.Combine(AppContext.BaseDirectory, "Phone.dll");
            if (File.Exists(here))
                return here;
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "DrareTra.sln")))
                dir = dir.Parent;
            var built = dir == null ? null : Directory.GetFiles(Path.Combine(dir.FullName, "stubs", "Phone", "bin"), "Phone.dll", SearchOption.AllDirectories).FirstOrDefault();
            return built ?? throw new FileNotFoundException("Phone.dll not found: build stubs/Phone first");
        }

        /// <summary>
        /// Sends one command line and returns the screen that answers it.
        /// </summary>
        public string Send(string command)
        {
            _process.StandardInput.WriteLine(command);
            _process.StandardInput.Flush();
            return ReadScreen(command);
        }

        /// <summary>
        /// The number of the control named name (its app.json name) on the last screen.
        /// </summary>
        public int Number(string name)
        {
            var match = Screen.Split('\n').Select(l => Regex.Match(l, @"^\s*(\d+)\. (\[row \d+\] )?[a-z ]+ " + Regex.Escape(name) + "(:|$)")).FirstOrDefault(m => m.Success);
            Assert.True(match != null, "no control " + name + " on the screen:\n" + Screen);
            return int.Parse(match.Groups[1].Value);
        }

        /// <summary>
        /// Taps the control named name.
        /// </summary>
        public string Tap(string name)
        {
            return Send("tap " + Number(name));
        }

        /// <summary>
        /// Types text into the control named name.
        /// </summary>
        public string Type(string name, string text)
        {
            return Send("type " + Number(name) + " " + text);
        }

        /// <summary>
        /// Taps the first numbered control whose screen line holds text, e.g. a toolbar item, a
        /// tab or the menu.
        /// </summary>
        public string TapLine(string text)
        {
            var match = Regex.Match(Screen, @"^\s*(\d+)\. .*" + Regex.Escape(text), RegexOptions.Multiline);
            Assert.True(match.Success, "no " + text + " on the screen:\n" + Screen);
            return Send("tap " + match.Groups[1].Value);
        }

        /// <summary>
        /// Taps the toolbar item showing item (its text in quotes, or its icon).
        /// </summary>
        public string Toolbar(string item)
        {
            return TapLine("toolbar item: " + item);
        }

        /// <summary>
        /// Picks row number of the list (or item number of the combo box) named name.
        /// </summary>
        public string Pick(string name, int row)
        {
            return Send("pick " + Number(name) + " " + row);
        }

        /// <summary>
        /// Picks the first row of the list named name whose texts hold text.
        /// </summary>
        public string PickRow(string name, string text)
        {
            var row = Regex.Match(Screen, @"^\s*row (\d+): .*" + Regex.Escape(text), RegexOptions.Multiline);
            Assert.True(row.Success, "no row with " + text + " on the screen:\n" + Screen);
            return Pick(name, int.Parse(row.Groups[1].Value));
        }

        /// <summary>
        /// Picks the item text of the combo box named name.
        /// </summary>
        public string PickItem(string name, string text)
        {
            var line = Screen.Split('\n').First(l => l.Contains("combo box " + name + ":"));
            var items = line.Substring(line.IndexOf("items: ") + 7).TrimEnd(')').Split(" | ").ToList();
            return Pick(name, items.IndexOf(text) + 1);
        }

        /// <summary>
        /// The lines of row number of the list on the screen: the row's texts and its controls.
        /// </summary>
        public string Row(int number)
        {
            return string.Join("\n", Screen.Split('\n').Where(l => Regex.IsMatch(l, @"^\s+row " + number + @":|\[row " + number + @"\]")));
        }

        /// <summary>
        /// Shows the screen again until it holds text, for work the app ends after the screen
        /// was printed (a call it does not wait for, a fixed delay, a timer).
        /// </summary>
        public string WaitFor(string text)
        {
            var waited = Stopwatch.StartNew();
            while (!Screen.Contains(text) && waited.Elapsed < TimeSpan.FromSeconds(20))
            {
                Thread.Sleep(250);
                Send("screen");
            }
            Assert.Contains(text, Screen);
            return Screen;
        }

        private string ReadScreen(string command)
        {
            var lines = new List<string>();
            var read = Task.Run(() =>
            {
                string line;
                while ((line = _process.StandardOutput.ReadLine()) != null && line != PhoneDriver.EndMarker)
                    lines.Add(line);
                return line != null;
            });
            if (!read.Wait(ScreenTimeout) || !read.Result)
            {
                string errors;
                lock (_errors)
                    errors = _errors.ToString();
                throw new Xunit.Sdk.XunitException("the phone gave no screen after " + command + ":\n" + string.Join("\n", lines) + "\nstderr:\n" + errors + "\nlog:\n" + Log);
            }
            Screen = string.Join("\n", lines);
            return Screen;
        }

        /// <summary>
        /// Quits the phone (and kills it if it does not end).
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (!_process.HasExited)
                {
                    _process.StandardInput.WriteLine("quit");
                    _process.StandardInput.Flush();
                }
            }
            catch (IOException)
            {
            }
            if (!_process.WaitForExit(10000))
                _process.Kill(true);
            _process.Dispose();
        }
    }
}
