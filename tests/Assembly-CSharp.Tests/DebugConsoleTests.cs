/*
 * Drives the in-game debug console and its log history: logs becoming history items, commands
 * typed through queued key events, argument checks, autocomplete, and clicking log rows. Keys
 * reach the console through PlayerLoop.QueueEvent and are handled on the next PlayerLoop.RunFrame,
 * so each test queues its input and then runs a frame before asserting. The console's private item
 * window is read by reflection to see which log item is open.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DebugConsoleTests
    {
        /// <summary>
        /// Finds the console by its GameObject name on each access rather than holding a reference.
        /// </summary>
        static DebugConsole Console { get { return Scene.Find("Debug Console").GetComponent<DebugConsole>(); } }

        /// <summary>
        /// Queues a KeyDown event that the console sees on the next frame; character defaults to
        /// '\0' for keys that type nothing.
        /// </summary>
        static void Key(KeyCode key, char character = '\0')
        {
            PlayerLoop.QueueEvent(new UnityEngine.Event { type = UnityEngine.EventType.KeyDown, keyCode = key, character = character });
        }

        /// <summary>
        /// Sends each character as a KeyDown with KeyCode.None, so only its character carries the
        /// text.
        /// </summary>
        static void Type(string text)
        {
            foreach (char c in text)
                Key(KeyCode.None, c);
        }

        [Fact]
        public void TheGamesLogsAreKeptAsHistoryItemsWithTypeAndStack()
        {
            _ = Scene.Server;
            // A two-line warning checks that history keeps the whole message and, separately, its
            // first line.
            Debug.LogWarning("first line\nsecond line");
            LogHistoryItem item = DebugLogHistory.Instance.Items.Last(i => i._LogMessage.StartsWith("first line"));
            Assert.Equal(LogType.Warning, item._Type);
            Assert.Equal("first line", item._FirstLineOfLogMessage);
            // The captured stack trace includes this test method's name.
            Assert.Contains("TheGamesLogsAreKeptAsHistoryItemsWithTypeAndStack", item._StackTrace);
            Assert.True(Scene.Logged("first line"));
        }

        [Fact]
        public void ACommandTypedIntoTheConsoleRunsWithItsParameterParsed()
        {
            _ = Scene.Server;
            // Hidden first so the back-quote key below shows it.
            Console.Hide();
            Key(KeyCode.BackQuote);
            Type("SetScreenDPI 1000");
            Key(KeyCode.Return);
            PlayerLoop.RunFrame();
            Assert.True(Console.IsVisible);
            // The 1000 asked for is stored as 600, and the row height follows: 35 * 600 / 440 is
            // 47.7, truncated to 47, plus 20 gives 67.
            Assert.Equal(600, PlayerPrefs.GetInt("ScreenDPI"));
            Assert.Equal((int)(35 * 600 / 440f) + 20, DebugConsoleGUIStyles.ConsoleRowHeight);
            // Running the command clears the input line.
            Assert.Equal(string.Empty, Console.Input);

            Type("Devi");
            // Tab completes "Devi" to the single matching command followed by a space, ready for
            // parameters.
            Key(KeyCode.Tab);
            PlayerLoop.RunFrame();
            Assert.Equal("DeviceID ", Console.Input);
            Key(KeyCode.Return);
            // Return runs DeviceID, which logs the device identifier, and the back-quote key then
            // hides the console.
            Key(KeyCode.BackQuote);
            PlayerLoop.RunFrame();
            Assert.True(Scene.Logged("Device ID: " + SystemInfo.deviceUniqueIdentifier));
            Assert.False(Console.IsVisible);
            // The stored DPI is set back to 0 so later tests do not see 600.
            PlayerPrefs.SetInt("ScreenDPI", 0);
        }

        [Fact]
        public void MistakenCommandsAreLoggedAsErrorsAndRunNothing()
        {
            _ = Scene.Server;
            // Execute returns false for each kind of mistake: an unknown name, a value that does
            // not parse, a missing parameter, and a parameter given to a command that takes none.
            Assert.False(DebugConsole.Execute(new[] { "NoSuchCommand" }));
            Assert.False(DebugConsole.Execute(new[] { "SetScreenDPI", "many" }));
            Assert.False(DebugConsole.Execute(new[] { "SetScreenDPI" }));
            Assert.False(DebugConsole.Execute(new[] { "ScreenDPI", "1" }));
            string[] errors = DebugLogHistory.Instance.Items.Where(i => i._Type == LogType.Error).Select(i => i._LogMessage).ToArray();
            Assert.Contains("Unknown command: NoSuchCommand", errors);
            Assert.Contains(errors, e => e.StartsWith("SetScreenDPI: dpi:") && e.Contains("'many'"));
            Assert.Contains("SetScreenDPI needs its parameter dpi", errors);
            Assert.Contains("ScreenDPI takes 0 parameters", errors);
        }

        [Fact]
        public void AutocompleteListsPrefixMatchesFirstThenOtherMatches()
        {
            // Matching ignores case; "ScreenDPI" comes before "SetScreenDPI" because it starts
            // with the text while the other only contains it.
            Assert.Equal(new[] { "ScreenDPI", "SetScreenDPI" }, DebugConsole.GetAutocompleteOptions("screen"));
            // An empty text lists every option; entries with spaces are filtered out before taking
            // the first three.
            Assert.Equal(new[] { "DeviceID", "ScreenDPI", "SetScreenDPI" }, DebugConsole.GetAutocompleteOptions("").Where(n => !n.Contains(' ')).Take(3));
            // A complete command name followed by a space yields no options.
            Assert.Empty(DebugConsole.GetAutocompleteOptions("SetScreenDPI "));
            ParamInfo flag = new ParamInfo { _type = typeof(bool) };
            // Parameter values also complete regardless of case: "T" gives "true" for a bool, and
            // "e" gives Error then Exception for LogType.
            Assert.Equal(new[] { "true" }, flag.GetParameterPossibleValues("T"));
            Assert.Equal(new[] { "Error", "Exception" }, new ParamInfo { _type = typeof(LogType) }.GetParameterPossibleValues("e").Take(2));
        }

        /// <summary>The log item that the console's item window shows.</summary>
        static LogHistoryItem ShownItem()
        {
            // Reads the console's private _itemWindow and then that window's private
            // _logHistoryItem; both names must match the fields or GetField returns null.
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            object window = typeof(DebugConsole).GetField("_itemWindow", Private).GetValue(Console);
            return (LogHistoryItem)typeof(DebugConsoleLogHistoryItemWindow).GetField("_logHistoryItem", Private).GetValue(window);
        }

        [Fact]
        public void ClickingOneLogRowThenAnotherInALongListOpensEachOnesItem()
        {
            _ = Scene.Server;
            Console.Show();
            int row = DebugConsoleGUIStyles.ConsoleRowHeight;
            // Twice as many rows as fit on the screen make the list longer than the view.
            for (int i = 0; i < 2 * Screen.height / row; i++)
                Debug.Log("clickable " + i);
            PlayerLoop.RunFrame();
            foreach (int back in new[] { 1, 3 })
            {
                int index = DebugLogHistory.Instance.Items.Count - back;
                // The click's y is the middle of the row at the item's index, counted from the
                // first history item; back 1 and 3 pick the last and third-from-last items, whose
                // rows lie below the screen height.
                PlayerLoop.QueueEvent(new UnityEngine.Event { type = UnityEngine.EventType.MouseUp, mousePosition = new Vector2(10, index * row + row / 2) });
                PlayerLoop.RunFrame();
                Assert.True(Console.IsShowingLogHistoryItem);
                // The exact history item clicked must be the one opened, checked by reference.
                Assert.Same(DebugLogHistory.Instance.Items[index], ShownItem());
            }
            Console.Hide();
        }
    }
}
