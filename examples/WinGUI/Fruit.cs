using EltaVik.Attributes;
using EltaVik.Interfaces;
using MediatR;
using PeldeRex.UserControls;
using DevExpress.XtraEditors;

namespace WinGUIExample.Logic.Entities
{
    /// <summary>The example's entity: a fruit, kept in memory.</summary>
    public class Fruit : IBaseClass
    {
        [LookupListProperty(_isValueMember: true, _columnOrder: -1)]
        public int FruitId { get; set; }

        [LookupListProperty(200, _isDisplayMember: true)]
        public string Name { get; set; } = "";

        public string GetId() => FruitId.ToString();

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

    public class GetEmptyEntityQuery : IRequest<object>
    {
        public class Handler : IRequestHandler<GetEmptyEntityQuery, object>
        {
            public Task<object> Handle(GetEmptyEntityQuery request, CancellationToken cancellationToken)
                => Task.FromResult<object>(new Fruit());
        }
    }
}

namespace WinGUIExample.Logic.Fruit_Logic.Commands
{
    using WinGUIExample.Logic.Entities;

    public class SaveCommand(object obj) : IRequest<object>
    {
        public Fruit Obj { get; } = (Fruit)obj;

        public class Handler : IRequestHandler<SaveCommand, object>
        {
            public Task<object> Handle(SaveCommand request, CancellationToken cancellationToken)
            {
                if (request.Obj.FruitId == 0)
                {
                    request.Obj.FruitId = Fruit.Store.Max(f => f.FruitId) + 1;
                    Fruit.Store.Add(request.Obj);
                }
                return Task.FromResult<object>(request.Obj.FruitId);
            }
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

        public FruitInf(bool isNewEntity) : base(isNewEntity)
        {
            Name = "FruitInf";
            Size = new Size(320, 60);
            Controls.Add(tName);
            Controls.Add(new LabelControl { Text = "Name of the fruit", Dock = DockStyle.Top });
        }

        public override Task SetDefaultValues()
        {
            selectedObj = new Fruit();
            return Task.CompletedTask;
        }

        public override Task SelectedObjectChanged()
        {
            tName.Text = ((Fruit)selectedObj).Name;
            return Task.CompletedTask;
        }

        public override Task<bool> ValidForSave() => Task.FromResult(validatorComponent1._Required(tName));

        public override void UpdateBaseClassWithNewValues() => ((Fruit)selectedObj).Name = tName.Text;
    }
}
