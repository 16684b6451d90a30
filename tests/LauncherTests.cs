/*
 * Exercises the launcher end to end: each test writes its own shell scripts into a fresh temp
 * folder, points PATH, PATHEXT and other environment variables at them, calls
 * UniversalLauncher.Instance.Launch, and then checks the static ExitCode and ExitInfo together
 * with what a script recorded or what reached the captured console. The constructor redirects
 * Console.Out to a StringWriter. Dispose restores the console and the environment variables and
 * deletes the folder, so each test starts from the same state. Tests change process-wide state
 * (environment variables, Console.Out) and read static results, so the assembly attribute turns
 * off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DorreVan.Common.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Tests of what the launcher does, each through UniversalLauncher.Instance.Launch as its callers
    /// call it, on scripts and a local HTTP listener that the tests make themselves.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// A Guid-named folder under the temp path, so separate runs do not share scripts; the "N"
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ul_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These values are captured at construction so that Dispose can put back whatever a test
        /// changed.
        /// </summary>
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private readonly string pathExt = Environment.GetEnvironmentVariable("PATHEXT");
        private readonly TextWriter console = Console.Out;
        /// <summary>
        /// Everything written to the console during a test is collected here; tests read it with
        /// ToString, and one test empties it through GetStringBuilder.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        public LauncherTests()
        {
            Directory.CreateDirectory(dir);
            // The redirect happens before any launch, so output from the help and browser classes
            // is captured.
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("PATH", path);
            Environment.SetEnvironmentVariable("PATHEXT", pathExt);
            // Only some tests set these two; setting them to null removes them, so later tests see
            // them unset.
            Environment.SetEnvironmentVariable("MAILSLOT_DIR", null);
            Environment.SetEnvironmentVariable("ULTOOLS", null);
            // The recursive delete also removes args.txt and subfolders such as "My Tools".
            Directory.Delete(dir, true);
        }

        #region Helpers

        /// <summary>
        /// Writes an executable script that records its arguments in args.txt beside it.
        /// </summary>
        private static string Script(string folder, string name, string body = "")
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            // The optional body runs first. Then echo "$*" joins all arguments with a space, the
            // default first IFS character, and writes them to args.txt beside the script. Quoting
            // that path keeps folders with spaces working.
            File.WriteAllText(file, "#!/bin/sh\n" + body + "echo \"$*\" > \"" + Path.Combine(folder, "args.txt") + "\"\n");
            // Waiting for chmod ensures the script is executable before it is returned.
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + file + "\"") { UseShellExecute = false }).WaitForExit();
            return file;
        }

        /// <summary>
        /// Waits for the arguments that the script recorded, and removes them.
        /// </summary>
        private static string Recorded(string folder)
        {
            string file = Path.Combine(folder, "args.txt");
            // Polls up to 50 times at 100 ms, about five seconds, because a launch that doesn't
            // wait, or waits only briefly, returns before the script writes. If the file never
            // appears, ReadAllText throws and the test fails.
            for (int i = 0; i < 50 && !File.Exists(file); i++)
            {
                Thread.Sleep(100);
            }
            // An extra pause after the file appears, because echo may have created the file before
            // finishing the write.
            Thread.Sleep(100);
            string text = File.ReadAllText(file).Trim();
            // Deleting the file makes the next Recorded call in the same test wait for a fresh
            // record instead of rereading the old one.
            File.Delete(file);
            return text;
        }

        /// <summary>
        /// Waits for the browser stand-in, which runs on a thread of its own.
        /// </summary>
        private string WaitForOutput(string text)
        {
            // Uses the same five-second poll as Recorded, on the captured text. If the text never
            // shows up, it returns what it has and leaves the assertion to fail.
            for (int i = 0; i < 50 && !output.ToString().Contains(text); i++)
            {
                Thread.Sleep(100);
            }
            return output.ToString();
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port. The listener is stopped at once, so
            // tests get an address with nothing listening, or a port they can bind themselves.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #endregion

        [Fact]
        public void LaunchesAProgramWithItsArguments()
        {
            string tools = Path.Combine(dir, "My Tools");
            string tool = Script(tools, "tool.sh");

            // The path, written with backslashes, and its arguments come in one string. The
            // expected "-a -b" shows the string is split into program and arguments despite the
            // space in "My Tools".
            UniversalLauncher.Instance.Launch(tool.Replace('/', '\\') + " -a -b", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Equal("-a -b", Recorded(tools));

            // In an array, each element is one argument, but echo "$*" joins them with spaces, so
            // "x y" and "z" read back as "x y z".
            UniversalLauncher.Instance.Launch(new[] { tool, "x y", "z" }, true, -1);
            Assert.Equal("x y z", Recorded(tools));

            // A List<string> is handled like the array, with the program as its first element.
            UniversalLauncher.Instance.Launch(new List<string> { tool, "l" }, true, -1);
            Assert.Equal("l", Recorded(tools));

            UniversalLauncher.Instance.Launch(tool + " a b c", true, -1);
            Assert.Equal("a b c", Recorded(tools));
        }

        [Fact]
        public void FindsTheProgramOnPathWithPathExtAndAfterExpansion()
        {
            Script(dir, "tool.sh");
            string join = Script(dir, "join.sh", "IFS='|'\n");
            Environment.SetEnvironmentVariable("PATH", dir);
            Environment.SetEnvironmentVariable("PATHEXT", ".exe;.sh");
            Environment.SetEnvironmentVariable("ULTOOLS", dir);

            // "tool" has no folder or extension; the record shows it is found by trying each
            // PATHEXT suffix, here ".sh", in each PATH folder.
            UniversalLauncher.Instance.Launch("tool -a", true, -1);
            Assert.Equal("-a", Recorded(dir));

            UniversalLauncher.Instance.Launch("%ULTOOLS%/tool.sh -b", true, -1);
            Assert.Equal("-b", Recorded(dir));

            // Besides %NAME%, the [NAME] form is also expanded from the environment.
            UniversalLauncher.Instance.Launch("[ULTOOLS]/tool.sh -c", true, -1);
            Assert.Equal("-c", Recorded(dir));

            // An argument that expands to an existing file with a space in its name stays one.
            Directory.CreateDirectory(Path.Combine(dir, "My Docs"));
            File.WriteAllText(Path.Combine(dir, "My Docs", "a.txt"), "");
            // join.sh sets IFS to '|', so the record shows argument boundaries: "dir/My
            // Docs/a.txt|z" is two arguments, with the expanded path kept whole.
            UniversalLauncher.Instance.Launch(new[] { join, "%ULTOOLS%/My Docs/a.txt", "z" }, true, -1);
            Assert.Equal(dir + "/My Docs/a.txt|z", Recorded(dir));
        }

        [Fact]
        public void WaitsForTheEndOrAtMostTheGivenTime()
        {
            string tool = Script(dir, "slow.sh", "sleep 2\n");
            Stopwatch watch = Stopwatch.StartNew();

            UniversalLauncher.Instance.Launch(tool + " -a", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Equal("-a", Recorded(dir));
            // A timeout of -1 makes Launch return only after the script's two-second sleep.
            Assert.True(watch.ElapsedMilliseconds >= 2000);

            watch.Restart();
            // With a 200 ms limit, Launch returns early with ExitCode 0; the script finishes
            // later, and Recorded waits for it.
            UniversalLauncher.Instance.Launch(tool + " -b", true, 200);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.True(watch.ElapsedMilliseconds < 1500);
            Assert.Equal("-b", Recorded(dir));

            // A waiting launch that fails leaves no wait behind for the next launch.
            Assert.Throws<FileNotFoundException>(() => UniversalLauncher.Instance.Launch("nosuchprogram", true, -1));
            watch.Restart();
            // Launch with only the command must return well before the two-second sleep ends.
            UniversalLauncher.Instance.Launch(tool + " -c");
            Assert.True(watch.ElapsedMilliseconds < 1500);
            Assert.Equal("-c", Recorded(dir));
        }

        [Fact]
        public void ImportsARegFileSilently()
        {
            string bin = Path.Combine(dir, "bin");
            // A script named regedit.exe, on the first PATH folder, is what gets run, so its
            // arguments can be recorded.
            Script(bin, "regedit.exe");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            string reg = Path.Combine(dir, "settings.reg");
            File.WriteAllText(reg, "");

            UniversalLauncher.Instance.Launch(reg, true, -1);

            Assert.Equal(0, UniversalLauncher.ExitCode);
            // Expects the /s flag ahead of the .reg path.
            Assert.Equal("/s " + reg, Recorded(bin));
        }

        [Fact]
        public void ShowsAHelpTopic()
        {
            UniversalLauncher.Instance.Launch("mshelp://host/topic", true, -1);

            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Contains("DisplayTask: mshelp://host/topic", output.ToString());
        }

        [Fact]
        public void SearchesHelpAndShowsNothingForAnEmptySearch()
        {
            UniversalLauncher.Instance.Launch("helpsearch://printer drivers", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Contains("DisplaySearchResults: printer drivers" + Environment.NewLine, output.ToString());

            // Clearing the builder empties the captured output, so the next assertion sees only
            // the second launch.
            output.GetStringBuilder().Clear();
            UniversalLauncher.Instance.Launch("helpsearch://", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void ResolvesAWebSearchToItsGroupWhichStartsNothing()
        {
            UniversalLauncher.Instance.Launch("websearch://host/q", true, -1);

            // Handed to the shell as an address, it would end in 8010 here (see
            // HandsAnAddressToTheShell).
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void HandsAnAddressToTheShell()
        {
            // FreePort gives an address with nothing listening on it.
            string url = "http://127.0.0.1:" + FreePort() + "/page";

            UniversalLauncher.Instance.Launch(url, true, -1);

            // Under this Mono the shell never runs a URL opener, so the handler's error path runs.
            Assert.Equal(8010, UniversalLauncher.ExitCode);
            Assert.StartsWith("CommandData:" + url, UniversalLauncher.ExitInfo);
        }

        [Fact]
        public void CommandGroupResolverNamesTheGroupOfEachCommand()
        {
            CommandGroupResolver resolver = new CommandGroupResolver();
            string[][] cases =
            {
                new[] { "mshelp://host/topic", "HLP" },
                new[] { "helpsearch://printer drivers", "HLPSEARCH" },
                new[] { "websearch://host/q", "WEBSEARCH" },
                new[] { "eccategory://Printers", "ECCATEGORY" },
                new[] { "http://127.0.0.1/page", "WEBURL" },
                new[] { "/bin/echo hello", "EXE" },
            };
            foreach (string[] item in cases)
            {
                // Resolve takes the command by ref as an object, so it needs an object local
                // rather than the string element.
                object command = item[0];
                Assert.Equal(item[1], resolver.Resolve(ref command).CommandGroupName);
            }
        }

        [Fact]
        public void PostsFormDataInANewBrowserWindow()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/form";

            // A two-element array pairs the address with form data. The expected line shows flags
            // 1, frame _BLANK, a form content-type header, and the data as the post body.
            UniversalLauncher.Instance.Launch(new[] { url, "a=1&b=2" }, true, -1);

            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Contains("Navigate: " + url + " flags=1 frame=_BLANK headers=Content-Type: application/x-www-form-urlencoded post=a=1&b=2",
                WaitForOutput("Navigate"));
        }

        [Fact]
        public void ChecksTheAddressBeforeLaunching()
        {
            int port = FreePort();
            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // Answers 200 for /form and 404 for anything else. Closing the listener makes
            // GetContext throw, which the empty catch turns into the end of the loop. As a
            // background thread, it cannot keep the process alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/form" ? 200 : 404;
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            try
            {
                // A 404 for the address is expected to give ExitCode 1.
                UniversalLauncher.Instance.Launch(new[] { prefix + "missing", "a=1" }, true);
                Assert.Equal(1, UniversalLauncher.ExitCode);

                // An address with nothing listening also gives 1.
                UniversalLauncher.Instance.Launch(new[] { "http://127.0.0.1:" + FreePort() + "/form", "a=1" }, true);
                Assert.Equal(1, UniversalLauncher.ExitCode);

                UniversalLauncher.Instance.Launch(new[] { prefix + "form", "a=1" }, true);
                Assert.Equal(0, UniversalLauncher.ExitCode);
                string shown = WaitForOutput("Navigate");
                Assert.Contains("Navigate: " + prefix + "form", shown);
                // No "missing" in the output shows that a failed check opened no window.
                Assert.DoesNotContain("missing", shown);
            }
            finally
            {
                // In finally, so the listener closes and the thread ends even when an assertion
                // fails.
                listener.Close();
            }

            string tool = Script(dir, "tool.sh");
            // After the web launches, a plain program still launches, and ExitCode goes back to 0.
            UniversalLauncher.Instance.Launch(tool + " -a", true);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            Assert.Equal("-a", Recorded(dir));
        }

        [Fact]
        public void SendsTheRunningAppToASupportCategory()
        {
            Environment.SetEnvironmentVariable("MAILSLOT_DIR", dir);
            string slot = Path.Combine(dir, "hp_advisor_mailslot");

            UniversalLauncher.Instance.Launch("eccategory://Printers", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            // With no slot file present, the launch still returns 0 and does not create one.
            Assert.False(File.Exists(slot));

            File.WriteAllBytes(slot, new byte[0]);
            UniversalLauncher.Instance.Launch("eccategory://Printers", true, -1);
            Assert.Equal(0, UniversalLauncher.ExitCode);
            // Once the file exists, it receives the message as UTF-16 little-endian bytes
            // (Encoding.Unicode), in place of its empty content.
            Assert.Equal(Encoding.Unicode.GetBytes("ActivateRunningInstance category=Printers"), File.ReadAllBytes(slot));
        }

        [Fact]
        public void ReportsFailures()
        {
            ArgumentNullException nullCommand = Assert.Throws<ArgumentNullException>(() => UniversalLauncher.Instance.Launch((object)null));
            // The exception's ParamName starts with the same number that ExitCode takes.
            Assert.StartsWith("8002:", nullCommand.ParamName);
            Assert.Equal(8002, UniversalLauncher.ExitCode);

            FileNotFoundException unknown = Assert.Throws<FileNotFoundException>(() => UniversalLauncher.Instance.Launch("nosuchprogram", true, -1));
            Assert.StartsWith("8006:", unknown.Message);
            Assert.Equal(8006, UniversalLauncher.ExitCode);
            // ExitInfo names the file the launcher looked for, followed by a newline.
            Assert.Equal("FileName:nosuchprogram" + Environment.NewLine, UniversalLauncher.ExitInfo);

            Assert.Throws<InvalidDataException>(() => UniversalLauncher.Instance.Launch(new List<string>()));
        }

        [Fact]
        public void TellsWhetherACommandCanBeLaunched()
        {
            string tool = Script(dir, "tool.sh");

            Assert.True(ULUtilities.IsLaunchable(tool + " a b c"));

            Assert.False(ULUtilities.IsLaunchable("nosuchprogram"));
            // A failed IsLaunchable check also sets ExitCode, here to 8006.
            Assert.Equal(8006, UniversalLauncher.ExitCode);
        }
    }
}
