/*
 * Drives the library's entity lookup against a Colour entity and MediatR handlers declared in this
 * file, then tests the enum lookup. The handlers sit in namespaces built from the logic namespace
 * and the entity name, so registering this assembly with MediatR in TestMediator is enough for the
 * lookup to reach them. GetEmptyEntityQuery gives a blank Colour, GetAllForLookupQuery gives two
 * fixed rows, and SaveCommand gives the saved colour id 3. ColourInf is the editor panel that the
 * lookup's factory delegate returns when the New row is chosen.
 */
using EltaVik.Attributes;
using EltaVik.Interfaces;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using PeldeRex;
using PeldeRex.UserControls;

namespace WinGUI.Tests.Logic.Entities
{
    public class Colour : IBaseClass
    {
        /// <summary>
        /// The value member: EditValue and _SelectedId in the tests below are compared with this
        /// id.
        /// </summary>
        [LookupListProperty(_isValueMember: true, _columnOrder: -1)]
        public int ColourId { get; set; }

        /// <summary>
        /// The display member, which lookup.Text shows once a row is chosen.
        /// </summary>
        [LookupListProperty(200, _isDisplayMember: true)]
        public string Name { get; set; } = "";

        public string GetId() => ColourId.ToString();
    }
}

namespace WinGUI.Tests.Logic.Colour_Logic.Queries
{
    // The query the library builds by name ("{logicNamespace}.{Entity}_Logic.Queries.GetEmptyEntityQuery").
    public class GetEmptyEntityQuery : IRequest<object>
    {
        /// <summary>
        /// Returns a fresh Colour on each request, so no two callers share one instance.
        /// </summary>
        public class Handler : IRequestHandler<GetEmptyEntityQuery, object>
        {
            public Task<object> Handle(GetEmptyEntityQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(new Logic.Entities.Colour());
        }
    }

    public class GetAllForLookupQuery : IRequest<object>
    {
        public class Handler : IRequestHandler<GetAllForLookupQuery, object>
        {
            /// <summary>
            /// Two fixed rows with ids 1 and 2, which the second test expects in this order.
            /// </summary>
            public Task<object> Handle(GetAllForLookupQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(new List<object> { new Logic.Entities.Colour { ColourId = 1, Name = "Red" }, new Logic.Entities.Colour { ColourId = 2, Name = "Blue" } });
        }
    }
}

namespace WinGUI.Tests.Logic.Colour_Logic.Commands
{
    public class SaveCommand(object obj) : IRequest<object>
    {
        /// <summary>
        /// The cast throws InvalidCastException if the command is built with anything other than a
        /// Colour.
        /// </summary>
        public Logic.Entities.Colour Obj { get; } = (Logic.Entities.Colour)obj;

        public class Handler : IRequestHandler<SaveCommand, object>
        {
            public Task<object> Handle(SaveCommand request, CancellationToken cancellationToken)
            {
                // Sets the id on the same object it was given and returns that id; 3 is the value
                // the first test waits for after saving Green.
                request.Obj.ColourId = 3;
                return Task.FromResult<object>(request.Obj.ColourId);
            }
        }
    }
}

namespace WinGUI.Tests
{
    using DevExpress.XtraEditors;
    using PeldeRex.Frames;
    using WinGUI.Tests.Logic.Entities;

    // The colour's editor panel, as a program built on the library supplies it.
    class ColourInf : ucGeneralInf
    {
        /// <summary>
        /// Named tName so the tests can find it by name inside the dialog.
        /// </summary>
        readonly TextEdit tName = new() { Name = "tName" };
        public ColourInf() : base(true) { Controls.Add(tName); }
        /// <summary>
        /// The new colour is the object that the typed name is later written into.
        /// </summary>
        public override Task SetDefaultValues() { selectedObj = new Colour(); return Task.CompletedTask; }
        /// <summary>
        /// The save goes ahead only when the name box passes the base class's required check.
        /// </summary>
        public override Task<bool> ValidForSave() => Task.FromResult(validatorComponent1._Required(tName));
        /// <summary>
        /// Copies the typed text into the colour that the save then receives.
        /// </summary>
        public override void UpdateBaseClassWithNewValues() => ((Colour)selectedObj).Name = tName.Text;
    }

    public class LookupTests
    {
        /// <summary>
        /// Builds a new service provider on each call, registering every MediatR handler in this
        /// assembly, the three above included.
        /// </summary>
        internal static IMediator TestMediator() => new ServiceCollection()
            .AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(LookupTests).Assembly))
            .BuildServiceProvider().GetRequiredService<IMediator>();

        [Fact]
        public void entity_lookup_shows_its_new_row_and_gives_back_the_value_chosen()
        {
            Ui.Run(async () =>
            {
                // This assembly and namespace serve as both the logic location and the entity
                // location, and the factory returns a new ColourInf on every call.
                var lookup = new ucLookup(typeof(LookupTests).Assembly, "WinGUI.Tests.Logic", typeof(Colour).Assembly, "WinGUI.Tests.Logic",
                    (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new ColourInf()), null, null);
                using var form = Ui.Host(lookup, 300, 60);
                await lookup.SetMediator(TestMediator());
                var colours = new List<object> { new Colour { ColourId = 1, Name = "Red" }, new Colour { ColourId = 2, Name = "Blue" } };
                lookup._DataSource = colours;

                // With withInsert the list gains a New row, placed first with id -2, ahead of the
                // rows passed in.
                await lookup._Populate("Colour", colours, typeof(Colour), withNull: false, withInsert: true);

                var rows = ((IEnumerable<object>)lookup.Properties.DataSource).Cast<Colour>().ToList();
                Assert.Equal(new[] { "New", "Red", "Blue" }, rows.Select(r => r.Name));
                Assert.Equal(-2, rows[0].ColourId);

                // Setting EditValue acts as the user's choice: the lookup maps id 2 to its row, so
                // _SelectedId becomes 2 and Text shows Blue.
                lookup.EditValue = 2;   // the user picks "Blue"
                Assert.Equal(2, lookup._SelectedId);
                Assert.Equal("Blue", lookup.Text);

                // the "New" row opens the editor; the colour typed there is saved and chosen
                var typeGreen = new System.Windows.Forms.Timer { Interval = 100 };
                // The editor opens as a modal FrmNewObj, which blocks the code that opened it, so
                // a timer on the UI thread fills it: each 100 ms tick looks for the dialog, stops
                // the timer once it is found, types Green and presses OK.
                typeGreen.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FrmNewObj>().FirstOrDefault();
                    if (dialog == null) return;
                    typeGreen.Stop();
                    Ui.Find<TextEdit>(dialog, "tName").Text = "Green";
                    Ui.Find<SimpleButton>(dialog, "comOk").PerformClick();
                };
                typeGreen.Start();
                // Choosing the New row's id -2 opens the editor; the wait ends once SaveCommand's
                // id 3 has become the selection.
                lookup.EditValue = -2;
                await Ui.Until(() => lookup._SelectedId == 3);
                Assert.Equal("Green", lookup.Text);
            });
        }

        [Fact]
        public void entity_lookup_fetches_its_rows_through_the_mediator_and_takes_its_loading_panel_away()
        {
            Ui.Run(async () =>
            {
                var lookup = new ucLookup(typeof(LookupTests).Assembly, "WinGUI.Tests.Logic", typeof(Colour).Assembly, "WinGUI.Tests.Logic",
                    (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new ColourInf()), null, null);
                using var form = Ui.Host(lookup, 300, 60);
                await lookup.SetMediator(TestMediator());

                // When no list is passed in, the rows come from GetAllForLookupQuery through the
                // mediator and may arrive after _Populate returns, so the test waits for a data
                // source.
                await lookup._Populate("Colour", withNull: false, withInsert: false);
                await Ui.Until(() => lookup.Properties.DataSource != null);

                Assert.Equal(new[] { "Red", "Blue" }, ((IEnumerable<object>)lookup.Properties.DataSource).Cast<Colour>().Select(r => r.Name));
                // No ProgressPanel may remain among the lookup's children once the rows are in.
                Assert.Empty(lookup.Controls.OfType<DevExpress.XtraWaitForm.ProgressPanel>());
            });
        }

        [Fact]
        public void Enum_lookup_lists_the_enum_and_gives_back_the_value_chosen()
        {
            Ui.Run(() =>
            {
                var lookup = new ucEnumLookup();
                using var form = Ui.Host(lookup, 300, 60);
                lookup._Populate(typeof(FollowUpCarrierMode), sort: false);

                // The enum lookup uses each member's int value as its id, and Text shows the
                // member's name.
                lookup.EditValue = (int)FollowUpCarrierMode.SMS;
                Assert.Equal((int)FollowUpCarrierMode.SMS, lookup._SelectedId);
                Assert.Equal("SMS", lookup.Text);
            });
        }
    }
}
