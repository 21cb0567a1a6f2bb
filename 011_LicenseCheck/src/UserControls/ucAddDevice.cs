/*
 * Collects the name under which this device joins a licence, an optional friendly name and, when
 * the constructor's mustRemoveDevice is true, a registered device to drop from the given list. The
 * host shows the control in a dialog and reads DeviceName, FriendlyName and SelectedDeviceToRemove
 * once the dialog returns OK. comOK_Click sets OK only after the validator accepts the required
 * fields, so a cancelled or failed entry never closes with OK.
 */
using DevExpress.XtraEditors;
using EltaVik;
using PeldeRex.UserControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseCheck.UserControls
{
    /// <summary>
    /// Asks for the name under which this device is added to the licence and, when the licence
    /// has no free place, for the registered device to remove. OK closes the hosting dialog with
    /// DialogResult.OK.
    /// </summary>
    public class ucAddDevice : XtraUserControl
    {
        private IContainer components = null;
        private LabelControl lDeviceName;
        private TextEdit tDeviceName;
        private LabelControl lFriendlyName;
        private TextEdit tFriendlyName;
        private LabelControl lDeviceToRemove;
        private LookUpEdit tDeviceToRemove;
        private SimpleButton comOK;
        private SimpleButton comCancel;
        private ValidatorComponent validatorComponent1;
        /// <summary>
        /// Set once in the constructor; it decides both whether the removal lookup is shown and
        /// whether comOK_Click requires a choice in it.
        /// </summary>
        private readonly bool mustRemoveDevice;

        public ucAddDevice(bool mustRemoveDevice, List<SelectItem> usedDevices)
        {
            InitializeComponent();
            this.mustRemoveDevice = mustRemoveDevice;
            // The device name starts as this computer's name and the user may change it.
            tDeviceName.Text = RhoComputerRoutines.HardwareInfo.GetComputerName_JustClient(PeldeRex.CommonMethods.IsTerminalServerSession());
            // A null list becomes an empty one, so the lookup still has a data source.
            tDeviceToRemove.Properties.DataSource = usedDevices ?? new List<SelectItem>();
            tDeviceToRemove.Properties.DisplayMember = nameof(SelectItem.Name);
            // The lookup shows Name but stores Id as its EditValue, which SelectedDeviceToRemove
            // converts to an int.
            tDeviceToRemove.Properties.ValueMember = nameof(SelectItem.Id);
            lDeviceToRemove.Visible = tDeviceToRemove.Visible = mustRemoveDevice;
        }

        public string DeviceName => tDeviceName.Text;

        public string FriendlyName => tFriendlyName.Text;

        /// <summary>
        /// The device licence id chosen for removal; 0 when none is chosen.
        /// </summary>
        public int SelectedDeviceToRemove => tDeviceToRemove.EditValue == null ? 0 : Convert.ToInt32(tDeviceToRemove.EditValue);

        private void comOK_Click(object sender, EventArgs e)
        {
            // Errors from an earlier click are cleared first; otherwise they would stay and block
            // _IsValid.
            validatorComponent1._ClearErrors();
            validatorComponent1._Required(tDeviceName);
            // When removal is required and the lookup fails the check, its error gets the resource
            // text asking the user to choose a device.
            if (mustRemoveDevice && !validatorComponent1._Required(tDeviceToRemove))
                validatorComponent1.SetCustomError(tDeviceToRemove, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical, Properties.Resources.ucAddDevice_ChooseDeviceToRemove);
            if (!validatorComponent1._IsValid())
                return;
            // Without a parent form the click has nothing to close.
            if (ParentForm != null)
                ParentForm.DialogResult = DialogResult.OK;
        }

        private void comCancel_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
                ParentForm.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            lDeviceName = new LabelControl();
            tDeviceName = new TextEdit();
            lFriendlyName = new LabelControl();
            tFriendlyName = new TextEdit();
            lDeviceToRemove = new LabelControl();
            tDeviceToRemove = new LookUpEdit();
            comOK = new SimpleButton();
            comCancel = new SimpleButton();
            validatorComponent1 = new ValidatorComponent(components);
            SuspendLayout();
            lDeviceName.Location = new Point(12, 15);
            lDeviceName.Name = "lDeviceName";
            lDeviceName.Text = "Device name";
            tDeviceName.Location = new Point(130, 12);
            tDeviceName.Name = "tDeviceName";
            tDeviceName.Size = new Size(250, 20);
            lFriendlyName.Location = new Point(12, 45);
            lFriendlyName.Name = "lFriendlyName";
            lFriendlyName.Text = "Friendly name";
            tFriendlyName.Location = new Point(130, 42);
            tFriendlyName.Name = "tFriendlyName";
            tFriendlyName.Size = new Size(250, 20);
            lDeviceToRemove.Location = new Point(12, 75);
            lDeviceToRemove.Name = "lDeviceToRemove";
            lDeviceToRemove.Text = "Device to remove";
            tDeviceToRemove.Location = new Point(130, 72);
            tDeviceToRemove.Name = "tDeviceToRemove";
            tDeviceToRemove.Size = new Size(250, 20);
            comOK.Location = new Point(224, 110);
            comOK.Name = "comOK";
            comOK.Size = new Size(75, 26);
            comOK.Text = "OK";
            comOK.Click += comOK_Click;
            comCancel.Location = new Point(305, 110);
            comCancel.Name = "comCancel";
            comCancel.Size = new Size(75, 26);
            comCancel.Text = "Cancel";
            comCancel.Click += comCancel_Click;
            Controls.Add(lDeviceName);
            Controls.Add(tDeviceName);
            Controls.Add(lFriendlyName);
            Controls.Add(tFriendlyName);
            Controls.Add(lDeviceToRemove);
            Controls.Add(tDeviceToRemove);
            Controls.Add(comOK);
            Controls.Add(comCancel);
            Name = "ucAddDevice";
            Size = new Size(392, 148);
            ResumeLayout(false);
        }
    }
}
