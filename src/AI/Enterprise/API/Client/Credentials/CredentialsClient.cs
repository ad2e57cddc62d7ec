/*
 * Declares the client contract for reading and updating stored credentials on the server. It is
 * split into one interface per area and gathered in ICredentialsClient, which also reads and
 * writes the access-token salt. Except for the project area, which only deletes, each area pairs
 * getters returning a string with updaters that take an ICredentials and answer with a bool. The
 * areas address a credential differently. Source control, mail and black box use an id plus a
 * project id, while proxy and issue tracker use an id alone. Source control, black box and issue
 * tracker also take a CredentialsType. Every method takes an optional CancellationToken and
 * InvokeOptions defaulting to None.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AI.Domain.Credential;
using AI.Domain.Reliable;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.API.Client.Settings;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Models.Extensions;
using Microsoft.Extensions.Logging;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client.Credentials;

/// <summary>
/// Inherits all six area interfaces, so an implementation must provide every credentials call
/// declared below as well as the two salt methods.
/// </summary>
public interface ICredentialsClient: IMailCredentialsClient, 
                                     ISourceControlCredentialsClient, 
                                     IBlackBoxCredentialsClient,
                                     IProxyCredentialsClient,
                                     IIssueTrackerCredentialsClient,
                                     IProjectCredentialsClient
{
    Task<string> ReadAccessTokensSaltAsync(CancellationToken cancellationToken = default, 
                                           InvokeOptions     options           = InvokeOptions.None);

    /// <summary>
    /// Pairs with ReadAccessTokensSaltAsync for the same salt; the new value is passed as a plain
    /// string and the answer is a bool.
    /// </summary>
    Task<bool> PutAccessTokensSaltAsync(string            salt,
                                        CancellationToken cancellationToken = default, 
                                        InvokeOptions     options           = InvokeOptions.None);
}

public interface ISourceControlCredentialsClient
{
    Task<string> GetSourceControlCredentialsAsync(Guid              id,
                                                  Guid              projectId,
                                                  CredentialsType   type,
                                                  CancellationToken cancellationToken = default,
                                                  InvokeOptions     options = InvokeOptions.None);

    /// <summary>
    /// Takes the same keys as the getter above plus the credentials to store.
    /// </summary>
    Task<bool> UpdateSourceControlCredentialsAsync(Guid              id,
                                                   Guid              projectId,
                                                   CredentialsType   type,
                                                   ICredentials      credentials,
                                                   CancellationToken cancellationToken = default,
                                                   InvokeOptions     options = InvokeOptions.None);
}

/// <summary>
/// Mail credentials take an id and a project id but no CredentialsType.
/// </summary>
public interface IMailCredentialsClient
{
    Task<string> GetMailCredentialsAsync(Guid              id,
                                         Guid              projectId,
                                         CancellationToken cancellationToken = default,
                                         InvokeOptions     options = InvokeOptions.None);

    Task<bool> UpdateMailCredentialsAsync(Guid              id, 
                                          Guid              projectId,
                                          ICredentials      credentials,
                                          CancellationToken cancellationToken = default,
                                          InvokeOptions     options = InvokeOptions.None);
}

/// <summary>
/// Holds two separate pairs: one keyed by id, project id and CredentialsType, and a proxy pair
/// keyed only by id and project id.
/// </summary>
public interface IBlackBoxCredentialsClient
{
    Task<string> GetBlackBoxCredentialsAsync(Guid              id,
                                             Guid              projectId,
                                             CredentialsType   type,
                                             CancellationToken cancellationToken = default,
                                             InvokeOptions     options = InvokeOptions.None);

    Task<bool> UpdateBlackBoxCredentialsAsync(Guid              id,
                                              Guid              projectId,
                                              CredentialsType   type, 
                                              ICredentials      credentials,
                                              CancellationToken cancellationToken = default,
                                              InvokeOptions     options = InvokeOptions.None);

    Task<string> GetBlackBoxProxyCredentialsAsync(Guid              id,
                                                  Guid              projectId,
                                                  CancellationToken cancellationToken = default, 
                                                  InvokeOptions     options = InvokeOptions.None);

    Task<bool> UpdateBlackBoxProxyCredentialsAsync(Guid              id, 
                                                   Guid              projectId, 
                                                   ICredentials      credentials,
                                                   CancellationToken cancellationToken = default,
                                                   InvokeOptions     options = InvokeOptions.None);
}

/// <summary>
/// Proxy credentials here are keyed by id alone, unlike the black-box proxy pair, which also needs
/// a project id.
/// </summary>
public interface IProxyCredentialsClient
{
    Task<string> GetProxyCredentialsAsync(Guid              id,
                                          CancellationToken cancellationToken = default,
                                          InvokeOptions     options = InvokeOptions.None);

    Task<bool> UpdateProxyCredentialsAsync(Guid              id,
                                           ICredentials      credentials,
                                           CancellationToken cancellationToken = default,
                                           InvokeOptions     options = InvokeOptions.None);
}

/// <summary>
/// Keyed by id and CredentialsType, with no project id.
/// </summary>
public interface IIssueTrackerCredentialsClient
{
    Task<string> GetIssueTrackerCredentialsAsync(Guid              id,
                                                 CredentialsType   type,
                                                 CancellationToken cancellationToken = default,
                                                 InvokeOptions     options = InvokeOptions.None);

    Task<bool> UpdateIssueTrackerCredentialsAsync(Guid              id,
                                                  CredentialsType   type,
                                                  ICredentials      credentials,
                                                  CancellationToken cancellationToken = default,
                                                  InvokeOptions     options = InvokeOptions.None);
}

public interface IProjectCredentialsClient
{
    /// <summary>
    /// The only delete in the contract; it takes just a project id, with no credential id or type.
    /// </summary>
    Task<bool> DeleteProjectCredentialsAsync(Guid              projectId,
                                             CancellationToken cancellationToken = default,
                                             InvokeOptions     options = InvokeOptions.None);
}
