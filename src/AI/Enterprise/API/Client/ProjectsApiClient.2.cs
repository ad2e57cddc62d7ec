/*
 * Wraps the server's project, scan, issue, report, mailing, configuration and lifetime HTTP routes
 * as typed asynchronous calls. Each method builds a relative route, adds a query dictionary or a
 * request model where it needs one, and hands them to a base-class GetDataAsync, PostDataAsync,
 * PutDataAsync, PutAsync, DeleteAsync or stream helper. The cancellation token, InvokeOptions and,
 * where offered, a per-call auth token go along with each request. All constructors lead into one
 * that builds a JWT authorization provider from the API URL and initializes the HTTP client before
 * any request method can run. A few read methods post-process results: some HTML-decode project
 * names in place, some turn a null project list into an empty array, and the issue, error and VFS
 * reads deserialize from a response stream that is disposed when the method returns. The class
 * declares no fields, so calls share no state beyond what the base class holds.
 */
using AI.Domain.Report.Enums;
using AI.Domain.Scan.Enums;
using AI.Domain.UpdateIssue;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Models.Configs;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Mailing;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Report;
using AI.Enterprise.Models.Scan;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Lifetime;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.Tags;
using AI.Enterprise.Models.UpdateIssue;
using AI.Enterprise.Models.UpdateScanResults;
using Messages.DataContracts;
using Messages.DataContracts.Issue;
using Messages.DataContracts.PmTaint;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Web;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client;

public sealed class ProjectsApiClient : BaseApiHttpClient, IProjectsApiClient
{
    /// <summary>
    /// Reads ApiUrl from the provider and forwards it to the string-URL constructor. This overload
    /// takes a logger typed to ProjectsApiClient, so a dependency container that registers
    /// ILogger&lt;T&gt; can build the client without a separate plain ILogger registration.
    /// </summary>
    public ProjectsApiClient
    (
        ITokenProvider tokenProvider,
        ILogger<ProjectsApiClient> logger,
        IApiUrlProvider apiUrlProvider
    )
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// Forwards in the same way as the typed-logger overload, for callers that hold a non-generic
    /// ILogger. Both overloads read ApiUrl once, at construction, so a later change to the
    /// provider's URL does not reach an existing instance. Neither passes retry settings, so the
    /// third constructor gets its null default.
    /// </summary>
    public ProjectsApiClient
    (
        ITokenProvider tokenProvider,
        ILogger logger,
        IApiUrlProvider apiUrlProvider
    )
        : this(tokenProvider, logger, apiUrlProvider.ApiUrl)
    {
    }

    /// <summary>
    /// The API URL goes only to AuthorizationProviderByJwtToken, together with the token provider;
    /// the base constructor gets no separate URL argument. The HttpClientSettings values are fixed
    /// here, so every instance gets the same ones, whichever constructor is used. retrySettings
    /// stays null unless a caller of this overload supplies one.
    /// </summary>
    public ProjectsApiClient(ITokenProvider tokenProvider,
        ILogger logger,
        string    apiUrl,
        RetryHttpRequestSettings?   retrySettings = null)
        : base
        (
            new AuthorizationProviderByJwtToken
            (
                tokenProvider,
                apiUrl
            ),
            logger,
            new HttpClientSettings(true, false, null, TimeSpan.FromMinutes(10)),
            retrySettings
        )
    {
        // Runs in the constructor body, after the base constructor has finished, so AuthProvider
        // is read from a fully constructed base. Every request method below depends on this
        // initialization having happened.
        InitializeHttpClient
        (
            AuthProvider,
            null
        );
    }

    /// <summary>
    /// Removes the lifetime entry with the given id through DELETE on api/lifetime/{id}. The
    /// declared return type is plain Task, while DeleteAsync elsewhere in this class yields
    /// Task&lt;bool&gt;, so a false result from the base call cannot be told apart from success by
    /// callers of this method.
    /// </summary>
    public Task ExcludeLifetimeAsync(Guid id,
        CancellationToken         cancellationToken = default,
        InvokeOptions             options           = InvokeOptions.None)
        => DeleteAsync
        (
            $"api/lifetime/{id}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Sends PUT to api/lifetime, the same route RegisterLifetimeAsync posts to with the same
    /// ActivityDataModel body. On the client side the HTTP verb alone separates the two calls, and
    /// the boolean from the base helper is returned unchanged.
    /// </summary>
    public Task<bool> ApplyLifetimeAsync(ActivityDataModel data,
        CancellationToken                                  cancellationToken = default,
        InvokeOptions                                      options = InvokeOptions.None)
        => PutDataAsync
        (
            "api/lifetime",
            data,
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// POST counterpart of ApplyLifetimeAsync, with the same route and body type.
    /// </summary>
    public Task<bool> RegisterLifetimeAsync(ActivityDataModel data,
        CancellationToken                                     cancellationToken = default,
        InvokeOptions                                         options = InvokeOptions.None)
        => PostDataAsync
        (
            "api/lifetime",
            data,
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Lists all projects. withoutDetails is sent as the query value "True" or "False", because
    /// bool.ToString produces capitalized text; for example, passing true yields
    /// withoutDetails=True.
    /// </summary>
    public async Task<IReadOnlyCollection<ProjectModel>> GetProjectsAsync(bool withoutDetails = false,
        CancellationToken                                                      cancellationToken = default,
        InvokeOptions                                                          options = InvokeOptions.None)
    {
        Dictionary<string, string> parameters = new()
        {
            { "withoutDetails", withoutDetails.ToString() }
        };

        IReadOnlyCollection<ProjectModel>? models = await GetDataAsync<IReadOnlyCollection<ProjectModel>>
        (
            "api/projects",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );

        // A null response and an empty collection both become a shared empty array, so callers of
        // this method do not receive null even though the deserialized value is typed as nullable.
        if ( models.IsNullOrEmpty() )
            return Array.Empty<ProjectModel>();

        // Project names arrive HTML-encoded, so each one is decoded in place before it is
        // returned. For example, "A &amp; B" becomes "A & B". The same decoding is applied in
        // every method here that returns a project name.
        foreach ( ProjectModel project in models! )
            project.Name = WebUtility.HtmlDecode(project.Name);

        // The returned collection is the deserialized instance itself, with its names already
        // rewritten in place, not a copy.
        return models;
    }

    /// <summary>
    /// Reads a project together with its scan information from api/projects/withScans/{projectId}
    /// and returns the model exactly as deserialized. authToken, when given, is forwarded to the
    /// base helper with the request.
    /// </summary>
    public Task<ProjectWithScanInfoModel?> GetExtendedProjectAsync(
                                                            Guid              projectId,
                                                            CancellationToken cancellationToken = default,
                                                            InvokeOptions     options = InvokeOptions.None,
                                                            string?           authToken = null)
        => GetDataAsync<ProjectWithScanInfoModel>
        (
            $"api/projects/withScans/{projectId}",
            cancellationToken: cancellationToken,
            options: options,
            authToken: authToken
        );

    /// <summary>
    /// Looks a project up by id. The Guid is written into the path in its default hyphenated
    /// lowercase form, for example api/projects/a3c1e2d4-5b6f-4a7e-9c8d-0e1f2a3b4c5d.
    /// </summary>
    public async Task<ProjectModel?> GetProjectAsync(Guid projectId,
        CancellationToken                                 cancellationToken = default,
        InvokeOptions                                     options = InvokeOptions.None,
        string?                                           authToken = null)
    {
        ProjectModel? model = await GetDataAsync<ProjectModel>
        (
            $"api/projects/{projectId}",
            cancellationToken: cancellationToken,
            options: options,
            authToken: authToken
        );

        // A missing project is returned as null before any decoding; otherwise only the Name
        // property is HTML-decoded in place.
        if ( model is null )
            return model;

        model.Name = WebUtility.HtmlDecode(model.Name);

        return model;
    }

    /// <summary>
    /// Fetches just the type of a project from its own sub-route, without the rest of the project
    /// model.
    /// </summary>
    public Task<ProjectType> GetProjectTypeAsync(
                                               Guid              projectId,
                                               CancellationToken cancellationToken = default,
                                               InvokeOptions     options = InvokeOptions.None,
                                               string?           authToken = null)
        => GetDataAsync<ProjectType>
        (
            $"api/projects/{projectId}/projectType",
            cancellationToken: cancellationToken,
            options: options,
            authToken: authToken
        );

    /// <summary>
    /// Reads projects from api/projects/temp. The return type allows null, but this method turns a
    /// null or empty response into an empty array and decodes each Name in place, so callers get a
    /// non-null collection.
    /// </summary>
    public async Task<IReadOnlyCollection<ProjectModel>?> GetDraftProjectsAsync(CancellationToken cancellationToken = default,
        InvokeOptions                                                                             options = InvokeOptions.None)
    {
        IReadOnlyCollection<ProjectModel>? models = await GetDataAsync<IReadOnlyCollection<ProjectModel>>
        (
            "api/projects/temp",
            cancellationToken: cancellationToken,
            options: options
        );

        if ( models.IsNullOrEmpty() )
            return Array.Empty<ProjectModel>();

        foreach ( ProjectModel project in models! )
            project.Name = WebUtility.HtmlDecode(project.Name);

        return models;
    }

    /// <summary>
    /// Returns project ids from the temp route. expirationInterval is placed in the path as a plain
    /// integer, so 30 gives api/projects/temp/30.
    /// </summary>
    public Task<IReadOnlyCollection<Guid>?> GetDraftProjectIdsAsync(int expirationInterval,
        CancellationToken                                               cancellationToken = default,
        InvokeOptions                                                   options =
            InvokeOptions.None)
        => GetDataAsync<IReadOnlyCollection<Guid>>
        (
            $"api/projects/temp/{expirationInterval}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Overload without filters: reads ids from api/projects/disposable with no interval segment
    /// and no query values.
    /// </summary>
    public Task<IReadOnlyCollection<Guid>?> GetDisposableProjectIdsAsync(
                                                                       CancellationToken cancellationToken = default,
                                                                       InvokeOptions     options = InvokeOptions.None)
        => GetDataAsync<IReadOnlyCollection<Guid>>
        (
            "api/projects/disposable",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Overload that narrows the result by an interval in the path and a wereScanned flag in the
    /// query. With expirationInterval 7 and wereScanned false, the route is
    /// api/projects/disposable/7 and the query carries wereScanned=False.
    /// </summary>
    public Task<IReadOnlyCollection<Guid>?> GetDisposableProjectIdsAsync(int expirationInterval,
        bool                                                                 wereScanned,
        CancellationToken                                                    cancellationToken = default,
        InvokeOptions                                                        options = InvokeOptions.None)
    {
        Dictionary<string, string> parameters = new()
        {
            { "wereScanned", wereScanned.ToString() }
        };

        return GetDataAsync<IReadOnlyCollection<Guid>>
        (
            $"api/projects/disposable/{expirationInterval}",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Looks a project up by its name instead of its id, then applies the same null pass-through
    /// and in-place name decoding as the id-based overload.
    /// </summary>
    public async Task<ProjectModel?> GetProjectAsync(string name,
        CancellationToken                                 cancellationToken = default,
        InvokeOptions                                     options = InvokeOptions.None)
    {
        // HttpUtility.UrlEncode turns the name into one path segment: spaces become '+', and '/',
        // '&' and '?' become %2f, %26 and %3f, so "My App/1" becomes "My+App%2f1".
        // IsProjectExistsAsync escapes with Uri.EscapeDataString instead, which gives
        // "My%20App%2F1" for the same input.
        string escapedName = HttpUtility.UrlEncode(name);
        
        ProjectModel? model = await GetDataAsync<ProjectModel>
        (
            $"api/projects/name/{escapedName}",
            cancellationToken: cancellationToken,
            options: options
        );

        if ( model is null )
            return model;

        model.Name = WebUtility.HtmlDecode(model.Name);

        return model;
    }

    /// <summary>
    /// Returns the project count as a plain int from api/projects/count.
    /// </summary>
    public Task<int> GetProjectsCountAsync(CancellationToken cancellationToken = default,
        InvokeOptions                                        options = InvokeOptions.None)
        => GetDataAsync<int>
        (
            "api/projects/count",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Creates a project and returns the Guid read from the response.
    /// </summary>
    public Task<Guid> CreateProjectAsync(ProjectSettingsUpdatedModel settings,
        bool                                                         isTemp            = false,
        string?                                                      authToken         = null,
        CancellationToken                                            cancellationToken = default,
        InvokeOptions                                                options             = InvokeOptions.None)
    {
        // Settings and the IsTemp flag are wrapped in one CreateProjectModel so that both travel
        // in the same POST body to api/projects; isTemp is false unless the caller asks otherwise.
        CreateProjectModel createModel = new()
        {
            Settings = settings,
            IsTemp   = isTemp
        };

        return PostDataAsync<CreateProjectModel, Guid>
        (
            "api/projects",
            createModel,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );
    }

    /// <summary>
    /// Posts the CreateProjectSettingsModel itself, without a wrapper, to api/projects/base and
    /// returns the Guid read from the response.
    /// </summary>
    public Task<Guid> CreateProjectWithBaseSettingsAsync
    (
        CreateProjectSettingsModel settings,
        bool                       isTemp            = false,
        string?                    authToken         = null,
        CancellationToken          cancellationToken = default,
        InvokeOptions              options             = InvokeOptions.None
    )
        => PostDataAsync<CreateProjectSettingsModel, Guid>
        (
            "api/projects/base",
            settings,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// Posts an ExtendedProjectSettingsModel to api/projects/extended. This method has no
    /// InvokeOptions parameter, so the base helper's own default applies.
    /// </summary>
    public Task<Guid> CreateProjectWithExtendedSettingsAsync
    (
        ExtendedProjectSettingsModel settings,
        string?                      authToken         = null,
        CancellationToken            cancellationToken = default
    )
        => PostDataAsync<ExtendedProjectSettingsModel, Guid>
        (
            "api/projects/extended",
            settings,
            cancellationToken: cancellationToken,
            authToken: authToken
        );

    /// <summary>
    /// Reads one scan settings record, addressed by both the project id and the settings id in the
    /// route.
    /// </summary>
    public Task<ScanSettingsModel?> GetScanSettingsAsync(Guid projectId,
        Guid                                                 scanSettingsId,
        CancellationToken                                    cancellationToken = default,
        InvokeOptions                                        options = InvokeOptions.None,
        string?                                              authToken = null)
        => GetDataAsync<ScanSettingsModel>
        (
            $"api/projects/{projectId}/scanSettings/{scanSettingsId}",
            cancellationToken: cancellationToken,
            options: options,
            authToken: authToken
        );

    /// <summary>
    /// Sends the tag collection with PUT to the project's tags route. The method is typed as plain
    /// Task, so the boolean that PutDataAsync gives for the same argument shape elsewhere in this
    /// class is not exposed to callers.
    /// </summary>
    public Task UpdateProjectTagsAsync(Guid projectId,
        IReadOnlyCollection<TagModel>       tags,
        CancellationToken                   cancellationToken = default,
        InvokeOptions                       options = InvokeOptions.None,
        string?                             authToken = null)
        => PutDataAsync
        (
            $"api/projects/{projectId}/tags",
            tags,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// Sends the updated settings with PUT and returns the base helper's boolean; this is the same
    /// model type that CreateProjectAsync wraps for creation.
    /// </summary>
    public Task<bool> UpdateProjectSettingsAsync(Guid projectId,
        ProjectSettingsUpdatedModel                   settings,
        CancellationToken                             cancellationToken = default,
        InvokeOptions                                 options = InvokeOptions.None,
        string?                                       authToken = null)
        => PutDataAsync
        (
            $"api/projects/{projectId}/settings",
            settings,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// PUT of the extended settings model to a separate extendedSettings route. Like
    /// CreateProjectWithExtendedSettingsAsync, it takes no InvokeOptions.
    /// </summary>
    public Task<bool> UpdateProjectSettingsWithExtendedModelAsync
    (
        Guid                         projectId,
        ExtendedProjectSettingsModel settings,
        CancellationToken            cancellationToken = default,
        string?                      authToken         = null
    )
        => PutDataAsync
        (
            $"api/projects/{projectId}/extendedSettings",
            settings,
            cancellationToken: cancellationToken,
            authToken: authToken
        );

    /// <summary>
    /// PUT of the black-box settings to their own route under the project, returning the base
    /// helper's boolean.
    /// </summary>
    public Task<bool> UpdateProjectBlackBoxSettingsAsync(Guid projectId,
        BlackBoxSettingsModel                          settings,
        CancellationToken                              cancellationToken = default,
        InvokeOptions                                  options = InvokeOptions.None,
        string?                                        authToken = null)
        => PutDataAsync
        (
            $"api/projects/{projectId}/blackBoxSettings",
            settings,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// The sorting options travel in a POST body rather than in a query string, so the whole
    /// ProjectSortingOptionsModel reaches the server as one object; the response is deserialized as
    /// the project collection.
    /// </summary>
    public Task<IReadOnlyCollection<ProjectWithBaseSourceInfoModel>?> GetSortedProjectsWithBaseSourceInfoAsync
    (
        ProjectSortingOptionsModel sortingOptions,
        CancellationToken          cancellationToken = default,
        InvokeOptions              options = InvokeOptions.None,
        string?                    authToken = null
    )
        => PostDataAsync<ProjectSortingOptionsModel, IReadOnlyCollection<ProjectWithBaseSourceInfoModel>>
        (
            "api/projects/sorted",
            sortingOptions,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// PUT of an ActualizeProjectSettingsBySourceModel to the settings/actualizeBySource route,
    /// returning the base helper's boolean.
    /// </summary>
    public Task<bool> ActualizeProjectSettingsBySourceAsync(Guid projectId,
        ActualizeProjectSettingsBySourceModel                     model,
        CancellationToken                                         cancellationToken = default,
        InvokeOptions                                             options = InvokeOptions.None,
        string?                                                   authToken = null)
        => PutDataAsync
        (
            $"api/projects/{projectId}/settings/actualizeBySource",
            model,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );

    /// <summary>
    /// Reads the project's settings; a null response is returned as null before any decoding.
    /// </summary>
    public async Task<ProjectSettingsModel?> GetProjectSettingsAsync(Guid projectId,
        CancellationToken                                                 cancellationToken = default,
        InvokeOptions                                                     options = InvokeOptions.None,
        string?                                                           authToken = null)
    {
        ProjectSettingsModel? model = await GetDataAsync<ProjectSettingsModel>
        (
            $"api/projects/{projectId}/settings",
            cancellationToken: cancellationToken,
            options: options,
            authToken: authToken
        );

        if ( model == null )
            return null;

        // Only ProjectName is HTML-decoded; every other string in the settings model is returned
        // as received.
        model.ProjectName = WebUtility.HtmlDecode(model.ProjectName);

        return model;
    }

    /// <summary>
    /// Deletes the project through DELETE on its id route and returns the base helper's boolean.
    /// </summary>
    public Task<bool> DeleteProjectAsync(Guid projectId,
        CancellationToken                     cancellationToken = default,
        InvokeOptions                         options = InvokeOptions.None)
        => DeleteAsync
        (
            $"api/projects/{projectId}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Lists report templates for a locale; withContent defaults to true.
    /// </summary>
    public Task<IReadOnlyCollection<ReportTemplateModel>> GetReportTemplatesAsync
    (
        string            localeId,
        bool              withContent       = true,
        CancellationToken cancellationToken = default,
        InvokeOptions     options             = InvokeOptions.None
    )
    {
        // withContent is sent as "True" or "False", and localeId is passed as given, with no check
        // for null or empty.
        Dictionary<string, string> parameters = new()
        {
            { "withContent", withContent.ToString() },
            { "localeId",    localeId }
        };

        return GetDataAsync<IReadOnlyCollection<ReportTemplateModel>>
        (
            "api/reports/templates",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Posts the generation request and returns the response body as a Stream. The stream is not
    /// disposed in this method, so the caller owns it and has to dispose it after reading the
    /// report.
    /// </summary>
    public Task<Stream> GenerateReportAsync(ReportGenerateModel model,
        CancellationToken                                       cancellationToken = default,
        InvokeOptions                                           options = InvokeOptions.None)
        => PostDataThenReadStreamAsync
        (
            "api/reports/generate",
            model,
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Asks for the physical path behind a VFS node of a scan result.
    /// </summary>
    public Task<string?> GetVfsPhysicalPathByNodePathAsync(Guid scanResultId,
        string                                                  nodePath,
        CancellationToken                                       cancellationToken = default,
        InvokeOptions                                           options = InvokeOptions.None)
    {
        // nodePath goes into the query instead of the route, so any separators inside it do not
        // add route segments.
        Dictionary<string, string> parameters = new()
        {
            { "nodePath", nodePath }
        };

        return GetDataAsync<string>
        (
            $"api/projects/scanResults/{scanResultId}/physicalPath",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }
    /// <summary>
    /// Reads one mail profile by its Guid.
    /// </summary>
    public Task<MailProfileModel?> GetMailProfileAsync(Guid mailProfileId,
        CancellationToken                                    cancellationToken = default,
        InvokeOptions                                        options = InvokeOptions.None)
        => GetDataAsync<MailProfileModel>
        (
            $"api/mailing/mailProfiles/{mailProfileId}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Builds the same route shape as GetMailProfileAsync, with the profile name inserted as given
    /// in place of the id.
    /// </summary>
    public Task<MailProfileModel?> GetMailProfileByNameAsync(string mailProfileName,
        CancellationToken                                           cancellationToken = default,
        InvokeOptions                                               options = InvokeOptions.None)
        => GetDataAsync<MailProfileModel>
        (
            $"api/mailing/mailProfiles/{mailProfileName}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Reads the global scan settings from the configs route; the result is typed as nullable and
    /// returned as deserialized.
    /// </summary>
    public Task<GlobalScanSettingsModel?> GetGlobalScanSettingsAsync(CancellationToken cancellationToken = default,
        InvokeOptions                                                                  options = InvokeOptions.None)
        => GetDataAsync<GlobalScanSettingsModel>
        (
            "api/configs/globalScanSettings",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Reads the project's security policies. SavePoliciesRulesAsync writes to the same route, and
    /// the HTTP verb is what separates the two calls.
    /// </summary>
    public Task<SecurityPoliciesModel> GetPoliciesRulesAsync(Guid      projectId,
        CancellationToken                                              cancellationToken = default,
        InvokeOptions                                                  options = InvokeOptions.None)
        => GetDataAsync<SecurityPoliciesModel>
        (
            $"api/projects/{projectId}/securityPolicies",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// PUT of the whole SecurityPoliciesModel back to the route that GetPoliciesRulesAsync reads.
    /// </summary>
    public Task<bool> SavePoliciesRulesAsync(Guid projectId,
        SecurityPoliciesModel                     policies,
        CancellationToken                         cancellationToken = default,
        InvokeOptions                             options = InvokeOptions.None)
        => PutDataAsync
        (
            $"api/projects/{projectId}/securityPolicies",
            policies,
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// PUT of the analysis rules to the project's analysisRules route, returning the base helper's
    /// boolean.
    /// </summary>
    public Task<bool> SaveAnalysisRulesAsync(Guid projectId,
                                     AnalysisRulesModel      analysisRules,
                                     CancellationToken       cancellationToken = default,
                                     InvokeOptions           options           = InvokeOptions.None)
    {
        return PutDataAsync
        (
            $"api/projects/{projectId}/analysisRules",
            analysisRules,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Reads the PmRule collection from the configs route, with no project scope.
    /// </summary>
    public Task<IReadOnlyCollection<PmRule>> GetPmRulesAsync
    (
        CancellationToken cancellationToken = default,
        InvokeOptions     options = InvokeOptions.None
    )
        => GetDataAsync<IReadOnlyCollection<PmRule>>
        (
            "api/configs/pmRules",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Reads the user report parameters from api/reports/parameters.
    /// </summary>
    public Task<UserReportParametersModel> GetReportParametersAsync(CancellationToken cancellationToken = default,
        InvokeOptions                                                                 options = InvokeOptions.None)
        => GetDataAsync<UserReportParametersModel>
        (
            "api/reports/parameters",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Fetches one template by report type, with the locale in the query.
    /// </summary>
    public Task<ReportTemplateModel> GetReportTemplateByTypeAsync
    (
        string            localeId,
        ReportType        reportType,
        CancellationToken cancellationToken = default,
        InvokeOptions     options           = InvokeOptions.None
    )
    {
        Dictionary<string, string> parameters = new()
        {
            {
                "localeId", localeId
            }
        };

        // ReportType is an enum, so interpolation writes its member name into the path rather than
        // its numeric value.
        return GetDataAsync<ReportTemplateModel>
        (
            $"api/reports/templates/{reportType}",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }
    /// <summary>
    /// Fetches a user-defined template by name. The name is placed in the path as given, and
    /// localeId is sent as a query value.
    /// </summary>
    public Task<ReportTemplateModel> GetUserReportTemplateAsync
    (
        string            localeId,
        string            name,
        CancellationToken cancellationToken = default,
        InvokeOptions     options           = InvokeOptions.None
    )
    {
        Dictionary<string, string> parameters = new()
        {
            {
                "localeId", localeId
            }
        };

        return GetDataAsync<ReportTemplateModel>
        (
            $"api/reports/userTemplates/{name}",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Reads the project's default settings from its own route.
    /// </summary>
    public Task<DefaultProjectSettingsModel> GetDefaultSettingsAsync
    (
        Guid              projectId,
        CancellationToken cancellationToken = default,
        InvokeOptions     options             = InvokeOptions.None
    )
        => GetDataAsync<DefaultProjectSettingsModel>
        (
            $"api/projects/{projectId}/defaultSettings",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Posts the settings body with the project type as a query value. There is no InvokeOptions
    /// parameter, and the cancellation token has no default, so every caller must pass one.
    /// </summary>
    public Task<bool> CompleteConfigurationAsync(
        Guid                      projectId,
        CreateProjectSettingsModel projectSettings,
        ProjectType               projectType,
        CancellationToken         cancellationToken)
    {
        // projectType is sent as text produced by ToString rather than inside the body.
        Dictionary<string, string> parameters = new()
        {
            {"projectType", projectType.ToString()}
        };

        return PostDataAsync
        (
            $"api/projects/{projectId}/completeConfiguration",
            projectSettings,
            parameters,
            cancellationToken: cancellationToken
        );
    }

    /// <summary>
    /// Posts the scan artifacts model; the project id sits after scanResults in the route. The
    /// cancellation token has no default here either.
    /// </summary>
    public Task<bool> UploadProjectScanArtifactsAsync(Guid projectId,
        ScanArtifactsModel               scanArtifactsModel,
        CancellationToken                cancellationToken)
        => PostDataAsync
        (
            $"api/projects/scanResults/{projectId}/upload",
            scanArtifactsModel,
            cancellationToken: cancellationToken
        );

    /// <summary>
    /// Lists the project's scan results, returned as deserialized.
    /// </summary>
    public Task<IReadOnlyCollection<ScanResultModel>?> GetScanResultsAsync(Guid projectId,
        CancellationToken                                                       cancellationToken = default,
        InvokeOptions                                                           options = InvokeOptions.None)
    {
        return GetDataAsync<IReadOnlyCollection<ScanResultModel>>
        (
            $"api/projects/{projectId}/scanResults",
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Fetches the issue list of one scan result as a stream rather than through GetDataAsync.
    /// </summary>
    public async Task<IReadOnlyCollection<VulnerabilityModel>> GetIssuesAsync(Guid projectId,
        Guid                                                                       scanResultId,
        CancellationToken                                                          cancellationToken = default,
        InvokeOptions                                                              options = InvokeOptions.None)
    {
        await using Stream stream = await GetAsStreamAsync
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}/issues",
            cancellationToken: cancellationToken,
            options: options
        );

        // DeserializeFromStream returns its value directly, not a task, so the stream is fully
        // read inside this return expression before the await using disposes it at method exit.
        return stream.DeserializeFromStream<IReadOnlyCollection<VulnerabilityModel>>();
    }

    /// <summary>
    /// Same stream-then-deserialize pattern as GetIssuesAsync, but on the fullInfo route and with
    /// the fuller issue model.
    /// </summary>
    public async Task<IReadOnlyCollection<VulnerabilityFullModel>> GetFullIssuesAsync(Guid projectId,
        Guid                                                                               scanResultId,
        CancellationToken                                                                  cancellationToken = default,
        InvokeOptions                                                                      options = InvokeOptions.None)
    {
        await using Stream stream = await GetAsStreamAsync
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}/issues/fullInfo",
            cancellationToken: cancellationToken,
            options: options
        );

        return stream.DeserializeFromStream<IReadOnlyCollection<VulnerabilityFullModel>>();
    }
    
    /// <summary>
    /// Reads a single issue by id within the project, as the full model.
    /// </summary>
    public Task<VulnerabilityFullModel?> GetIssueAsync(
        Guid              projectId,
        Guid              issueId,
        CancellationToken cancellationToken = default,
        InvokeOptions     options = InvokeOptions.None)
        => GetDataAsync<VulnerabilityFullModel>
        (
            $"api/projects/{projectId}/issues/{issueId}",
            cancellationToken: cancellationToken,
            options: options
        );    
    
    /// <summary>
    /// Reads the hash string of one issue.
    /// </summary>
    public Task<string?> GetIssueHashAsync(
        Guid              projectId,
        Guid              issueId,
        CancellationToken cancellationToken = default,
        InvokeOptions     options = InvokeOptions.None)
        => GetDataAsync<string>
        (
            $"api/projects/{projectId}/issues/{issueId}/hash",
            cancellationToken: cancellationToken,
            options: options
        );

    
    /// <summary>
    /// Batch form of GetIssueHashAsync: one POST returns a dictionary that maps each issue id to
    /// its hash string.
    /// </summary>
    public Task<IReadOnlyDictionary<Guid, string>?> GetIssuesHashAsync(
        Guid                        projectId,
        IReadOnlyCollection<Guid>   issueIds,
        CancellationToken           cancellationToken = default,
        InvokeOptions               options           = InvokeOptions.None)
    {
        // ToList copies the ids into the request model. A null collection throws
        // ArgumentNullException here, before any request is made, and an empty one is sent as an
        // empty list.
        IssueIdsModel model = new ()
        {
            IssueIds = issueIds.ToList()
        };

        return PostDataAsync<IssueIdsModel, IReadOnlyDictionary<Guid, string>>
        (
            $"api/projects/{projectId}/issues/hash",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Reads the issue's resources for a locale, with localeId as a query value.
    /// </summary>
    public async Task<IssueResourcesModel?> GetIssueResourceAsync(Guid projectId,
        Guid                                                            issueId,
        string                                                          localeId,
        CancellationToken                                               cancellationToken = default,
        InvokeOptions                                                   options = InvokeOptions.None)
    {
        Dictionary<string, string> parameters = new()
        {
            { "localeId", localeId }
        };

        // Uses the stream path and disposes the stream as soon as the resources model has been
        // deserialized.
        await using Stream stream = await GetAsStreamAsync
        (
            $"api/projects/{projectId}/issues/{issueId}/resources",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );

        return stream.DeserializeFromStream<IssueResourcesModel>();
    }

    /// <summary>
    /// Sends initialName as a query value and returns the string the server answers with.
    /// </summary>
    public Task<string> GetCorrectNameForNewProjectAsync(string initialName,
        CancellationToken                                       cancellationToken = default,
        InvokeOptions                                           options = InvokeOptions.None)
    {
        Dictionary<string, string> parameters = new()
        {
            { "initialName", initialName }
        };

        return GetDataAsync<string>
        (
            "api/projects/correctNameForNewProject",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Checks by name whether a project exists, with the name as a path segment.
    /// </summary>
    public Task<bool> IsProjectExistsAsync(string projectName,
        CancellationToken                          cancellationToken = default,
        InvokeOptions                              options = InvokeOptions.None)
    {
        return GetDataAsync<bool>
        (
            $"api/projects/{Uri.EscapeDataString(projectName)}/exists",
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Asks whether a name is available for the given project. The name goes into the query, so the
    /// base helper, not this method, decides how it is encoded.
    /// </summary>
    public Task<bool> IsProjectNameAvailableAsync(Guid projectId,
    string                                             projectName,
    CancellationToken                                  cancellationToken = default,
    InvokeOptions                                      options           = InvokeOptions.None,
    string?                                            authToken         = null)
    {
        Dictionary<string, string> parameters = new()
        {
            { "name", projectName }
        };

        return GetDataAsync<bool>
        (
            $"api/projects/{projectId}/isNameAvailable",
            parameters,
            cancellationToken: cancellationToken,
            authToken: authToken,
            options: options
        );
    }

    /// <summary>
    /// Renames a project with PUT, sending the new name as a query value rather than inside a
    /// model.
    /// </summary>
    public Task<bool> UpdateProjectNameAsync(Guid projectId,
        string                                    name,
        CancellationToken                         cancellationToken = default,
        InvokeOptions                             options = InvokeOptions.None,
        string?                                   authToken = null)
    {
        Dictionary<string, string> parameters = new()
        {
            { "name", name }
        };

        // PutAsync is called with positional arguments, so authToken, cancellationToken and
        // options must stay in the order PutAsync declares them; swapping two of them would pass
        // values to the wrong parameters.
        return PutAsync
        (
            $"api/projects/{projectId}/name",
            parameters,
            authToken,
            cancellationToken,
            options
        );
    }

    /// <summary>
    /// The route's project id is read from scanResultCreationModel.ProjectId, so the model has to
    /// carry its project before the call. A null model throws NullReferenceException while the
    /// route is being built. The new scan result's Guid is read from the response.
    /// </summary>
    public Task<Guid> AddScanResultAsync(ScanResultCreationModel scanResultCreationModel,
        CancellationToken                                         cancellationToken = default,
        InvokeOptions                                             options = InvokeOptions.None)
        => PostDataAsync<ScanResultCreationModel, Guid>
        (
            $"api/projects/{scanResultCreationModel.ProjectId}/scanResults",
            scanResultCreationModel,
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Reads one scan result by its project id and scan result id.
    /// </summary>
    public Task<ScanResultModel?> GetScanResultAsync(Guid projectId,
        Guid                                              scanResultId,
        CancellationToken                                 cancellationToken = default,
        InvokeOptions                                     options = InvokeOptions.None)
        => GetDataAsync<ScanResultModel>
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}",
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Resolves the owning project from a scan result id alone. It takes no InvokeOptions, and its
    /// cancellation token is required.
    /// </summary>
    public Task<Guid> GetProjectIdByScanResultIdAsync(Guid scanResultId,
        CancellationToken                                  cancellationToken)
        => GetDataAsync<Guid>
        (
            $"api/projects/scanResults/{scanResultId}/projectId",
            cancellationToken: cancellationToken
        );

    /// <summary>
    /// Reads the project's latest scan result through the fixed last segment instead of an id.
    /// </summary>
    public Task<ScanResultModel?> GetLastScanResultAsync(Guid projectId,
        CancellationToken                                     cancellationToken = default,
        InvokeOptions                                         options = InvokeOptions.None)
        => GetDataAsync<ScanResultModel>
        (
            $"api/projects/{projectId}/scanResults/last",
             cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Generic VFS read: the caller chooses T, and the stream body is deserialized into that type.
    /// </summary>
    public async Task<T?> GetScanResultVfsAsync<T>
    (
        Guid              projectId,
        Guid              scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions     options = InvokeOptions.None
    )
    {
        await using Stream stream = await GetAsStreamAsync
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}/vfs",
            cancellationToken: cancellationToken,
            options: options
        );

        // The value is produced before the await using disposes the stream, as in GetIssuesAsync.
        return stream.DeserializeFromStream<T>();
    }

    /// <summary>
    /// Deletes a scan result. deleteGroup defaults to false.
    /// </summary>
    public Task<bool> DeleteScanResultAsync(Guid projectId,
        Guid                                     scanResultId,
        bool                                     deleteGroup       = false,
        CancellationToken                        cancellationToken = default,
        InvokeOptions                            options           = InvokeOptions.None)
    {
        // deleteGroup is sent as "True" or "False"; for example, passing true sends
        // deleteGroup=True.
        Dictionary<string, string> parameters = new()
        {
            { "deleteGroup", deleteGroup.ToString() }
        };

        return DeleteAsync
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}",
            parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Packs the exploit URL, the exploit text and the comment into one UpdateIssueExploitModel and
    /// sends it with PUT to the issue's exploit route.
    /// </summary>
    public Task<bool> UpdateIssueExploitAsync(Guid projectId,
        Guid                                    issueId,
        string                                  exploitUrl,
        string                                  exploit,
        string                                  comment,
        CancellationToken                       cancellationToken = default,
        InvokeOptions                           options           = InvokeOptions.None)
    {
        UpdateIssueExploitModel model = new ()
        {
            Comment = comment,
            ExploitUrl = exploitUrl,
            Exploit = exploit
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/{issueId}/exploit",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Sets the approval state of a single issue, with a comment, through one PUT body.
    /// </summary>
    public Task<bool> ChangeIssueApprovalStateAsync
    (
        Guid              projectId,
        Guid              issueId,
        IssueApprovalState state,
        string            comment,
        CancellationToken cancellationToken = default,
        InvokeOptions     options           = InvokeOptions.None
    )
    {
        ChangeIssueApprovalStateModel model = new()
        {
            Comment = comment,
            State = state
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/{issueId}/state",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Asks for auto-approval of several issues in one PUT.
    /// </summary>
    public Task<bool> SetIssuesAutoApprovalStateAsync(
        Guid                      projectId,
        IReadOnlyCollection<Guid> issueIds,
        CancellationToken         cancellationToken = default,
        InvokeOptions             options = InvokeOptions.None)
    {
        // The id collection is placed in the model as it is, without the ToList copy that
        // GetIssuesHashAsync makes.
        SetIssuesAutoApprovalStateModel model = new()
        {
            IssueIds = issueIds
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/autoApprove",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Sets or clears the favorite flag of one issue, sending the comment in the same body.
    /// </summary>
    public Task<bool> ChangeIssueIsFavoriteAsync
    (
        Guid              projectId,
        Guid              issueId,
        bool              isFavorite,
        string            comment,
        CancellationToken cancellationToken = default,
        InvokeOptions     options           = InvokeOptions.None
    )
    {
        ChangeIssueIsFavoriteModel model = new()
        {
            Comment = comment,
            IsFavorite = isFavorite
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/{issueId}/favorite",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Bulk form of ChangeIssueApprovalStateAsync: a single state and a single comment are applied
    /// to every id in the collection.
    /// </summary>
    public Task<bool> ChangeIssuesApprovalStateAsync
    (
        Guid                      projectId,
        IReadOnlyCollection<Guid> issueIds,
        IssueApprovalState        state,
        string                    comment,
        CancellationToken         cancellationToken = default,
        InvokeOptions             options           = InvokeOptions.None
    )
    {
        ChangeIssuesApprovalStateModel model = new()
        {
            ApprovalState = state,
            IssueIds      = issueIds,
            Comment       = comment
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/state",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }

    /// <summary>
    /// Unlike the bulk method, each dictionary entry carries its own state, so one PUT can give
    /// different issues different states. The keys are strings, the same type as the hashes
    /// returned by GetIssueHashAsync and GetIssuesHashAsync, and the scan result id travels in the
    /// body, not in the route.
    /// </summary>
    public Task<bool> ChangeIssuesApprovalStateByHashIdAsync
    (
        Guid                                      projectId,
        Guid                                      scanResultId,
        IReadOnlyDictionary<string, IssueApprovalState> issues,
        string                                    comment,
        CancellationToken                         cancellationToken = default,
        InvokeOptions                             options = InvokeOptions.None
    )
    {
        ChangeIssuesApprovalStateByHashIdModel model = new()
        {
            IssuesStates = issues,
            Comment      = comment,
            ScanResultId = scanResultId
        };

        return PutDataAsync
        (
            $"api/projects/{projectId}/issues/state/byHashId",
            model,
            cancellationToken: cancellationToken,
            options: options
        );
    }
    
    public async Task<IReadOnlyCollection<ScanErrorModel>?> GetScanErrorsAsync
    (
        Guid projectId,
        Guid scanResultId,
        CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None
    )
    {
        using Stream stream = await GetAsStreamAsync
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}/errors",
            cancellationToken: cancellationToken,
            options: options
        );

        // The stream here is released with a plain using, so it is disposed synchronously; the
        // errors are still fully deserialized before that happens.
        return stream.DeserializeFromStream<IReadOnlyCollection<ScanErrorModel>>();
    }

    /// <summary>
    /// An empty parameter dictionary is passed explicitly, so this method adds no query values to
    /// the request.
    /// </summary>
    public Task<IReadOnlyCollection<ActiveScanModel>> GetActiveScansAsync(CancellationToken cancellationToken = default,
        InvokeOptions                                                                       options = InvokeOptions.None)
        => GetDataAsync<IReadOnlyCollection<ActiveScanModel>>
        (
            "api/projects/activeScans",
            new Dictionary<string, string>(),
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Same empty-dictionary call shape as GetActiveScansAsync, on the stages route.
    /// </summary>
    public Task<IReadOnlyCollection<ProjectStageModel>> GetProjectStagesAsync(CancellationToken cancellationToken = default,
        InvokeOptions options = InvokeOptions.None)
        => GetDataAsync<IReadOnlyCollection<ProjectStageModel>>
        (
            "api/projects/stages",
            new Dictionary<string, string>(),
            cancellationToken: cancellationToken,
            options: options
        );

    /// <summary>
    /// Moves a scan result to a stage, with a PUT that carries no body.
    /// </summary>
    public Task<bool> SetScanStageAsync(Guid projectId,
        Guid                                 scanResultId,
        Stage                                stage,
        CancellationToken                    cancellationToken = default,
        InvokeOptions                        options = InvokeOptions.None)
    {
        // stage is sent as text produced by ToString, so an enum member is sent by its name.
        Dictionary<string, string> parameters = new()
        {
            {"stage", stage.ToString()}
        };

        // The body is the literal null, from which C# cannot infer a type argument, so object is
        // given explicitly.
        return PutDataAsync<object>
        (
            $"api/projects/{projectId}/scanResults/{scanResultId}/stage",
            null,
            parameters: parameters,
            cancellationToken: cancellationToken,
            options: options
        );
    }
    
        /// <summary>
        /// Links an issue to an external ticket. issue.Id goes into the query as entityId, and
        /// issue.InternalId forms the route segment.
        /// </summary>
        public Task<bool> AddJiraTicketLinkAsync(
            IssueBase                issue,
            Guid                     projectId,
            JiraTicketLinkModel      link,
            CancellationToken        cancellationToken = default,
            InvokeOptions            options = InvokeOptions.None)
        {
            Dictionary<string, string> parameters = new ()
            {
                {"entityId",  issue.Id}
            };

            // The type argument BaseTicketLinkModel is the declared body type handed to the base
            // helper; the value itself is the JiraTicketLinkModel instance.
            return PostDataAsync<BaseTicketLinkModel, bool>
            (
                $"api/projects/{projectId}/tracker/links/{issue.InternalId}/jira",
                link,
                parameters,
                cancellationToken: cancellationToken,
                options: options
            );
        }
    
        /// <summary>
        /// Removes a ticket link. This is also a POST, to the same route with unlink appended, and
        /// it sends the same query and body as AddJiraTicketLinkAsync.
        /// </summary>
        public Task RemoveJiraTicketLinkAsync(
            IssueBase                issue,
            Guid                     projectId,
            JiraTicketLinkModel      link,
            CancellationToken        cancellationToken = default,
            InvokeOptions            options           = InvokeOptions.None)
        {

            Dictionary<string, string> parameters = new ()
            {
                {"entityId",  issue.Id}
            };
            
            // The method is typed as plain Task, so the boolean from this PostDataAsync call is
            // not exposed to callers.
            return PostDataAsync<BaseTicketLinkModel, bool>
            (
                $"api/projects/{projectId}/tracker/links/{issue.InternalId}/jira/unlink",
                link,
                parameters,
                cancellationToken: cancellationToken,
                options: options
            );
        }
}
