/*
 * Runs WidgetUtility.Main in this process with Console.In and Console.Out swapped, so one test can
 * give both the command-line arguments and the lines typed at the prompt, then checks the captured
 * console text and the files left in a per-test temp folder. Run restores both consoles in its
 * finally block and swallows only NullReferenceException, so any other exception from Main fails
 * the test. xUnit builds a new instance for each test, so each test gets its own folder, which
 * Dispose deletes.
 */
using System;
using System.IO;
using System.IO.Compression;
using DashboardWidget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DashboardWidget.Tests
{
    // Runs the tool as a user does: the arguments of the command line, then the commands typed
    // at its prompt. The tool has no exit command: once standard input is used up, its prompt
    // fails reading, which is where a run ends here.
    public class WidgetUtilityTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, so each test instance gets its
        /// own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "widgets-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Checked first because Directory.Delete throws on a folder that does not exist; the
            // recursive delete removes widgets and archives alike.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private string Run(string[] args, string input)
        {
            // Created before Main so the widget paths built under it have a parent folder.
            Directory.CreateDirectory(folder);
            var output = new StringWriter();
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            // A StringReader returns null once its text is used up, which is when the prompt's
            // read fails.
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                WidgetUtility.Main(args);
            }
            catch (NullReferenceException)
            {
            }
            finally
            {
                // Restored even when Main throws, so later code neither writes into this
                // StringWriter nor reads the used-up input.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        private static JObject ReadConfig(string path)
        {
            return JObject.Parse(File.ReadAllText(path));
        }

        [Fact]
        public void CreateThenPackGivesArchiveWithNameAndFreshGuid()
        {
            string widget = Path.Combine(folder, "Chart");
            // The create comes from the arguments and the pack is typed at the prompt; after that
            // line the input is used up.
            string output = Run(new[] { "create", widget }, "pack " + widget + "\n");

            Assert.Contains("Widget created successfully", output);
            Assert.Contains("Widget packed successfully", output);
            // The icon takes the widget's name with an upper-case .PNG extension, and the check is
            // case-sensitive on Linux.
            Assert.True(File.Exists(Path.Combine(widget, "icon", "Chart.PNG")));
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(widget, "output", "Chart.sycw")))
            using (var reader = new StreamReader(archive.GetEntry("widgetconfig.json").Open()))
            {
                JObject config = JObject.Parse(reader.ReadToEnd());
                Assert.Equal("Chart", (string)config["widgetName"]);
                Assert.NotEqual(Guid.Empty, Guid.Parse((string)config["guid"]));
                // The designer's import reads srcFile and looks for that file in the package's folders.
                string source = (string)config["srcFile"];
                // Zip entry names use '/', so srcFile must have a folder part in that form to
                // match an entry exactly.
                Assert.Contains("/", source);
                Assert.NotNull(archive.GetEntry(source));
            }
            // The JavaScript source must embed the same guid as widgetconfig.json, written as
            // guid:"<value>".
            Assert.Contains("guid:\"" + ReadConfig(Path.Combine(widget, "widgetconfig.json"))["guid"] + "\"", File.ReadAllText(Path.Combine(widget, "src", "sourcefile.js")));
        }

        [Fact]
        public void SecondWidgetGetsAnotherGuid()
        {
            string first = Path.Combine(folder, "First");
            string second = Path.Combine(folder, "Second");
            // The second create is typed at the prompt, so both widgets come from one run of Main.
            Run(new[] { "create", first }, "create " + second + "\n");

            Assert.NotEqual((string)ReadConfig(Path.Combine(first, "widgetconfig.json"))["guid"], (string)ReadConfig(Path.Combine(second, "widgetconfig.json"))["guid"]);
        }

        [Fact]
        public void ExistingWidgetIsKeptWhenReplaceIsRefusedOrAnsweredWrongly()
        {
            string widget = Path.Combine(folder, "Kept");
            // Empty input: only the create from the arguments runs before the prompt's read fails.
            Run(new[] { "create", widget }, "");
            string guid = (string)ReadConfig(Path.Combine(widget, "widgetconfig.json"))["guid"];

            // The create from the arguments finds the widget and asks; "n" discards it; the typed
            // create asks again, and "maybe" is answered with "Invalid input.".
            string output = Run(new[] { "create", widget }, "n\ncreate " + widget + "\nmaybe\n");

            Assert.Contains("Widget creation has been discarded.", output);
            Assert.Contains("Invalid input.", output);
            Assert.DoesNotContain("Widget created successfully", output);
            // An unchanged guid shows that widgetconfig.json was not rewritten.
            Assert.Equal(guid, (string)ReadConfig(Path.Combine(widget, "widgetconfig.json"))["guid"]);
        }

        [Fact]
        public void CommandWithoutPathShowsMessageAndPromptTakesNextCommand()
        {
            // create without a path gives "Invalid command.", and the help text after it shows
            // that the prompt still takes commands.
            string output = Run(new[] { "create" }, "help\n");

            Assert.Contains("Invalid command.", output);
            Assert.Contains("Dashboard Custom Widget Commands", output);
            Assert.Contains("pack <path\\WidgetName>", output);
        }

        [Fact]
        public void PackOutsideWidgetRootAsksForRootPath()
        {
            // Missing is never created, so pack finds no widget root at that path.
            string output = Run(new[] { "pack", Path.Combine(folder, "Missing") }, "");

            Assert.Contains("Please execute the command using the root path of the widget.", output);
        }
    }
}
