/*
 * Generic repository calls are dispatched through MediatR by building request objects by name with
 * reflection. Each entry point packs its arguments into an object list, builds a class name such
 * as "{logicNamespace}.{entity}_Logic.Queries.{QueryType}Query" (or the Commands equivalent),
 * creates that class from the logic assembly with the list as constructor arguments, and sends it.
 * RunQuery turns any failure while sending into a null result, while commands sent directly with
 * mediator.Send pass their exceptions on. Capability checks inspect either an empty entity
 * returned by a query or the entity type itself.
 */
using MediatR;
using EltaVik;
using EltaVik.Interfaces;
using ZalraVia.Conversions;
using System.Reflection;

namespace PeldeRex {
   public static class GenericRepositoryImplementation {
      public static Task<object> GetById(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int id) {
         var paramList = new List<object> {id};
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetById, paramList);
      }

      /// <summary>
      /// Save goes through RunCommand, so its result is awaited as Task&lt;object&gt; and a failure
      /// yields null, unlike the other commands, which return the Send task directly.
      /// </summary>
      public static Task<object> Save(IMediator mediator, Assembly logicAssembly, string logicNamespace, string _entityEnum, object obj) {
         var paramList = new List<object> {obj};
         return RunCommand(mediator, logicAssembly, logicNamespace, _entityEnum, CommandType.Save, paramList);
      }
      /// <summary>
      /// The runtime type name plus "Id" is returned, e.g. an object of type Customer gives
      /// "CustomerId"; unlike GetBaseClassId, no step to the base type is taken.
      /// </summary>
      public static string GetBaseClassIdColumnName(IBaseClass? obj) {
         if(obj == null)
            return string.Empty;
         return obj.GetType().Name + "Id";
      }
      /// <summary>
      /// Every failure, including a null object, a missing property or a non-int value, ends in 0.
      /// </summary>
      public static int GetBaseClassId(object obj) {
         try {
            if(obj == null)
               return 0;

            // Get the actual type of the object
            var type = obj.GetType();

            // If this type inherits from an abstract language base class (e.g., FieldOfficeEnterpriseName -> FieldOfficeEnterprise)
            if(type.BaseType != null && type.BaseType != typeof(object)) {
               // Only one level is climbed: for a type Derived : Base the property looked up is
               // "BaseId" on Base.
               type = type.BaseType;
            }

            // Build the property name, such as "FieldOfficeEnterpriseId"
            var idPropertyName = type.Name + "Id";

            // Try to find the property by reflection
            var prop = type.GetProperty(idPropertyName);
            // A property that exists but does not hold an int makes the cast throw, which the
            // catch turns into 0.
            if(prop == null)
               return 0;

            // Return the actual value of that property
            return (int)prop.GetValue(obj)!;
         }
         catch {
            // Safe fallback
            return 0;
         }
      }
      /// <summary>
      /// With no parameter list, the query class must have a parameterless constructor.
      /// </summary>
      public static Task<object?> GetEmptyEntity(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum) {
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetEmptyEntity, null);
      }

      internal static Task<object> GetDocInfoByMediumId(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int mediumId) {
         var paramList = new List<object> {mediumId};
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetDocInfoByMediumId, paramList);
      }

      internal static Task<object> GetFileDataById(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityListEnum, int fileId) {
         var paramList = new List<object> {fileId};
         return RunQuery(mediator, logicAssembly, logicNamespace, entityListEnum, QueryType.GetFileDataById, paramList);
      }

      internal static Task InsertNewImage(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityListEnum, int mediumId, string caption, string description, Image image) {
         var paramList = new List<object> {mediumId, caption, description, image};
         // The command task is returned without awaiting, so a missing class or a failing handler
         // surfaces to the caller rather than becoming null.
         return mediator.Send(GetCommandObj(logicAssembly, logicNamespace, entityListEnum, CommandType.InsertNewImage, paramList));
      }

      internal static Task InsertNewDocument(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityListEnum, int mediumId, string title, string description, string filename, string fileExtension, byte[] fileData, byte[] fileIcon) {
         var paramList = new List<object> {mediumId, title, description, filename, fileExtension, fileData, fileIcon};
         return mediator.Send(GetCommandObj(logicAssembly, logicNamespace, entityListEnum, CommandType.InsertNewDocument, paramList));
      }

      internal static Task<object> GetAll(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int mediumId = 0) {
         List<object>? paramList = null;
         // A mediumId of 0 or less selects GetAll with a parameterless constructor; a positive one
         // selects GetAllByMediumId with mediumId as its only argument.
         if(mediumId > 0) {
            paramList = new List<object> {
               mediumId
            };
         }
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, mediumId > 0 ? QueryType.GetAllByMediumId : QueryType.GetAll, paramList);
      }

      internal static Task DeleteById(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int id) {
         var paramList = new List<object> {id};
         return mediator.Send(GetCommandObj(logicAssembly, logicNamespace, entityEnum, CommandType.DeleteById, paramList));
      }

      /// <summary>
      /// The entityType string serves both as the entity class name under
      /// "{entityNamespace}.Entities." and as the logic prefix; 0 is returned when that type is
      /// absent, lacks IHasDefault, or has no IsDefault property, and only then is the GetDefaultId
      /// query run and its result converted with ToInt.
      /// </summary>
      internal static async Task<int> GetDefaultValue(IMediator mediator, Assembly entityAssembly, string entityNamespace, Assembly logicAssembly, string logicNamespace, string entityType) {
         Type? entityTypeObj = GetTypeByEntityTypeEnum(entityAssembly, entityNamespace, entityType);
         if(entityTypeObj == null)
            return 0;

         if(!TypeImplementsInterface(entityTypeObj, typeof(IHasDefault)))
            return 0;
         if(entityTypeObj.GetProperty("IsDefault") == null)
            return 0;
         return (await GenericRepositoryImplementation.RunQuery(mediator, logicAssembly, logicNamespace, entityType, QueryType.GetDefaultId)).ToInt();
      }

      /// <summary>
      /// Case 1 only matches when _interface is an open generic definition such as IFoo&lt;&gt;;
      /// case 2 handles a plain or closed interface, so either form can be passed.
      /// </summary>
      static bool TypeImplementsInterface(Type t, Type _interface) {
         if(t == null || _interface == null) return false;

         // Case 1: Matches any generic closed version: T : BaseClassLanguage<int>
         bool implementsByDefinition = t.GetInterfaces()
             .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == _interface);

         // Case 2: Exact interface match: T : ISomeNonGenericInterface
         bool implementsByAssignability = t.GetInterfaces().Contains(_interface);

         return implementsByDefinition || implementsByAssignability;
      }

      internal static Task<object> ValidForDelete(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int id) {
         var paramList = new List<object> {id};
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.ValidForDelete, paramList);
      }

      /// <summary>
      /// An empty entity that is null, including one from a failed query, counts as not deleteable.
      /// </summary>
      internal static async Task<bool> IsDeleteable(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum) {
         var emptyEntity = await GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
         if(emptyEntity == null)
            return false;
         return emptyEntity is IDeleteable;
      }

      internal static async Task<bool> IsUpdateable(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum) {
         var emptyEntity = await GetEmptyEntity(mediator, logicAssembly, logicNamespace, entityEnum);
         if(emptyEntity == null)
            return false;
         return emptyEntity is IUpdateable;
      }

      internal static Task<object> GetImagesByMediumId(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, int mediumId) {
         var paramList = new List<object> {mediumId};
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.GetImagesByMediumId, paramList);
      }

      internal static Task<object> Search(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityEnum, string v) {
         var paramList = new List<object> {
            v
         };
         return RunQuery(mediator, logicAssembly, logicNamespace, entityEnum, QueryType.Search, paramList);
      }

      internal static Task<object> GetAllForLookup(IMediator mediator, Assembly logicAssembly, string logicNamespace, string entityType, int mediumId = 0) {
         List<object>? paramList = null;
         if(mediumId > 0) {
            paramList = new List<object> {
               mediumId
            };
         }
         // The same rule as GetAll applies: only a positive mediumId picks the variant that takes
         // it as an argument.
         return RunQuery(mediator, logicAssembly, logicNamespace, entityType, mediumId > 0 ? QueryType.GetAllForLookupWithMediumId : QueryType.GetAllForLookup, paramList);
      }

      private static string GetQueryClassString(string logicNamespace, string entityListEnum, QueryType queryMethodType) {
         // For example, logicNamespace "App.Logic", entity "Customer" and GetById give
         // "App.Logic.Customer_Logic.Queries.GetByIdQuery".
         return $"{logicNamespace}.{entityListEnum}_Logic.Queries.{queryMethodType}Query";
      }

      private static string GetCommandClassString(string logicNamespace, string entityListEnum, CommandType commandMethodType) {
         return $"{logicNamespace}.{entityListEnum}_Logic.Commands.{commandMethodType}Command";
      }

      private static Type? GetTypeByEntityTypeEnum(Assembly entityAssembly, string entityNamespace, string entityListEnum) {
         // Assembly.GetType returns null when no such type exists, which GetDefaultValue treats as
         // "no default".
         return entityAssembly.GetType(entityNamespace + ".Entities." + entityListEnum);
      }

      private static Task<object> RunQuery(IMediator mediator, Assembly assembly, string logicNamespace, string entityListEnum, QueryType queryType, List<object>? paramList = null) {
         object queryObj = GetQueryObj(assembly, logicNamespace, entityListEnum, queryType, paramList);

         return RunQuery(mediator, queryObj);
      }

      private static Task<object> RunCommand(IMediator mediator, Assembly assembly, string logicNamespace, string entityListEnum, CommandType commandType, List<object>? paramList = null) {
         object commandObj = GetCommandObj(assembly, logicNamespace, entityListEnum, commandType, paramList);
         return RunQuery(mediator, commandObj);
      }

      private static object GetQueryObj(Assembly assembly, string logicNamespace, string entityListEnum, QueryType queryType, List<object>? paramList) {
         var queryClassStr = GetQueryClassString(logicNamespace, entityListEnum, queryType);
         // If the class is not found, queryType1 is null and Activator.CreateInstance throws; this
         // happens before the try in RunQuery, so the exception reaches the caller.
         var queryType1 = assembly.GetType(queryClassStr);
         object queryObj;
         if(paramList == null)
            queryObj = Activator.CreateInstance(queryType1)!;
         else
            queryObj = Activator.CreateInstance(queryType1, paramList.ToArray())!;
         return queryObj;
      }

      private static object GetCommandObj(Assembly assembly, string logicNamespace, string entityListenum, CommandType commandType, List<object>? paramList) {
         var commandClassStr = GetCommandClassString(logicNamespace, entityListenum, commandType);
         // Lookup and construction work as in GetQueryObj, with the "Commands" segment and a
         // "Command" suffix.
         var commandType1 = assembly.GetType(commandClassStr);
         object commandObj;
         if(paramList == null)
            commandObj = Activator.CreateInstance(commandType1)!;
         else
            commandObj = Activator.CreateInstance(commandType1, paramList.ToArray())!;
         return commandObj;
      }
      /// <summary>
      /// Each member name is used verbatim as a class name prefix, so renaming one breaks the
      /// lookup of its query or command class.
      /// </summary>
      public enum QueryType {
         GetById, GetEmptyEntity, GetDocInfoByMediumId, GetFileDataById, GetAll, ValidForDelete, GetImagesByMediumId, Search, GetAllForLookup, GetDefaultId, GetAllByMediumId, GetAllForLookupWithMediumId
      };
      public enum CommandType { Save, InsertNewDocument, DeleteById, InsertNewImage };
      private static async Task<object> RunQuery(IMediator mediator, object query) {
         object queryResult = null!;
         try {
            // The Send result is cast to Task<object> and awaited; any exception, from the cast or
            // the handler, is caught and yields null.
            queryResult = await (Task<object>)mediator.Send(query);
            var queryResultType = queryResult.GetType();
            return queryResult;
         }
         catch {
            return null!;
         }
      }
   }
}
