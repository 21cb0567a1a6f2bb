/*
 * Static wrappers around WinForms dialogs. Three ShowDetailTxt overloads open a modal
 * FrmDetailDialog with text placed in its _DetailText, and the other methods call MessageBox.Show
 * with Application.ProductName as the title, returning the button the user pressed.
 */
using Common_WinGUI.Frames;

namespace Common_WinGUI;

public static class MyMessageBox
{
    public static void ShowDetailTxt(string text, string caption = "")
    {
        var dlg = new FrmDetailDialog
        {
            Text = caption,
            _DetailText = text
        };
        dlg.ShowDialog();
    }

    /// <summary>
    /// Combines message and stack trace in the detail text with the caption as title; ex must not
    /// be null here, unlike the internal overload below.
    /// </summary>
    public static void ShowDetailTxt(Exception ex, string caption = "")
    {
        var dlg = new FrmDetailDialog
        {
            Text = caption,
            _DetailText = $"{ex.Message}{Environment.NewLine}{ex.StackTrace}"
        };
        dlg.ShowDialog();
    }

    public static DialogResult ShowQuestion(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo,
            MessageBoxIcon.Question);
    }

    public static DialogResult ShowWarningQuestion(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning);
    }

    public static DialogResult ShowInformation(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK,
            MessageBoxIcon.Information);
    }

    /// <summary>
    /// ShowWarning, ShowError and ShowExclamation offer OK and Cancel, so callers can check for
    /// DialogResult.Cancel; ShowExclamation uses the same warning icon as ShowWarning.
    /// </summary>
    public static DialogResult ShowWarning(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning);
    }

    public static DialogResult ShowError(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OKCancel,
            MessageBoxIcon.Error);
    }

    public static DialogResult ShowExclamation(string message)
    {
        return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Within this assembly a one-argument call ShowDetailTxt(ex) binds here rather than to the
    /// public overload with a default caption. A null exception is tolerated: the title gets the
    /// message and the body only the stack trace, each empty when missing.
    /// </summary>
    internal static void ShowDetailTxt(Exception exception)
    {
        var dlg = new FrmDetailDialog();
        dlg.Text = exception?.Message ?? "";
        dlg._DetailText = exception?.StackTrace ?? "";
        dlg.ShowDialog();
    }
}
