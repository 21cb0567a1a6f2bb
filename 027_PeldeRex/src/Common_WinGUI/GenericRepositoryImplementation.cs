/*
 * Builds MediatR query and command objects by reflection from naming conventions and sends them
 * through an IMediator, so callers can work on any entity given only assemblies, namespaces and an
 * entity name string. Each wrapper packs its arguments into a list that becomes the constructor
 * arguments of a class named {logicNamespace}.{entity}_Logic.Queries.{QueryType}Query or
 * {logicNamespace}.{entity}_Logic.Commands.{CommandType}Command. Query results come back as
 * object, and exceptions while sending a query become null. Commands go through RunCommand, which
 * does not catch.
 */
using System.Reflection;
using Common_AppLayer.Interfaces;
using Common_Extensions.Conversions;
using MediatR;

namespace Common_WinGUI;

public static class GenericRepositoryImplementation
{
    #region Query

    /// <summary>
    /// Member names are spliced verbatim into query class names, so renaming a member changes which
    /// class is looked up.
    /// </summary>
    public enum QueryType
    {
        GetById,
        GetEmptyEntity,
        GetDocInfoByMediumId,
        GetFileDataById,
        GetAll,
        ValidForDelete,
        GetImagesByMediumId,
        Search,
        GetAllForLookup,
        GetDefaultId,
        GetAllByMediumId,
        GetAllForLookupWithMediumId
    }

    #endregion Query

    #region Command

    /// <summary>
    /// Member names are spliced verbatim into command class names, so they must match the command
    /// classes exactly.
    /// </summary>
    public enum CommandType
    {
        Save,
        InsertNewDocument,
        DeleteById,
        InsertNewImage
    }

    #endregion Command

    #region Public Methods

    public static Task<object> GetById(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum, int id)
    {
        var paramList = new List<object> { id };
        return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetById, paramList);
    }

    /// <summary>
    /// Builds a SaveCommand but sends it through the catching RunQuery overload, so an exception
    /// while sending yields null instead of propagating.
    /// </summary>
    public static Task<object> Save(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string _entityEnum, object obj)
    {
        var paramList = new List<object> { obj };
        return RunQuery(mediator, GetCommandObj(logicAssembly, logicNamespace, _entityEnum, CommandType.Save,
            paramList));
    }

    /// <summary>
    /// Returns the runtime type name plus "Id", e.g. an instance of a class Customer gives
    /// "CustomerId"; null gives an empty string.
    /// </summary>
    public static string GetBaseClassIdColumnName(IBaseClass obj)
    {
        if (obj == null) return string.Empty;
        return obj.GetType().Name + "Id";
    }

    /// <summary>
    /// Reads an int property named after the type plus "Id", stepping up to the base class when it
    /// is not object, e.g. a subclass of Medium is read through MediumId on Medium. Returns 0 for
    /// null, a missing property, or any exception such as a null or non-int value failing the cast.
    /// </summary>
    public static int GetBaseClassId(object obj)
    {
        try
        {
            if (obj == null) return 0;
            var t = obj.GetType();
            // Only one level is climbed, so the property must be named after the direct base
            // class.
            if (t.BaseType != null && t.BaseType != typeof(object))
                t = t.BaseType;

            var property = t.GetProperty($"{t.Name}Id");
            if (property == null) return 0;

            return (int)property.GetValue(obj);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Sends GetEmptyEntityQuery with no arguments; IsDeleteable and IsUpdateable test the type of
    /// what it returns.
    /// </summary>
    public static Task<object> GetEmptyEntity(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum)
    {
        return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetEmptyEntity);
    }

    internal static Task<object> GetDocInfoByMediumId(IMediator mediator, Assembly logicAssembly,
        string logicNamespace, string entityEnum, int mediumId)
    {
        var paramList = new List<object> { mediumId };
        return RunQuery(mediator, logicAssembly, logicNamespace,
            entityEnum, QueryType.GetDocInfoByMediumId, paramList);
    }

    internal static Task<object> GetFileDataById(IMediator mediator, Assembly logicAssembly,
        string logicNamespace, string entityListEnum, int fileId)
    {
        var paramList = new List<object> { fileId };
        return RunQuery(mediator, logicAssembly, logicNamespace,
            entityListEnum, QueryType.GetFileDataById, paramList);
    }

    internal static Task InsertNewImage(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityListEnum, int mediumId, string caption, string description, Image image)
    {
        var paramList = new List<object> { mediumId, caption, description, image };
        return RunCommand(mediator, logicAssembly, logicNamespace, entityListEnum,
            CommandType.InsertNewImage, paramList);
    }

    internal static Task InsertNewDocument(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityListEnum, int mediumId, string title, string description, string filename,
        string fileExtension, byte[] fileData, byte[] fileIcon)
    {
        var paramList = new List<object>
        {
            mediumId, title, description, filename, fileExtension, fileData, fileIcon
        };

        return RunCommand(mediator, logicAssembly, logicNamespace, entityListEnum,
            CommandType.InsertNewDocument, paramList);
    }

    internal static Task<object> GetAll(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum, int mediumId = 0)
    {
        List<object> paramList = null;
        // A mediumId above 0 selects GetAllByMediumIdQuery with that id as its only argument, e.g.
        // 5 builds GetAllByMediumIdQuery(5); 0 or a negative value uses the parameterless
        // GetAllQuery.
        if (mediumId > 0)
        {
            paramList = new List<object>();
            paramList.Add(mediumId);
        }

        return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum,
            mediumId > 0 ? QueryType.GetAllByMediumId : QueryType.GetAll, paramList);
    }

    internal static Task DeleteById(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum, int id)
    {
        var paramList = new List<object> { id };
        return RunCommand(mediator, logicAssembly, logicNamespace, entityEnum,
            CommandType.DeleteById, paramList);
    }

    /// <summary>
    /// Only asks for a default id when {entityNamespace}.Entities.{entityType} exists, implements
    /// IHasDefault and has an IsDefault property; any failed check returns 0 without sending a
    /// query. The result is converted with ToInt, passing 0 as its fallback.
    /// </summary>
    internal static async Task<int> GetDefaultValue(IMediator mediator, Assembly entityAssembly,
        string entityNamespace, Assembly logicAssembly, string logicNamespace, string entityType)
    {
        var entityType2 = GetTypeByEntityTypeEnum(entityAssembly, entityNamespace, entityType);
        if (entityType2 == null) return 0;
        if (!TypeImplementsInterface(entityType2, typeof(IHasDefault))) return 0;
        if (entityType2.GetProperty("IsDefault") == null) return 0;
        var objId = await RunQuery(mediator, logicAssembly, logicNamespace, entityType, QueryType.GetDefaultId);
        return objId.ToInt(0);
    }

    private static bool TypeImplementsInterface(Type t, Type _interface)
    {
        if (t == null || _interface == null) return false;

        // Matches a generic interface whose definition equals _interface, so an open generic like
        // IHasDefault<> can be passed, or the exact non-generic interface on the next line.
        var is1 = t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == _interface);
        var is2 = t.GetInterfaces().Contains(_interface);
        return is1 || is2;
    }

    internal static Task<object> ValidForDelete(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum, int id)
    {
        var paramList = new List<object> { id };
        return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum,
            QueryType.ValidForDelete, paramList);
    }

    /// <summary>
    /// True only when the empty entity returned for this entity name is non-null and implements
    /// IDeleteable.
    /// </summary>
    internal static async Task<bool> IsDeleteable(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum)
    {
        var obj = await GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
        return obj is not null and IDeleteable;
    }

    /// <summary>
    /// True only when the empty entity returned for this entity name is non-null and implements
    /// IUpdateable.
    /// </summary>
    internal static async Task<bool> IsUpdateable(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum)
    {
        var obj = await GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
        return obj is not null and IUpdateable;
    }

    internal static Task<object> GetImagesByMediumId(IMediator mediator, Assembly logicAssembly,
        string logicNamespace, string entityEnum, int mediumId)
    {
        var paramList = new List<object> { mediumId };
        return RunQuery(mediator, logicAssembly, logicNamespace,
            entityEnum, QueryType.GetImagesByMediumId, paramList);
    }

    internal static Task<object> Search(IMediator mediator, Assembly logicAssembly, string logicNamespace,
        string entityEnum, string v)
    {
        var paramList = new List<object> { v };
        return RunQuery(mediator, logicAssembly, logicNamespace,
            entityEnum, QueryType.Search, paramList);
    }

    internal static Task<object> GetAllForLookup(IMediator mediator, Assembly logicAssembly,
        string logicNamespace, string entityType, int mediumId = 0)
    {
        List<object> paramList = null;
        // Same rule as GetAll: a positive mediumId selects GetAllForLookupWithMediumIdQuery with
        // that id, otherwise parameterless GetAllForLookupQuery.
        if (mediumId > 0)
        {
            paramList = new List<object>();
            paramList.Add(mediumId);
        }

        return RunQuery(mediator, logicAssembly, logicNamespace, entityType,
            mediumId > 0 ? QueryType.GetAllForLookupWithMediumId : QueryType.GetAllForLookup, paramList);
    }

    #endregion Public Methods

    #region Private Methods

    private static string GetQueryClassString(string logicNamespace, string entityListEnum,
        QueryType queryMethodType)
    {
        // E.g. logicNamespace "App.Logic", entity "Medium" and GetById give
        // "App.Logic.Medium_Logic.Queries.GetByIdQuery".
        return
            $"{logicNamespace}.{entityListEnum}_Logic.Queries.{queryMethodType}Query";
    }

    private static string GetCommandClassString(string logicNamespace, string entityListEnum,
        CommandType commandMethodType)
    {
        return
            $"{logicNamespace}.{entityListEnum}_Logic.Commands.{commandMethodType}Command";
    }


    private static Type GetTypeByEntityTypeEnum(Assembly entityAssembly, string entityNamespace,
        string entityListEnum)
    {
        // Returns null when no such type exists, which GetDefaultValue checks before going
        // further.
        return entityAssembly.GetType($"{entityNamespace}.Entities.{entityListEnum}");
    }

    private static Task<object> RunQuery(IMediator mediator, Assembly assembly, string logicNamespace,
        string entityListEnum, QueryType queryType,
        List<object> paramList = null)
    {
        var query = GetQueryObj(assembly, logicNamespace, entityListEnum, queryType, paramList);

        return RunQuery(mediator, query);
    }

    /// <summary>
    /// Exceptions are not caught here, so a failing command faults the returned Task for the
    /// caller.
    /// </summary>
    private static Task<object> RunCommand(IMediator mediator, Assembly assembly, string logicNamespace,
        string entityListEnum, CommandType commandType,
        List<object> paramList = null)
    {
        var command = GetCommandObj(assembly, logicNamespace, entityListEnum, commandType, paramList);
        return mediator.Send(command);
    }

    private static object GetQueryObj(Assembly assembly, string logicNamespace, string entityListEnum,
        QueryType queryType, List<object> paramList)
    {
        var queryClassString = GetQueryClassString(logicNamespace, entityListEnum, queryType);
        var type = assembly.GetType(queryClassString);

        object queryObj;
        // A null list calls the parameterless constructor; otherwise the list items are positional
        // constructor arguments, so their count, order and types must fit a constructor. If the
        // class name does not resolve, type is null and CreateInstance throws before anything is
        // sent.
        if (paramList == null)
            queryObj = Activator.CreateInstance(type);
        else
            queryObj = Activator.CreateInstance(type, paramList.ToArray());

        return queryObj;
    }

    /// <summary>
    /// Mirrors GetQueryObj for command classes, with the same constructor-argument rules.
    /// </summary>
    private static object GetCommandObj(Assembly assembly, string logicNamespace, string entityListenum,
        CommandType commandType, List<object> paramList)
    {
        var commandClassString = GetCommandClassString(logicNamespace, entityListenum, commandType);
        var type = assembly.GetType(commandClassString);

        object commandObj;
        if (paramList == null)
            commandObj = Activator.CreateInstance(type);
        else
            commandObj = Activator.CreateInstance(type, paramList.ToArray());

        return commandObj;
    }

    /// <summary>
    /// Any exception from the handler becomes null; a null result also ends up as null, since
    /// GetType on it throws into the same catch.
    /// </summary>
    private static async Task<object> RunQuery(IMediator mediator, object query)
    {
        try
        {
            var resultObj = await mediator.Send(query);
            var resultObjType = resultObj.GetType();
            return resultObj;
        }
        catch
        {
            return null;
        }
    }

    #endregion Private Methods
}
