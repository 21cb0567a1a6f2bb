/*
 * An in-memory fruit entity with the MediatR requests that a generic entity manager and lookup
 * find by name under "WinGUIExample.Logic.Fruit_Logic", plus the panel that edits a fruit. Every
 * handler reads or changes the one static Store list, so every mediator and screen in the process
 * sees the same fruits. A new fruit has FruitId 0 until SaveCommand gives it the next free id.
 */
using EltaVik;
using EltaVik.Attributes;
using EltaVik.Interfaces;
using MediatR;
using PeldeRex.UserControls;
using DevExpress.XtraEditors;

namespace WinGUIExample.Logic.Entities
{
    /// <summary>The example's entity: a fruit, kept in memory.</summary>
    public class Fruit : IBaseClass, IUpdateable, IDeleteable
    {
        /// <summary>
        /// The value member of lookups; column order -1 is passed for it.
        /// </summary>
        [LookupListProperty(_isValueMember: true, _columnOrder: -1)]
        public int FruitId { get; set; }

        /// <summary>
        /// Shown in the manager list at width 200 and sorted, and used as the lookup's display
        /// text.
        /// </summary>
        [ManagerListProperty(200, sorted: true)]
        [LookupListProperty(200, _isDisplayMember: true)]
        public string Name { get; set; } = "";

        public string GetId() => FruitId.ToString();

        /// <summary>
        /// Seeded with ids 1 to 3. It is static and shared by every handler and by the lookup on
        /// ControlsForm.
        /// </summary>
        public static readonly List<Fruit> Store = new()
        {
            new Fruit { FruitId = 1, Name = "Apple" },
            new Fruit { FruitId = 2, Name = "Pear" },
            new Fruit { FruitId = 3, Name = "Plum" },
        };
    }
}

// The requests the library builds by name: "{logicNamespace}.{Entity}_Logic.Queries/Commands.{Request}".
namespace WinGUIExample.Logic.Fruit_Logic.Queries
{
    using WinGUIExample.Logic.Entities;

    /// <summary>
    /// The empty fruit has FruitId 0, which SaveCommand reads as "not stored yet".
    /// </summary>
    public class GetEmptyEntityQuery : IRequest<object>
    {
        public class Handler : IRequestHandler<GetEmptyEntityQuery, object>
        {
            public Task<object> Handle(GetEmptyEntityQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(new Fruit());
        }
    }

    public class GetAllQuery : IRequest<object>
    {
        public class Handler : IRequestHandler<GetAllQuery, object>
        {
            /// <summary>
            /// Returns a new list holding the same Fruit objects, so a caller can reorder or extend
            /// its copy without changing Store membership.
            /// </summary>
            public Task<object> Handle(GetAllQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(Fruit.Store.ToList());
        }
    }

    public class GetByIdQuery(int id) : IRequest<object>
    {
        public int Id { get; } = id;

        public class Handler : IRequestHandler<GetByIdQuery, object>
        {
            /// <summary>
            /// Single throws InvalidOperationException when no fruit has the id.
            /// </summary>
            public Task<object> Handle(GetByIdQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(Fruit.Store.Single(f => f.FruitId == request.Id));
        }
    }

    public class ValidForDeleteQuery(int id) : IRequest<object>
    {
        public int Id { get; } = id;

        public class Handler : IRequestHandler<ValidForDeleteQuery, object>
        {
            /// <summary>
            /// Wraps whether a fruit with the id exists in Store.
            /// </summary>
            public Task<object> Handle(ValidForDeleteQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(new ValidForSaveResult(Fruit.Store.Any(f => f.FruitId == request.Id)));
        }
    }
}

namespace WinGUIExample.Logic.Fruit_Logic.Commands
{
    using WinGUIExample.Logic.Entities;

    public class SaveCommand(object obj) : IRequest<object>
    {
        /// <summary>
        /// The constructor casts at once, so any object other than a Fruit throws
        /// InvalidCastException.
        /// </summary>
        public Fruit Obj { get; } = (Fruit)obj;

        public class Handler : IRequestHandler<SaveCommand, object>
        {
            public Task<object> Handle(SaveCommand request, CancellationToken cancellationToken)
            {
                // Id 0 marks a new fruit, which gets max + 1; with ids 1, 2 and 3 stored it
                // becomes 4. On an empty Store, Max throws. A non-zero id adds nothing and is
                // returned unchanged.
                if (request.Obj.FruitId == 0)
                {
                    request.Obj.FruitId = Fruit.Store.Max(f => f.FruitId) + 1;
                    Fruit.Store.Add(request.Obj);
                }
                return Task.FromResult<object>(request.Obj.FruitId);
            }
        }
    }

    public class DeleteByIdCommand(int id) : IRequest<object>
    {
        public int Id { get; } = id;

        public class Handler : IRequestHandler<DeleteByIdCommand, object>
        {
            public Task<object> Handle(DeleteByIdCommand request, CancellationToken cancellationToken)
                => Task.FromResult<object>(Fruit.Store.RemoveAll(f => f.FruitId == request.Id));
        }
    }
}

namespace WinGUIExample
{
    using WinGUIExample.Logic.Entities;

    /// <summary>The fruit's editor panel, opened by the lookup's "New" row in FrmNewObj.</summary>
    public class FruitInf : ucGeneralInf
    {
        readonly TextEdit tName = new() { Name = "tName", Dock = DockStyle.Top };

        /// <summary>
        /// Top-docked controls added later sit above earlier ones, so the label added after tName
        /// shows above it.
        /// </summary>
        public FruitInf(bool isNewEntity) : base(isNewEntity)
        {
            Name = "FruitInf";
            Size = new Size(320, 60);
            Controls.Add(tName);
            Controls.Add(new LabelControl { Text = "Name of the fruit", Dock = DockStyle.Top });
            // Every edit of the name calls the base panel's RaiseChangedEvent.
            tName.EditValueChanged += (s, e) => RaiseChangedEvent();
        }

        /// <summary>
        /// A fresh Fruit with id 0, so saving it goes through SaveCommand's new-fruit branch.
        /// </summary>
        public override Task SetDefaultValues()
        {
            selectedObj = new Fruit();
            return Task.CompletedTask;
        }

        public override Task SelectedObjectChanged()
        {
            // Assumes selectedObj holds a Fruit; any other type throws here.
            tName.Text = ((Fruit)selectedObj).Name;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Saving is allowed only when the name passes the required check.
        /// </summary>
        public override Task<bool> ValidForSave() => Task.FromResult(validatorComponent1._Required(tName));

        /// <summary>
        /// Copies the edited name back onto the object being edited.
        /// </summary>
        public override void UpdateBaseClassWithNewValues() => ((Fruit)selectedObj).Name = tName.Text;
    }
}
