/*
 * Collects a user name and password and passes them to EntitlementLicenseBridge.ActivateAsync for
 * a normal activation, a trial, or an activation that releases a chosen device. Each reply is
 * stored in Result and shown in the status line. Depending on the outcome, the form reveals a
 * customer picker, shows a device list, or closes with OK. The context given to the constructor is
 * shared by submission and the portal button. Window height switches between two heights measured
 * once from the designer layout and is kept inside the screen's working area.
 */
using System.Diagnostics;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using ZenteVan.Domain.Entitlements;
using ZenteVan.Domain.Identity;
using WinFormsControlPaint = System.Windows.Forms.ControlPaint;
using WinFormsBorderStyle = System.Windows.Forms.ButtonBorderStyle;

namespace LicenseCheck;

internal sealed partial class LicenseActivationForm : Form
{
    /// <summary>
    /// Pixels left free when the window's height is capped to the screen working area.
    /// </summary>
    private const int WorkingAreaMargin = 24;

    private static readonly System.Drawing.Color WarningColor = System.Drawing.Color.FromArgb(255, 119, 20);

    private DesktopActivationContext? context;
    /// <summary>
    /// Both heights stay zero under the parameterless constructor, and ResizeToVisibleContent does
    /// nothing while either is zero.
    /// </summary>
    private int compactClientHeight;
    private int expandedClientHeight;

    public LicenseActivationForm()
    {
        InitializeComponent();
    }

    public LicenseActivationForm(DesktopActivationContext context) : this()
    {
        this.context = context ?? throw new ArgumentNullException(nameof(context));
        // These are measured while devicePanel still has its designer size, so compact is expanded
        // minus the panel and its vertical margins; for example, 600 - 200 - 10 gives 390.
        expandedClientHeight = ClientSize.Height;
        compactClientHeight = expandedClientHeight - devicePanel.Height - devicePanel.Margin.Vertical;
        Result = null;
        Text = context.ApplicationName + " — License";
        applicationNameLabel.Text = context.ApplicationName;
        customer.Visible = false;
        customerLabel.Visible = false;
        devicePanel.Visible = false;
        ResizeToVisibleContent();

        accountPanel.Paint += DrawPanelBorder;
        devicePanel.Paint += DrawPanelBorder;
        activate.Click += Activate_Click;
        trial.Click += Trial_Click;
        replace.Click += Replace_Click;
        portal.Click += Portal_Click;
    }

    /// <summary>
    /// Null until the first reply, then holds the latest reply whatever its outcome, so the caller
    /// can read it even if the dialog was not accepted.
    /// </summary>
    public DesktopAccessResult? Result { get; private set; }

    private async void Activate_Click(object? sender, EventArgs e)
    {
        await SubmitAsync(false, null);
    }

    private async void Trial_Click(object? sender, EventArgs e)
    {
        await SubmitAsync(true, null);
    }

    private async void Replace_Click(object? sender, EventArgs e)
    {
        // Nothing happens without a selected row; the selected device's id is sent as the one to
        // release.
        if (devices.CurrentRow?.DataBoundItem is DesktopAccessDevice device)
        {
            await SubmitAsync(false, device.DeviceId);
        }
    }

    private void Portal_Click(object? sender, EventArgs e)
    {
        OpenPortal();
    }

    private static void DrawPanelBorder(object? sender, PaintEventArgs e)
    {
        if (sender is Control panel)
        {
            WinFormsControlPaint.DrawBorder(e.Graphics, panel.ClientRectangle,
                System.Drawing.Color.FromArgb(47, 59, 72), WinFormsBorderStyle.Solid);
        }
    }

    private async Task SubmitAsync(bool startTrial, long? releaseDeviceId)
    {
        // The parameterless constructor leaves context null, so both submission and the portal
        // button check it before use.
        var activationContext = context ?? throw new InvalidOperationException(
            "The activation form requires a desktop activation context.");
        if (string.IsNullOrWhiteSpace(userName.Text) || string.IsNullOrWhiteSpace(password.Text))
        {
            SetStatus("Enter your user name and password.", WarningColor);
            return;
        }

        SetBusy(true);
        try
        {
            var selectedCustomer = customer.GetSelectedDataRow() as CustomerChoice;
            // A customer chosen in the picker wins; before any CustomerSelectionRequired reply the
            // picker has no data, so the context's key is used.
            var selectedCustomerKey = selectedCustomer?.Customer.CustomerKey ?? activationContext.CustomerKey;
            var outcome = await EntitlementLicenseBridge.ActivateAsync(
                activationContext, userName.Text, password.Text, selectedCustomerKey,
                startTrial, releaseDeviceId);
            Result = outcome;
            SetStatus(outcome.Message, outcome.Outcome ==
                DesktopAccessOutcome.Authorized ? System.Drawing.Color.FromArgb(87, 225, 165) : WarningColor);

            if (outcome.Outcome == DesktopAccessOutcome.CustomerSelectionRequired)
            {
                // A null customer list becomes empty, which leaves EditValue null.
                var customers = (outcome.Customers ?? []).Select(static item => new CustomerChoice(item)).ToList();
                customer.Properties.DataSource = customers;
                customer.Properties.DisplayMember = nameof(CustomerChoice.DisplayName);
                customer.Properties.ValueMember = nameof(CustomerChoice.CustomerKey);
                customer.EditValue = customers.FirstOrDefault()?.CustomerKey;
                customer.Visible = customerLabel.Visible = true;
                ResizeToVisibleContent();
            }

            // The device list appears only for LicenseSlotRequired; every other outcome clears and
            // hides it.
            ShowDevices(outcome.Outcome == DesktopAccessOutcome.LicenseSlotRequired
                ? outcome.ActiveDevices
                : null);

            if (outcome.Outcome == DesktopAccessOutcome.Authorized)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        catch (HttpRequestException ex)
        {
            // A null StatusCode means no HTTP response was received; otherwise the service
            // answered with an error status.
            SetStatus(ex.StatusCode == null
                ? "The licensing service is unavailable."
                : "The licensing service rejected the request.", WarningColor);
        }
        catch (TaskCanceledException)
        {
            SetStatus("The licensing service did not respond in time.", WarningColor);
        }
        finally
        {
            // Runs on every path, including after Close, so the buttons are never left disabled.
            SetBusy(false);
        }
    }

    private void ShowDevices(IReadOnlyList<DesktopAccessDevice>? items)
    {
        devices.DataSource = items?.ToList();
        // An empty list hides the panel just like null.
        devicePanel.Visible = items is { Count: > 0 };
        ResizeToVisibleContent();
    }

    private void ResizeToVisibleContent()
    {
        if (compactClientHeight <= 0 || expandedClientHeight <= 0)
        {
            return;
        }

        var workingArea = Screen.FromControl(this).WorkingArea;
        var chromeHeight = Height - ClientSize.Height;
        // Max keeps the height at least compact on small screens; with a 700 working area, 40
        // chrome and 24 margin, an expanded height of 800 is cut to 636.
        var availableClientHeight = Math.Max(
            compactClientHeight, workingArea.Height - chromeHeight - WorkingAreaMargin);
        var desiredClientHeight = devicePanel.Visible ? expandedClientHeight : compactClientHeight;
        ClientSize = new Size(ClientSize.Width, Math.Min(desiredClientHeight, availableClientHeight));

        // Before the form is shown only the size is applied; position is clamped once it is
        // visible.
        if (!Visible)
        {
            return;
        }

        // Max pins the window to the left or top edge when it is larger than the working area.
        var maximumLeft = Math.Max(workingArea.Left, workingArea.Right - Width);
        var maximumTop = Math.Max(workingArea.Top, workingArea.Bottom - Height);
        Location = new Point(
            Math.Clamp(Left, workingArea.Left, maximumLeft),
            Math.Clamp(Top, workingArea.Top, maximumTop));
    }

    private void OpenPortal()
    {
        var customerPortalContext = context ?? throw new InvalidOperationException(
            "The activation form requires a desktop activation context.");
        // Fails for null, empty or relative addresses.
        if (!Uri.TryCreate(customerPortalContext.CustomerPortalUrl, UriKind.Absolute, out var uri))
        {
            SetStatus("The customer portal address is not configured.", WarningColor);
            return;
        }

        // UseShellExecute lets the system's default handler open the address.
        Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
    }

    private void SetBusy(bool busy)
    {
        // All four buttons are toggled together so no second request starts while one is awaited.
        activate.Enabled = trial.Enabled = portal.Enabled = replace.Enabled = !busy;
        UseWaitCursor = busy;
    }

    private void SetStatus(string message, System.Drawing.Color color)
    {
        status.Text = message;
        status.ForeColor = color;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Exposes the key and name as properties so the lookup editor can bind them through
    /// ValueMember and DisplayMember.
    /// </summary>
    private sealed record CustomerChoice(AuthenticatedCustomerMembership Customer)
    {
        public string CustomerKey => Customer.CustomerKey;

        public string DisplayName => Customer.CustomerName;
    }
}
