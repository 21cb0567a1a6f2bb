/*
 * Drives a validator component against real text editors shown on a form, inside the single UI
 * thread that Ui.Run provides, and reads back the error text each failed check leaves on an
 * editor. Each test builds its editors, runs the component's check methods, then compares both
 * their boolean results and the stored messages, while _IsValid reports on the checks made so far.
 * ErrorOf reaches those messages through private fields, so the tests depend on the internal field
 * names of the component and of its error provider.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using PeldeRex.UserControls;

namespace WinGUI.Tests;

public class ValidatorTests
{
    const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

    // The text of the error icon inside the editor, beside its inner control (the tooltip the user sees).
    static string ErrorOf(ValidatorComponent validator, Control c)
    {
        // Gets the component's error provider from its private field; if that field is renamed,
        // GetField returns null and the null-forgiving access throws, which fails every test that
        // reads a message.
        var provider = (DXErrorProvider)typeof(ValidatorComponent).GetField("_dxe", Private)!.GetValue(validator);
        var icons = (System.Collections.IDictionary)typeof(DXErrorProvider).GetField("providers", Private)!.GetValue(provider);
        // Each stored ErrorProvider is asked about the editor's first child control, where the
        // icon sits. The first non-empty text is returned, and "" means no provider holds an error
        // for it.
        return icons.Values.Cast<ErrorProvider>().Select(p => p.GetError(c.Controls[0])).FirstOrDefault(t => t != "") ?? "";
    }

    [Fact]
    public void validator_refuses_each_wrong_field_with_its_message_and_passes_a_good_form()
    {
        Ui.Run(() =>
        {
            var panel = new XtraUserControl();
            var name = new TextEdit { Name = "tName" };
            var age = new TextEdit { Name = "tAge" };
            var count = new TextEdit { Name = "tCount" };
            var mail = new TextEdit { Name = "tMail" };
            var card = new TextEdit { Name = "tCard" };
            panel.Controls.AddRange(new Control[] { name, age, count, mail, card });
            // The editors go on a shown form before any check, as a program would host them; the
            // using disposes the form when the body ends.
            using var form = Ui.Host(panel);
            var validator = new ValidatorComponent();

            // the user fills the form wrongly
            age.Text = "130";
            count.Text = "12a";
            mail.Text = "anna@";
            card.Text = "4111 1111 1111 1112";

            Assert.False(validator._Required(name));
            Assert.False(validator._IsBetween(age, 0, 120));
            Assert.False(validator._IsInteger(count));
            Assert.False(validator._IsEmailAddress(mail));
            Assert.False(validator._IsCreditCard(card, "123", "12/40"));
            Assert.False(validator._IsValid());

            // These strings must match the component's texts exactly, spacing and case included.
            Assert.Equal("Required", ErrorOf(validator, name));
            Assert.Equal("Not In Valid Range", ErrorOf(validator, age));
            Assert.Equal("Value Not Integer", ErrorOf(validator, count));
            Assert.Equal("Not Validemail Address", ErrorOf(validator, mail));
            Assert.Equal("Card Number Not Valid", ErrorOf(validator, card));

            // ... then corrects it
            validator._ClearErrors();
            name.Text = "Anna";
            age.Text = "42";
            count.Text = "12";
            mail.Text = "anna@mail.example";
            card.Text = "4111 1111 1111 1111";

            Assert.Equal(new[] { true, true, true, true, true }, new[] { validator._Required(name), validator._IsBetween(age, 0, 120),
                validator._IsInteger(count), validator._IsEmailAddress(mail), validator._IsCreditCard(card, "123", "12/40") });
            Assert.True(validator._IsValid());
            Assert.Equal("", ErrorOf(validator, age));
        });
    }

    [Fact]
    public void wrong_mobile_and_card_numbers_show_their_error_and_block_the_save()
    {
        Ui.Run(() =>
        {
            var panel = new XtraUserControl();
            var mobile = new TextEdit { Name = "tMobile", Text = "12" };
            var card = new TextEdit { Name = "tCard", Text = "4111 1111 1111 1112" };
            panel.Controls.AddRange(new Control[] { mobile, card });
            using var form = Ui.Host(panel);
            var validator = new ValidatorComponent();

            Assert.False(validator._IsMobileNumber(mobile));
            Assert.False(validator._IsCreditCard(card));
            Assert.False(validator._IsValid());
            Assert.Equal("Not Valid", ErrorOf(validator, mobile));
            Assert.Equal("Card Number Not Valid", ErrorOf(validator, card));
        });
    }

    [Fact]
    public void Card_check_names_the_part_that_is_wrong()
    {
        Ui.Run(() =>
        {
            var card = new TextEdit { Text = "4111111111111111" };
            using var form = Ui.Host(card);
            var validator = new ValidatorComponent();

            // The card number is the one the first test accepts, so each failure comes from the
            // other two parts: a two-digit CVV, an expiry already past, and month 13. The message
            // read back after each call is that call's own.
            Assert.False(validator._IsCreditCard(card, "12", "12/40"));
            Assert.Equal("CVVNot VAlid", ErrorOf(validator, card));
            Assert.False(validator._IsCreditCard(card, "123", "01/20"));
            Assert.Equal("Card Expired", ErrorOf(validator, card));
            Assert.False(validator._IsCreditCard(card, "123", "13/40"));
            Assert.Equal("Expiration Date Not Valid", ErrorOf(validator, card));
        });
    }
}
