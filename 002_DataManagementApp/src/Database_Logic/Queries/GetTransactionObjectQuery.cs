using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries;

/// <summary>
/// Request for a database transaction object from the repository. It has no parameters.
/// </summary>
public partial class GetTransactionObjectQuery : IRequest<ResponseResult<System.Data.Common.DbTransaction>>;
