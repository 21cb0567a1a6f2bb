/*
 * Runs the Application entity commands and queries against the repository. Delete and save ask the
 * repository to validate first and throw a plain Exception carrying the reason when refused. The
 * queries return repository results as they are.
 */
using LicensingAPI_Logic.Interfaces;
using MediatR;
using ZalraVia.Conversions;
using EltaVik;
using LicensingAPI_Logic.Entities;

namespace LicensingAPI_Logic.Application_Logic;

public static class Application_LogicImplementation
{
    #region COMMANDS

    internal static async Task DeleteById(IApplication_Repository repository, Commands.DeleteByIdCommand request)
    {
        // Validation runs before the delete, so a refused Id never reaches DeleteById. The Reason
        // becomes the exception message.
        ValidForSaveResult validateDelete = await repository.ValidForDelete(request.Id);

        if (!validateDelete.IsValid)
            throw new Exception(validateDelete.Reason);

        await repository.DeleteById(request.Id);
    }

    internal static async Task<int> Save(IApplication_Repository repository, Commands.SaveCommand request)
    {
        // Validate for save
        ValidForSaveResult validateSave = await repository.ValidForSave(request.Obj);

        if (!validateSave.IsValid)
            throw new Exception(validateSave.Reason);

        // Returns whatever int the repository's Save gives back, and SaveCommand passes it on to
        // its caller.
        return await repository.Save(request.Obj);
    }

    #endregion

    #region QUERIES

    internal static async Task<ValidForSaveResult> ValidForDelete(IApplication_Repository repository,
        Queries.ValidForDeleteQuery request)
    {
        return await repository.ValidForDelete(request.Id);
    }

    #region GetById_With_DetailInfo

    internal static async Task<Entities.Application> GetById(IApplication_Repository repository,
        Queries.GetByIdQuery request)
    {
        return await repository.GetById(request.Id);
    }

    /// <summary>
    /// Has no await because GetEmptyEntity is called synchronously; the returned task simply
    /// completes with its result.
    /// </summary>
    internal static async Task<Entities.Application> GetEmptyEntity(IApplication_Repository repository,
        Queries.GetEmptyEntityQuery request) => repository.GetEmptyEntity();

    #endregion

    #endregion
}
