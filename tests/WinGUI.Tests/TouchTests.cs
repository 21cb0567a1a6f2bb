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
    public void W9_number_pad_builds_the_number_pressed()
    {
        Ui.Run(() =>
        {
            var search = new ucSearchNumber2();
            using var form = Ui.Host(search, 320, 360);
            var accepted = new List<string>();
            search._NumberAccepted += (s, e) => accepted.Add(e.NumberStr);
            var display = Ui.Find<TextEdit>(search, "tNum");

            foreach (var key in new[] { "btn4", "btn0", "btn7", "btnBackSpace", "btn2" })
                Tap(Ui.Find<Control>(search, key));
            Assert.Equal("402", display.Text);

            Tap(Ui.Find<Control>(search, "btnEnter"));
            Assert.Equal(new[] { "402" }, accepted);
            Assert.Equal("", display.Text);

            // C clears the number; Enter on an empty number reports nothing
            Tap(Ui.Find<Control>(search, "btn9"));
            Tap(Ui.Find<Control>(search, "btnC"));
            Tap(Ui.Find<Control>(search, "btnEnter"));
            Assert.Single(accepted);
        });
    }
}
