/*
 * A ButtonEdit that looks up one entity type by the typed text when the user clicks the button or
 * presses Enter. Search goes through GenericRepositoryImplementation with the mediator given by
 * SetMediator, so nothing is searched until SetMediator has been called. Exactly one hit raises
 * _EntityFound. Several hits raise it only if _OpenSelectForm is set and the user picks one in a
 * modal list. No hits, or a cancelled pick, raise nothing.
 */
using DevExpress.XtraEditors;
using EltaVik.Interfaces;
using MediatR;
using PeldeRex.EventHandlers;
using PeldeRex.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Search box for one entity type: Enter or the search button sends the entity's Search query
    /// with the typed text. One match raises _EntityFound; several let the user pick one in a list
    /// when _OpenSelectForm is set.
    /// </summary>
    public class ucSearchEntity : ButtonEdit, IMediatorContainer
    {
        public event EntityFoundHandler _EntityFound;

        private IMediator mediator;
        private readonly Assembly logicAssembly;
        private readonly string logicNamespace;

        public string _EntityEnum { get; set; } = "None";
        public bool _OpenSelectForm { get; set; }

        public string _NullText
        {
            get { return Properties.NullText; }
            set { Properties.NullText = value; }
        }

        public Color _InitialBackColor
        {
            get { return Properties.Appearance.BackColor; }
            set { Properties.Appearance.BackColor = value; }
        }

        public ucSearchEntity(string entityEnum, Assembly logicAssembly, string logicNamespace)
        {
            // A null entity name falls back to "None", the same default the property has.
            _EntityEnum = entityEnum ?? "None";
            this.logicAssembly = logicAssembly;
            this.logicNamespace = logicNamespace;
            // Both triggers run Search asynchronously from the UI event.
            ButtonClick += async (sender, e) => await Search();
            KeyDown += async (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    await Search();
            };
        }

        /// <summary>
        /// Only stores the mediator and completes at once; until this is called, Search returns
        /// without doing anything.
        /// </summary>
        public Task SetMediator(IMediator _mediator)
        {
            mediator = _mediator;
            return Task.CompletedTask;
        }

        private async Task Search()
        {
            // An empty text box, a missing mediator or a missing assembly ends the search
            // silently, with no event raised.
            if (mediator == null || logicAssembly == null || string.IsNullOrEmpty(Text))
                return;

            var result = await GenericRepositoryImplementation.Search(mediator, logicAssembly, logicNamespace, _EntityEnum, Text);
            // A null or non-enumerable result becomes an empty list, and items that do not
            // implement IBaseClass are dropped before counting.
            List<IBaseClass> found = (result as System.Collections.IEnumerable)?.OfType<IBaseClass>().ToList() ?? new List<IBaseClass>();

            IBaseClass chosen = null;
            // With several hits and _OpenSelectForm off, no entity is chosen and no event fires.
            if (found.Count == 1)
                chosen = found[0];
            else if (found.Count > 1 && _OpenSelectForm)
                chosen = SelectOne(found);

            if (chosen != null)
                _EntityFound?.Invoke(this, new EntityFoundArgs(chosen, chosen.GetBaseClassId()));
        }

        private IBaseClass SelectOne(List<IBaseClass> found)
        {
            using (var frm = new XtraForm { Text = Text, StartPosition = FormStartPosition.CenterParent, Size = new Size(350, 300) })
            using (var list = new ListBoxControl { Dock = DockStyle.Fill, DataSource = found })
            {
                list.DoubleClick += (sender, e) => frm.DialogResult = DialogResult.OK;
                list.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) frm.DialogResult = DialogResult.OK; };
                frm.Controls.Add(list);
                // Only a double click or Enter sets OK. Closing the dialog any other way returns
                // null, and then no event is raised.
                return frm.ShowDialog() == DialogResult.OK ? list.SelectedItem as IBaseClass : null;
            }
        }
    }
}
