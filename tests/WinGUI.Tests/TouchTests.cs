/*
 * Taps the keys of the number pad and of the touch keyboard and checks what they produce. Tap
 * raises a control's protected OnClick through reflection, so the Click handlers run as they would
 * for a mouse click, without any mouse input.
 */
using DevExpress.XtraEditors;
using PeldeRex.UserControls.General;

namespace WinGUI.Tests;

public class TouchTests
{
    // A tap on a touch key: the control's Click, as the mouse would raise it.
    internal static void Tap(Control key)
        => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
            .Invoke(key, new object[] { EventArgs.Empty });

    [Fact]
    public void number_pad_builds_the_number_pressed()
    {
        Ui.Run(() =>
        {
            var search = new ucSearchNumber2();
            using var form = Ui.Host(search, 320, 360);
            var accepted = new List<string>();
            search._NumberAccepted += (s, e) => accepted.Add(e.NumberStr);
            var display = Ui.Find<TextEdit>(search, "tNum");

            // The backspace removes the 7, so the display goes 4, 40, 407, 40, 402.
            foreach (var key in new[] { "btn4", "btn0", "btn7", "btnBackSpace", "btn2" })
                Tap(Ui.Find<Control>(search, key));
            Assert.Equal("402", display.Text);

            Tap(Ui.Find<Control>(search, "btnEnter"));
            Assert.Equal(new[] { "402" }, accepted);
            // Enter reports the number and then clears the display.
            Assert.Equal("", display.Text);

            // C clears the number; Enter on an empty number reports nothing
            Tap(Ui.Find<Control>(search, "btn9"));
            Tap(Ui.Find<Control>(search, "btnC"));
            Tap(Ui.Find<Control>(search, "btnEnter"));
            // There is still one entry: the 9 was cleared, so the second Enter reported nothing.
            Assert.Single(accepted);
        });
    }

    [Fact]
    public void touch_keyboard_types_into_the_note()
    {
        Ui.Run(() =>
        {
            var add = new ucAddNote();
            using var form = Ui.Host(add, 640, 520);
            // Keys are looked up by their Tag, so each Tag must be a string and unique, or the
            // cast or ToDictionary throws.
            var keys = Ui.Find<Control>(add, "pnlKeys").Controls.Cast<Control>().ToDictionary(k => (string)k.Tag);

            // Each character of the text, the space included, taps the key tagged with it; the
            // backspace then drops the 3 and a 2 is typed.
            foreach (var key in "plums 43".Select(c => c.ToString()).Concat(new[] { "{BACKSPACE}", "2" }))
                Tap(keys[key]);

            Assert.Equal("plums 42", add._NoteText);
        });
    }
}
