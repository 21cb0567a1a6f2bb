using DevExpress.XtraEditors;
using EltaVik.Interfaces;
using MediatR;
using PeldeRex.EventHandlers;
using PeldeRex.Interfaces;
using PeldeRex.UserControls;
using System;
using System.Resources;
using System.Windows.Forms;

namespace PeldeRex.Frames
{
    /// <summary>
    /// Modal editor for one entity: hosts the entity's ucGeneralInf, fills it with the given
    /// object (or its default values for a new one) and closes with OK once the panel is valid for
    /// save and its values are written back into the object. The caller saves.
    /// An _EntityFound raised by the panel (an existing match) is passed on and cancels the dialog.
    /// </summary>
    public class FrmNewObj : XtraForm, IExistanceChecker
    {
        public event EntityFoundHandler _EntityFound;

        private readonly IMediator mediator;
        private readonly ucGeneralInf ucInf;
        private readonly ResourceManager titleResources;
        private readonly IBaseClass obj;
        private readonly PanelControl pnlButtons;
        private readonly SimpleButton comOk;
        private readonly SimpleButton comCancel;

        public FrmNewObj(IMediator mediator, ucGeneralInf uc, ResourceManager titleResources, IBaseClass obj = null)
        {
            this.mediator = mediator;
            this.ucInf = uc;
            this.titleResources = titleResources;
            this.obj = obj;

            comOk = new SimpleButton { Name = "comOk", Text = "OK", Dock = DockStyle.Right, Width = 90 };
            comCancel = new SimpleButton { Name = "comCancel", Text = "Cancel", Dock = DockStyle.Right, Width = 90, DialogResult = DialogResult.Cancel };
            pnlButtons = new PanelControl { Name = "pnlButtons", Dock = DockStyle.Bottom, Height = 34 };
            pnlButtons.Controls.Add(comOk);
            pnlButtons.Controls.Add(comCancel);

            uc.Dock = DockStyle.Fill;
            Controls.Add(uc);
            Controls.Add(pnlButtons);

            AcceptButton = comOk;
            CancelButton = comCancel;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(Math.Max(uc.Width, 300), uc.Height + pnlButtons.Height);

            comOk.Click += ComOk_Click;
            Load += FrmNewObj_Load;
            if (uc is IExistanceChecker checker)
                checker._EntityFound += Uc__EntityFound;
        }

        private async void FrmNewObj_Load(object sender, EventArgs e)
        {
            string title = titleResources?.GetString(ucInf.Name);
            Text = string.IsNullOrEmpty(title) ? ucInf.Name : title;

            await Helpers.MediatorHelper.SetMediator(mediator, this);

            if (obj != null)
                await ucInf.SetSelectedObj(obj);
            else
                await ucInf.SetDefaultValues();
        }

        private async void ComOk_Click(object sender, EventArgs e)
        {
            if (!await ucInf.ValidForSave())
                return;

            ucInf.UpdateBaseClassWithNewValues();
            await ucInf.UpdateBaseClassWithNewValuesAsync();

            DialogResult = DialogResult.OK;
        }

        private void Uc__EntityFound(object sender, EntityFoundArgs e)
        {
            _EntityFound?.Invoke(this, e);
            DialogResult = DialogResult.Cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The panel belongs to the caller, which reads the edited object after the dialog.
            Controls.Remove(ucInf);
            base.OnFormClosed(e);
        }
    }
}
