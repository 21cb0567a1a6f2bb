/*
 * Static wrappers show standard message boxes and a detail-text dialog, parenting each one on the
 * active visible form or otherwise on the last visible open form. Message boxes are captioned with
 * Application.ProductName, and when no visible form exists, boxes and dialogs are shown without an
 * owner.
 */
using PeldeRex.Frames;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRex {
   public static class MyMessageBox {
      public static void ShowDetailTxt(string text, string caption="") {
         ShowOwnedDialog(new FrmDetailDialog { Text = caption, _DetailText = text });
      }
      /// <summary>
      /// The detail text is the exception message followed by its stack trace on the next line.
      /// </summary>
      public static void ShowDetailTxt(Exception ex, string caption="") {
         ShowOwnedDialog(new FrmDetailDialog { Text = caption, _DetailText = ex.Message + Environment.NewLine + ex.StackTrace });
      }
      public static DialogResult ShowQuestion(string message) {
         return ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      }
      public static DialogResult ShowWarningQuestion(string message) {
         return ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
      }
      public static DialogResult ShowInformation(string message) {
         return ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      /// <summary>
      /// ShowWarning, ShowError and ShowExclamation offer OK and Cancel, so callers can test for
      /// Cancel; ShowExclamation uses the same buttons and icon as ShowWarning.
      /// </summary>
      public static DialogResult ShowWarning(string message) {
         return ShowMessage(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
      }
      public static DialogResult ShowError(string message) {
         return ShowMessage(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
      }
      public static DialogResult ShowExclamation(string message) {
         return ShowMessage(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
      }

      private static DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon) {
         IWin32Window? owner = GetDialogOwner();

         if(owner != null) {
            return MessageBox.Show(owner, message, Application.ProductName, buttons, icon);
         }

         return MessageBox.Show(message, Application.ProductName, buttons, icon);
      }

      private static void ShowOwnedDialog(Form dialog) {
         IWin32Window? owner = GetDialogOwner();

         // The owner's icon is copied so the dialog shows the same window icon.
         if(owner is Form ownerForm && ownerForm.Icon != null) {
            dialog.Icon = ownerForm.Icon;
         }

         if(owner == null) {
            dialog.ShowDialog();
            return;
         }

         dialog.ShowDialog(owner);
      }

      private static IWin32Window? GetDialogOwner() {
         Form? activeForm = Form.ActiveForm;
         // Form.ActiveForm is null when the application is not in the foreground, hence the
         // fallback below.
         if(activeForm != null && activeForm.Visible) {
            return activeForm;
         }

         // OpenForms lists forms in opening order, so LastOrDefault picks the most recently opened
         // visible form.
         return Application.OpenForms
            .Cast<Form>()
            .LastOrDefault(form => form.Visible);
      }

      /// <summary>
      /// Within this assembly a one-argument call binds to this overload rather than the one with
      /// an optional caption; here the message becomes the caption and only the stack trace is
      /// shown, and a null exception gives an empty dialog.
      /// </summary>
      internal static void ShowDetailTxt(Exception? exception) {
         var frmDetailDialog = new FrmDetailDialog();
         frmDetailDialog.Text = exception?.Message ?? "";
         frmDetailDialog._DetailText = exception?.StackTrace ?? "";
         ShowOwnedDialog(frmDetailDialog);

      }
   }
}
