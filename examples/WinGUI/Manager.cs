/*
 * Builds FrmManager windows for two sources. Licensing applications go through a mediator whose
 * logic handlers use repositories that call the licensing API. Fruits go through the example's
 * in-memory mediator. Both windows give the manager an entity name and a logic namespace, and take
 * their editor panels from a factory. ApplicationInf is the panel that edits an application's name
 * and support e-mail.
 */
using System.Resources;
using DevExpress.XtraEditors;
using LicensingAPI_Logic;
using LicensingAPI_WebClient;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using PeldeRex.Frames;
using PeldeRex.UserControls;
using WinGUIExample.Logic.Entities;
using Application = LicensingAPI_Logic.Entities.Application;

namespace WinGUIExample;

/// <summary>
/// The entity manager for the licensing applications: 014's logic, its repositories from 010,
/// talking to the licensing API at the given address; or for the example's own fruits, kept in memory.
/// </summary>
public static class Manager
{
    /// <summary>
    /// Each call builds a new service provider that holds the admin repositories for this address
    /// and key, and returns its mediator.
    /// </summary>
    public static IMediator LicensingMediator(string licensingApiUrl, string apiKey)
    {
        var services = new ServiceCollection();
        services.AddLogging();
        services.Add_LicensingAPI_WebClient_AdminRepositoryImplementation(licensingApiUrl, apiKey);
        services.Add_Licensing_Logic();
        return services.BuildServiceProvider().GetRequiredService<IMediator>();
    }

    /// <summary>
    /// Requests are found by "{namespace}.{Entity}_Logic…", so "Application" with
    /// "LicensingAPI_Logic" reaches types such as
    /// LicensingAPI_Logic.Application_Logic.Queries.GetAllQuery. The factory returns a new
    /// ApplicationInf for every edit.
    /// </summary>
    public static FrmManager Open(IMediator mediator) => new FrmManager(mediator, "Application",
        typeof(Application).Assembly, "LicensingAPI_Logic", typeof(Application).Assembly, "LicensingAPI_Logic", null,
        (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new ApplicationInf(isNew)),
        new ResourceManager("WinGUIExample.Resources", typeof(Manager).Assembly),
        m => Task.FromResult(new List<object>()));

    /// <summary>
    /// Uses a new example mediator; its handlers still share Fruit.Store with every other screen.
    /// </summary>
    public static FrmManager OpenFruits() => new FrmManager(Program.ExampleMediator(), "Fruit",
        typeof(Fruit).Assembly, "WinGUIExample.Logic", typeof(Fruit).Assembly, "WinGUIExample.Logic", null,
        (m, entity, isNew) => Task.FromResult<ucGeneralInf>(new FruitInf(isNew)),
        new ResourceManager("WinGUIExample.Resources", typeof(Manager).Assembly),
        m => Task.FromResult(new List<object>()));
}

/// <summary>The application's editor panel: name and support e-mail.</summary>
public class ApplicationInf : ucGeneralInf
{
    readonly TextEdit tName = new() { Name = "tName", Dock = DockStyle.Top };
    readonly TextEdit tSupportEmail = new() { Name = "tSupportEmail", Dock = DockStyle.Top };

    /// <summary>
    /// Top docking stacks the last-added control highest, so the controls are added bottom-up: the
    /// Name label, then tName, then the support label, then tSupportEmail.
    /// </summary>
    public ApplicationInf(bool isNewEntity) : base(isNewEntity)
    {
        Name = "ApplicationInf";
        Size = new Size(360, 110);
        Controls.Add(tSupportEmail);
        Controls.Add(new LabelControl { Text = "Support e-mail", Dock = DockStyle.Top });
        Controls.Add(tName);
        Controls.Add(new LabelControl { Text = "Name", Dock = DockStyle.Top });
        tName.EditValueChanged += (s, e) => RaiseChangedEvent();
        tSupportEmail.EditValueChanged += (s, e) => RaiseChangedEvent();
    }

    public override Task SetDefaultValues()
    {
        selectedObj = new Application();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Assumes selectedObj is an Application.
    /// </summary>
    public override Task SelectedObjectChanged()
    {
        var application = (Application)selectedObj;
        tName.Text = application.Name;
        tSupportEmail.Text = application.SupportEmail;
        return Task.CompletedTask;
    }

    /// <summary>
    /// The non-short-circuit &amp; runs both checks, so both fields get their error marks even when
    /// the name already failed.
    /// </summary>
    public override Task<bool> ValidForSave()
        => Task.FromResult(validatorComponent1._Required(tName) & validatorComponent1._IsEmailAddress(tSupportEmail));

    /// <summary>
    /// Writes both edited values back to the selected Application.
    /// </summary>
    public override void UpdateBaseClassWithNewValues()
    {
        var application = (Application)selectedObj;
        application.Name = tName.Text;
        application.SupportEmail = tSupportEmail.Text;
    }
}
