/*
 * Groups plain data carriers used for MediatR setup. LoginToken holds a session text, the user id,
 * an optional user object and a clinic id. The result types pair a mediator with the service
 * provider it came from, and GetLoginTokenResult adds a login token to that pair.
 * MediatorFullPackage bundles both mediators, a data connection token, the login token and a
 * provider.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using EltaVik.Entities;
using EltaVik.Interfaces;
using GarmeVo;
using ZalraVia.Conversions;
using System;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;

namespace EltaVik
{
    public static class Helpers
    {
        public static class MediatorHelper
        {
            /// <summary>
            /// TUSER must have a public parameterless constructor here, while LoginToken itself has
            /// no such constraint.
            /// </summary>
            public class MediatorFullPackage<TUSER> where TUSER : new()
            {
                public IMediator LoginMediator { get; set; }
                public IMediator GeneralMediator { get; set; }
                public IDataConnectionToken DbToken { get; set; }
                public LoginToken<TUSER> LoginToken { get; set; }
                public ServiceProvider? ServiceProvider { get; set; }
            }

            public class LoginToken<TUSER>
            {
                /// <summary>
                /// Starts as an empty string, not null.
                /// </summary>
                public string Guid { get; set; } = "";

                public int LoginUserId { get; set; }

                public TUSER? LoginUser { get; set; }

                public int ClinicId { get; set; }
            }

            public class GetLoginMediatorResult
            {
                public IMediator LoginMediator { get; set; }
                public ServiceProvider LoginServiceProvider { get; set; }
            }
            public class GetLoginTokenResult<TUSER> : GetLoginMediatorResult
            {
                public GetLoginTokenResult() : base()
                {
                    
                }
                /// <summary>
                /// Copies the mediator and provider from an existing result so a login token can be
                /// attached; m must not be null.
                /// </summary>
                public GetLoginTokenResult(GetLoginMediatorResult m) : this()
                {
                    LoginMediator = m.LoginMediator;
                    LoginServiceProvider = m.LoginServiceProvider;
                }
                public LoginToken<TUSER> LoginToken { get; set; }
            }

            public class GetMediatorResult 
            {
                public ServiceProvider ServiceProvider { get; set; }
                public IMediator GeneralMediator { get; set; }
            }
        }
    }
}
