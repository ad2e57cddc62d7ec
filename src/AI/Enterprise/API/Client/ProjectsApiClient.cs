/*
 * Wraps the server's project, scan, issue, report and branch REST endpoints in typed async calls.
 * Each method builds a relative URL from its IDs, puts simple values into a string query map or a
 * request model, and hands off to an inherited helper: GetDataAsync, PostDataAsync, PutDataAsync,
 * PutAsync, DeleteAsync or a stream reader. The class keeps no fields of its own, and the
 * constructors pass everything it needs to BaseApiHttpClient. Project names read back are
 * HTML-decoded before return, and large issue, error and VFS payloads are read as streams and
 * deserialized here. Every call takes a CancellationToken, and most also take InvokeOptions and
 * sometimes an authToken, all passed through unchanged.
 */
using System.Net;
using System.Web;
using AI.Domain.Branch;
using AI.Domain.Report.Enums;
using AI.Domain.Scan.Enums;
using AI.Domain.UpdateIssue;
using AI.Enterprise.API.Client.Authorization;
using AI.Enterprise.API.Client.Base;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Clients;
using AI.Enterprise.Contracts.Model.Project;
using AI.Enterprise.Contracts.Providers;
using AI.Enterprise.Models.Branch;
using AI.Enterprise.Models.Configs;
using AI.Enterprise.Models.Issue;
using AI.Enterprise.Models.IssueDescription;
using AI.Enterprise.Models.IssueTracker.Link;
using AI.Enterprise.Models.Mailing;
using AI.Enterprise.Models.Project;
using AI.Enterprise.Models.Report;
using ReportTemplateModel = AI.Enterprise.Contracts.ReportTemplateModel;
using ChangeIssuesApprovalStateByHashIdModel = AI.Enterprise.Contracts.Model.ChangeIssuesApprovalStateByHashIdModel;
using AI.Enterprise.Models.Scan;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Lifetime;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.ScanResult;
using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.ProjectWizard.Source;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Tags;
using AI.Enterprise.Models.UpdateIssue;
using ScanResultModel = AI.Enterprise.Models.PreviousVersion.ScanResult.ScanResultModel;
using Messages.DataContracts;
using Messages.DataContracts.Issue;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.VFS.Enums;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Utilities.Common.Extensions;

namespace AI.Enterprise.API.Client
{
	/// <summary>
	/// Sealed, with no state beyond the base class, so each method is a direct mapping from its
	/// arguments to one HTTP request.
	/// </summary>
	public sealed class ProjectsApiClient : BaseApiHttpClient, IProjectsApiClient
	{
		/// <summary>
		/// Reads apiUrlProvider.ApiUrl once and defers to the string-URL constructor, so a later
		/// change to the provider's URL does not reach this instance.
		/// </summary>
		public ProjectsApiClient(
			ITokenProvider tokenProvider,
			ILogger<ProjectsApiClient> logger,
			IApiUrlProvider apiUrlProvider) :
			this(tokenProvider, logger, apiUrlProvider.ApiUrl)
		{
		}

		/// <summary>
		/// Same as the typed-logger overload but for a plain ILogger; when an
		/// ILogger&lt;ProjectsApiClient&gt; is passed, C# picks the other overload as the more
		/// specific match.
		/// </summary>
		public ProjectsApiClient(
			ITokenProvider tokenProvider,
			ILogger logger,
			IApiUrlProvider apiUrlProvider) :
			this(tokenProvider, logger, apiUrlProvider.ApiUrl)
		{
		}

		/// <summary>
		/// Every constructor ends here. apiUrl reaches the base only through the
		/// AuthorizationProviderByJwtToken built over tokenProvider, and a null retrySettings is
		/// passed on as is.
		/// </summary>
		public ProjectsApiClient(
			ITokenProvider tokenProvider,
			ILogger logger,
			string apiUrl,
			RetryHttpRequestSettings? retrySettings = default)
			: base(new AuthorizationProviderByJwtToken(tokenProvider, apiUrl), logger, new HttpClientSettings(true, false, null, TimeSpan.FromMinutes(10.0)), retrySettings)
		{
			// Runs in the body, after the base constructor has received the authorization
			// provider, and hands the base's AuthProvider on to set up the HTTP client.
			this.InitializeHttpClient(this.AuthProvider);
		}



		/// <summary>
		/// DeleteAsync's result is hidden behind the plain Task return, so callers learn only of
		/// completion or failure.
		/// </summary>
		public Task ExcludeLifetimeAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.DeleteAsync($"api/lifetime/{id}", cancellationToken: cancellationToken, options: options);
		}

		/// <summary>
		/// Same URL and body as RegisterLifetimeAsync: the HTTP verb, PUT here and POST there, is
		/// all that tells the two requests apart.
		/// </summary>
		public Task<bool> ApplyLifetimeAsync(ActivityDataModel? data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.PutDataAsync("api/lifetime", data, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> RegisterLifetimeAsync(ActivityDataModel? data, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.PostDataAsync("api/lifetime", data, cancellationToken: cancellationToken, options: options);
		}

		public async Task<IReadOnlyCollection<ProjectModel>> GetProjectsAsync(bool withoutDetails = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// bool.ToString() sends a capitalised "True" or "False" as the withoutDetails value.
			var requestParams = new Dictionary<string, string>
			{
				["withoutDetails"] = withoutDetails.ToString()
			};
			var projects = (await this.GetDataAsync<IReadOnlyCollection<ProjectModel>>("api/projects",
					requestParams, cancellationToken: cancellationToken, options: options))
				;

			// A null or empty response is replaced by the shared empty array, so callers can
			// enumerate the result without a null check.
			if (projects.IsNullOrEmpty())
				return Array.Empty<ProjectModel>();

			foreach (var project in projects)
			{
				// Names are decoded in place on the returned models, so callers see plain text.
				// "R&amp;D" becomes "R&D", and a name with no entities is left unchanged.
				project.Name = WebUtility.HtmlDecode(project.Name);
			}

			return projects;
		}

		/// <summary>
		/// Unlike GetProjectAsync, this returns the model with no HTML decoding of names.
		/// </summary>
		public Task<ProjectWithScanInfoModel> GetExtendedProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			return this.GetDataAsync<ProjectWithScanInfoModel>($"api/projects/withScans/{projectId}", null, DataType.Json, authToken, cancellationToken, options);
		}

		public async Task<ProjectModel> GetProjectAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			// The positional arguments are: no query map, JSON, then the optional authToken, the
			// token and the options.
			var project = await this.GetDataAsync<ProjectModel>($"api/projects/{projectId}", null, DataType.Json, authToken, cancellationToken, options)
				;

			// null! only silences the nullability warning, so a missing project still reaches the
			// caller as null despite the non-nullable return type.
			if (project is null)
				return null!;

			// Decoded in place, as in GetProjectsAsync, so single and list lookups show the same
			// name text.
			project.Name = WebUtility.HtmlDecode(project.Name);
			return project;
		}

		public Task<ProjectType> GetProjectTypeAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			return this.GetDataAsync<ProjectType>($"api/projects/{projectId}/projectType", null, DataType.Json, authToken, cancellationToken, options);
		}

		public async Task<IReadOnlyCollection<ProjectModel>> GetDraftProjectsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var projects = (await this.GetDataAsync<IReadOnlyCollection<ProjectModel>>("api/projects/temp",
					cancellationToken: cancellationToken, options: options))
				;

			// Follows the same empty-result rule and name decoding as GetProjectsAsync, applied to
			// the temp route.
			if (projects.IsNullOrEmpty())
			{
				return Array.Empty<ProjectModel>();
			}

			foreach (var project in projects)
			{
				project.Name = WebUtility.HtmlDecode(project.Name);
			}

			return projects;
		}

		public Task<IReadOnlyCollection<Guid>> GetDraftProjectIdsAsync(int expirationInterval, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The interval goes into the path as a decimal integer; for example, 30 gives
			// api/projects/temp/30.
			return this.GetDataAsync<IReadOnlyCollection<Guid>>($"api/projects/temp/{expirationInterval}",
				cancellationToken: cancellationToken, options: options)
				;
		}

		public Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<IReadOnlyCollection<Guid>>("api/projects/disposable",
				cancellationToken: cancellationToken, options: options)
				;
		}

		public Task<IReadOnlyCollection<Guid>> GetDisposableProjectIdsAsync(int expirationInterval, bool wereScanned, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["wereScanned"] = wereScanned.ToString()
			};
			// An overload of the route above that adds the interval as a path segment and sends
			// wereScanned as "True" or "False"; default leaves authToken unset.
			return this.GetDataAsync<IReadOnlyCollection<Guid>>($"api/projects/disposable/{expirationInterval}", requestParams, DataType.Json, default,
				cancellationToken: cancellationToken, options: options);

		}

		public async Task<ProjectModel> GetProjectAsync(string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// HttpUtility.UrlEncode turns spaces into '+' and reserved characters into lowercase
			// %xx, so "My App/v2" becomes "My+App%2fv2" before it is placed in the path.
			var encodedName = HttpUtility.UrlEncode(name);
			var url = $"api/projects/name/{encodedName}";
			var project = (await this.GetDataAsync<ProjectModel>(url, null,
					cancellationToken: cancellationToken, options: options))
				;

			// Applies the same null pass-through and name decoding as the Guid overload.
			if (project is null)
				return null!;

			project.Name = WebUtility.HtmlDecode(project.Name);
			return project;
		}

		public Task<int> GetProjectsCountAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<int>("api/projects/count",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<Guid> CreateProjectAsync(CreateProjectModel createProjectModel, string? authToken = null, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The reply body is the new project's Guid, which PostDataAsync returns as the result.
			return this.PostDataAsync<CreateProjectModel, Guid>("api/projects",
				createProjectModel, authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<Guid> CreateProjectWithBaseSettingsAsync(BaseCreateProjectModel? settings, string? authToken = default, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			return this.PostDataAsync<BaseCreateProjectModel, Guid>("api/projects/base",
				settings, authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<Guid> CreateProjectWithExtendedSettingsAsync(ExtendedCreateProjectModel? createProjectModel, string? authToken = default,
			CancellationToken cancellationToken = default)
		{
			// Unlike the other create calls, this takes no InvokeOptions, so PostDataAsync's own
			// default applies.
			return this.PostDataAsync<ExtendedCreateProjectModel, Guid>("api/projects/extended",
				createProjectModel, authToken: authToken, cancellationToken: cancellationToken);
		}

		public Task<ScanSettingsModel> GetScanSettingsAsync(Guid projectId, Guid scanSettingsId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None,
			string? authToken = null)
		{
			return this.GetDataAsync<ScanSettingsModel>($"api/projects/{projectId}/scanSettings/{scanSettingsId}", null, DataType.Json, authToken, cancellationToken, options);
		}

		public Task UpdateProjectTagsAsync(Guid projectId, IReadOnlyCollection<TagModel>? tags, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			// The whole tag collection, possibly null, is sent as the PUT body.
			return this.PutDataAsync($"api/projects/{projectId}/tags", tags, authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> UpdateProjectSettingsAsync(Guid projectId, ProjectSettingsUpdateModel? settings, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			return this.PutDataAsync($"api/projects/{projectId}/settings", settings, authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> UpdateProjectSettingsWithExtendedModelAsync(Guid projectId, ExtendedProjectSettingsModel? settings, CancellationToken cancellationToken = default,
			string? authToken = default)
		{
			// Takes no InvokeOptions; the settings model goes to the extendedSettings route as the
			// body.
			return this.PutDataAsync($"api/projects/{projectId}/extendedSettings", settings, authToken: authToken, cancellationToken: cancellationToken);
		}

		public Task<bool> UpdateProjectBlackBoxSettingsAsync(Guid projectId, BlackBoxSettingsModel? settings,
			CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = default)
		{
			// The positional arguments are: null query map, JSON body, then authToken, token and
			// options in that order, which are the same parameters the named-argument calls reach.
			return this.PutDataAsync($"api/projects/{projectId}/blackBoxSettings", settings, null, DataType.Json, authToken, cancellationToken, options);
		}


		public Task<SourcesSettingsModel?> GetBranchSourcesSettingsAsync(Guid projectId, Guid branchId, CancellationToken cancellationToken = default, string? authToken = default)
		{
			// The settings belong to a branch, so both the project ID and the branch ID go into
			// the path.
			return this.GetDataAsync<SourcesSettingsModel>($"api/projects/{projectId}/branches/{branchId}/sourcesSettings", null, DataType.Json, authToken, cancellationToken);
		}


		public Task UpdateBranchSourcesSettingsAsync(Guid projectId, Guid branchId, SourcesSettingsUpdateModel? sourcesSettings, CancellationToken cancellationToken = default,
			string? authToken = default)
		{
			// The same route as the getter, written with PUT and the update model as the body.
			return this.PutDataAsync($"api/projects/{projectId}/branches/{branchId}/sourcesSettings", sourcesSettings, authToken: authToken, cancellationToken: cancellationToken);
		}

		public Task<IReadOnlyCollection<ProjectWithBaseSourceInfoModel>> GetSortedProjectsWithBaseSourceInfoAsync(ProjectSortingOptionsModel sortingOptions,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			// The sorting options travel as a POST body, and the result list has no HTML name
			// decoding, unlike GetProjectsAsync.
			return this.PostDataAsync<ProjectSortingOptionsModel, IReadOnlyCollection<ProjectWithBaseSourceInfoModel>>("api/projects/sorted", sortingOptions, null, DataType.Json, authToken, cancellationToken, options);
		}

		public Task ActualizeProjectSettingsAsync(Guid projectId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			// (object?)null fixes the body's type so the generic PostDataAsync overload can be
			// chosen, because a bare null gives type inference nothing to work with. The payload
			// is therefore null, and only the route matters.
			return this.PostDataAsync($"api/projects/{projectId}/settings/actualize", (object?)null, null, DataType.Json, authToken, cancellationToken, options);
		}

		public async Task<ProjectSettingsModel> GetProjectSettingsAsync(Guid projectId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			var settings = (await this.GetDataAsync<ProjectSettingsModel>($"api/projects/{projectId}/settings", null, DataType.Json, authToken, cancellationToken, options))
				;
			// Missing settings come back as null despite the non-nullable return type.
			if (settings is null)
				return null!;

			// Here the decoded field is ProjectName rather than Name.
			settings.ProjectName = WebUtility.HtmlDecode(settings.ProjectName);
			return settings;
		}

		public Task<bool> DeleteProjectAsync(Guid projectId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The bool reply from DeleteAsync is passed straight to the caller.
			return this.DeleteAsync($"api/projects/{projectId}", cancellationToken: cancellationToken, options: options);
		}

		public Task<IReadOnlyCollection<ReportTemplateModel>> GetReportTemplatesAsync(string localeId, bool withContent = true, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// withContent defaults to true, which sends "True"; localeId goes through as given.
			var requestParams = new Dictionary<string, string>
			{
				["withContent"] = withContent.ToString(),
				["localeId"] = localeId
			};
			return this.GetDataAsync<IReadOnlyCollection<ReportTemplateModel>>("api/reports/templates",
				requestParams, cancellationToken: cancellationToken, options: options);
		}

		public Task<Stream> GenerateReportAsync(ReportGenerateModel model, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The response stream goes straight to the caller, who must dispose of it, because
			// nothing here reads or closes it.
			return this.PostDataThenReadStreamAsync("api/reports/generate", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetVfsPhysicalPathByNodePathAsync(Guid scanResultId, string nodePath, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// nodePath travels as a query value, so slashes in it stay inside one parameter
			// instead of adding path segments.
			var requestParams = new Dictionary<string, string>
			{
				["nodePath"] = nodePath
			};
			return this.GetDataAsync<string>($"api/projects/scanResults/{scanResultId}/physicalPath", requestParams,
				cancellationToken: cancellationToken, options: options);
		}

		public Task<MailProfileModel> GetMailProfileAsync(Guid mailProfileId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Puts a Guid in the same path position that GetMailProfileByNameAsync fills with a
			// name.
			return this.GetDataAsync<MailProfileModel>($"api/mailing/mailProfiles/{mailProfileId}",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<MailProfileModel> GetMailProfileByNameAsync(string mailProfileName, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// mailProfileName is placed in the path as given, with no encoding step here, unlike
			// GetProjectAsync(string).
			return this.GetDataAsync<MailProfileModel>($"api/mailing/mailProfiles/{mailProfileName}",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<GlobalScanSettingsModel> GetGlobalScanSettingsAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<GlobalScanSettingsModel>("api/configs/globalScanSettings",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<SecurityPoliciesModel> GetPoliciesRulesAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The policies are read per project; SavePoliciesRulesAsync writes them back with PUT
			// on the same route.
			return this.GetDataAsync<SecurityPoliciesModel>($"api/projects/{projectId}/securityPolicies",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> SavePoliciesRulesAsync(Guid projectId, SecurityPoliciesModel? policies, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The model, possibly null, is the PUT body, and the bool comes back from
			// PutDataAsync.
			return this.PutDataAsync($"api/projects/{projectId}/securityPolicies", policies, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> SaveAnalysisRulesAsync(Guid projectId, AnalysisRulesModel? analysisRules, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// Analysis rules have their own route beside securityPolicies, and the rule set is
			// sent as the body.
			return this.PutDataAsync($"api/projects/{projectId}/analysisRules", analysisRules, cancellationToken: cancellationToken, options: options);
		}

		public Task<IReadOnlyCollection<PmRule>?> GetPmRulesAsync(CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// This rule list is global and not tied to a project, and the return type allows null.
			return this.GetDataAsync<IReadOnlyCollection<PmRule>>("api/configs/pmRules",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<UserReportParametersModel> GetReportParametersAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<UserReportParametersModel>("api/reports/parameters",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<ReportTemplateModel?> GetReportTemplateByTypeAsync(string localeId, ReportType reportType, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["localeId"] = localeId,
			};
			// reportType enters the path by its enum member name through interpolation, and
			// localeId goes in the query.
			return this.GetDataAsync<ReportTemplateModel>($"api/reports/templates/{reportType}", requestParams,
				cancellationToken: cancellationToken, options: options);
		}

		public Task<ReportTemplateModel?> GetUserReportTemplateAsync(string localeId, string name, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["localeId"] = localeId
			};
			// name is placed in the path as given, with no encoding step here, unlike
			// GetProjectAsync(string).
			return this.GetDataAsync<ReportTemplateModel>($"api/reports/userTemplates/{name}", requestParams,
				cancellationToken: cancellationToken, options: options);
		}

		public Task<DefaultProjectSettingsModel> GetDefaultSettingsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<DefaultProjectSettingsModel>($"api/projects/{projectId}/defaultSettings",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> CompleteConfigurationAsync(Guid projectId, BaseCreateProjectModel? project, ProjectType projectType, CancellationToken cancellationToken)
		{
			var requestParams = new Dictionary<string, string>
			{
				["projectType"] = projectType.ToString()
			};
			// The project model is the POST body, while projectType goes by enum name as a query
			// value; cancellationToken has no default and must be supplied.
			return this.PostDataAsync($"api/projects/{projectId}/completeConfiguration", project, requestParams, cancellationToken: cancellationToken);
		}

		public Task<bool> UploadProjectScanArtifactsAsync(Guid projectId, ScanArtifactsModel? scanArtifactsModel, CancellationToken cancellationToken)
		{
			// This route puts projectId where other scanResults routes hold a scan result ID, and
			// the artifacts model is the body.
			return this.PostDataAsync($"api/projects/scanResults/{projectId}/upload", scanArtifactsModel, cancellationToken: cancellationToken);
		}

		public async Task<IReadOnlyCollection<VulnerabilityModel>> GetIssuesAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The body is read as a stream and deserialized in one pass, and await using disposes
			// of the stream asynchronously after the result has been built.
			await using var stream = await this.GetAsStreamAsync($"api/projects/{projectId}/scanResults/{scanResultId}/issues", cancellationToken: cancellationToken, options: options);
			return stream.DeserializeFromStream<IReadOnlyCollection<VulnerabilityModel>>();
		}

		public async Task<IReadOnlyCollection<VulnerabilityFullModel>> GetFullIssuesAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Follows the same streaming pattern on the fullInfo route, giving a
			// VulnerabilityFullModel for each issue.
			await using var stream = await this.GetAsStreamAsync($"api/projects/{projectId}/scanResults/{scanResultId}/issues/fullInfo", cancellationToken: cancellationToken, options: options);
			return stream.DeserializeFromStream<IReadOnlyCollection<VulnerabilityFullModel>>();
		}

		public Task<VulnerabilityFullModel> GetIssueAsync(Guid projectId, Guid issueId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// A single issue is fetched through GetDataAsync, not through a stream.
			return this.GetDataAsync<VulnerabilityFullModel>($"api/projects/{projectId}/issues/{issueId}",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<string?> GetIssueHashAsync(Guid projectId, Guid issueId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<string>($"api/projects/{projectId}/issues/{issueId}/hash",
				cancellationToken: cancellationToken, options: options);
		}


		public Task<IReadOnlyDictionary<Guid, string>?> GetIssuesHashAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// ToList copies issueIds into the model, so later changes to the caller's collection
			// do not alter the body; a null issueIds throws ArgumentNullException from ToList
			// before any request is made.
			var requestParams = new IssueIdsModel
			{
				IssueIds = issueIds.ToList()
			};
			// The IDs go in a POST body rather than the query, and the reply maps each issue ID to
			// its hash string.
			return this.PostDataAsync<IssueIdsModel, IReadOnlyDictionary<Guid, string>>($"api/projects/{projectId}/issues/hash", requestParams,
				cancellationToken: cancellationToken, options: options);
		}

		public async Task<IssueResourcesModel> GetIssueResourceAsync(Guid projectId, Guid issueId, string? localeId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// localeId may be null and is stored as is in the query map.
			var requestParams = new Dictionary<string, string>
			{
				["localeId"] = localeId,
			};
			// Uses the same stream-then-deserialize pattern as GetIssuesAsync, here with a query
			// map attached.
			await using var stream = await this.GetAsStreamAsync($"api/projects/{projectId}/issues/{issueId}/resources", requestParams, cancellationToken: cancellationToken, options: options);
			return stream.DeserializeFromStream<IssueResourcesModel>();
		}

		public Task<ScanProgressModel> GetScanProgressAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Progress and statistics share the scanResults/{id} prefix and differ only in their
			// last segment.
			return this.GetDataAsync<ScanProgressModel>($"api/projects/{projectId}/scanResults/{scanResultId}/progress",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<ScanStatisticModel> GetScanStatisticAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<ScanStatisticModel>($"api/projects/{projectId}/scanResults/{scanResultId}/statistic",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<string> GetCorrectNameForNewProjectAsync(string initialName, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["initialName"] = initialName
			};
			// The reply is the name string the server returns for initialName, which is sent as a
			// query value.
			return this.GetDataAsync<string>("api/projects/correctNameForNewProject", requestParams,
				cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> IsProjectExistsAsync(string projectName, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// Uri.EscapeDataString encodes spaces as %20 and '/' as %2F, so "My App/v2" becomes
			// "My%20App%2Fv2"; GetProjectAsync(string) uses '+' for spaces instead.
			return this.GetDataAsync<bool>($"api/projects/{Uri.EscapeDataString(projectName)}/exists",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> IsProjectNameAvailableAsync(Guid projectId, string projectName, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			var requestParams = new Dictionary<string, string>
			{
				["name"] = projectName
			};
			// The candidate name is a query value checked against the project ID in the path, and
			// authToken is forwarded by name.
			return this.GetDataAsync<bool>($"api/projects/{projectId}/isNameAvailable", requestParams,
				authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> UpdateProjectNameAsync(Guid projectId, string name, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None, string? authToken = null)
		{
			var requestParams = new Dictionary<string, string>
			{
				["name"] = name
			};
			// Only the route and the name query value are passed to PutAsync, and no body model is
			// built here.
			return this.PutAsync($"api/projects/{projectId}/name", requestParams, authToken: authToken, cancellationToken: cancellationToken, options: options);
		}

		public Task<ScanResultModel> GetScanResultAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			return this.GetDataAsync<ScanResultModel>($"api/projects/{projectId}/scanResults/{scanResultId}",
				cancellationToken: cancellationToken, options: options);
		}

		public Task<Guid> GetProjectIdByScanResultIdAsync(Guid scanResultId, CancellationToken cancellationToken)
		{
			// Only the scan result ID is needed; the reply is the owning project's Guid.
			return this.GetDataAsync<Guid>($"api/projects/scanResults/{scanResultId}/projectId",
				cancellationToken: cancellationToken);
		}

		public async Task<T> GetScanResultVfsAsync<T>(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The caller chooses T, and the VFS payload is streamed and deserialized into it, so T
			// has to match the shape of the JSON.
			await using var stream = await this.GetAsStreamAsync($"api/projects/{projectId}/scanResults/{scanResultId}/vfs", cancellationToken: cancellationToken, options: options);
			return stream.DeserializeFromStream<T>();
		}

		public Task<bool> DeleteScanResultAsync(Guid projectId, Guid scanResultId, bool deleteGroup = false, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				{ "deleteGroup", deleteGroup.ToString() }
			};
			// deleteGroup defaults to false and is sent as "False" or "True", and DeleteAsync
			// supplies the bool result.
			return this.DeleteAsync($"api/projects/{projectId}/scanResults/{scanResultId}", requestParams, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> UpdateIssueExploitAsync(Guid projectId, Guid issueId, string? exploitUrl, string? exploit, string? comment,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Every field is copied as given, nulls included, so a null exploitUrl, exploit or
			// comment reaches the PUT body as null.
			var model = new UpdateIssueExploitModel
			{
				Comment = comment,
				ExploitUrl = exploitUrl,
				Exploit = exploit
			};
			return this.PutDataAsync($"api/projects/{projectId}/issues/{issueId}/exploit", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> ChangeIssueApprovalStateAsync(Guid projectId, Guid issueId, IssueApprovalState state, string comment,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var model = new ChangeIssueApprovalStateModel
			{
				Comment = comment,
				State = state,
			};
			// The state and comment go to the issue's state route in one model.
			return this.PutDataAsync($"api/projects/{projectId}/issues/{issueId}/state", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> SetIssuesAutoApprovalStateAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			// The caller's issueIds collection is placed in the model without a copy, unlike
			// GetIssuesHashAsync.
			var model = new SetIssuesAutoApprovalStateModel
			{
				IssueIds = issueIds
			};
			return this.PutDataAsync($"api/projects/{projectId}/issues/autoApprove", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> ChangeIssueIsFavoriteAsync(Guid projectId, Guid issueId, bool isFavorite, string comment, CancellationToken cancellationToken = default,
			InvokeOptions options = InvokeOptions.None)
		{
			var model = new ChangeIssueIsFavoriteModel
			{
				Comment = comment,
				IsFavorite = isFavorite,
			};
			// The flag and comment travel together, and the bool comes back from PutDataAsync.
			return this.PutDataAsync($"api/projects/{projectId}/issues/{issueId}/favorite", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> ChangeIssuesApprovalStateAsync(Guid projectId, IReadOnlyCollection<Guid> issueIds, IssueApprovalState state, string comment,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// One state and one comment are sent with the whole ID list in a single PUT.
			var model = new ChangeIssuesApprovalStateModel
			{
				ApprovalState = state,
				IssueIds = issueIds,
				Comment = comment
			};
			return this.PutDataAsync($"api/projects/{projectId}/issues/state", model, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> ChangeIssuesApprovalStateByHashIdAsync(Guid projectId, Guid scanResultId, IReadOnlyDictionary<string, IssueApprovalState> issues, string comment,
			CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// The keys are issue hash strings, each with its own target state, and ScanResultId
			// names the scan result they are matched in.
			var model = new ChangeIssuesApprovalStateByHashIdModel
			{
				IssuesStates = issues,
				Comment = comment,
				ScanResultId = scanResultId
			};
			return this.PutDataAsync($"api/projects/{projectId}/issues/state/byHashId", model, cancellationToken: cancellationToken, options: options);
		}

		public async Task<IReadOnlyCollection<ScanErrorModel>> GetScanErrorsAsync(Guid projectId, Guid scanResultId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// Plain using disposes of the stream synchronously, unlike the await using in
			// GetIssuesAsync, but the deserialization step is the same.
			using var stream = await this.GetAsStreamAsync($"api/projects/{projectId}/scanResults/{scanResultId}/errors", cancellationToken: cancellationToken, options: options);
			return stream.DeserializeFromStream<IReadOnlyCollection<ScanErrorModel>>();
		}

		public Task<IReadOnlyCollection<ActiveScanModel>> GetActiveScansAsync(CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// An empty query map is passed explicitly rather than null, followed by JSON and a
			// null authToken.
			return this.GetDataAsync<IReadOnlyCollection<ActiveScanModel>>("api/projects/activeScans", new Dictionary<string, string>(), DataType.Json, null,
				cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> SetScanStageAsync(Guid projectId, Guid scanResultId, Stage stage, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["stage"] = stage.ToString()
			};
			// stage goes by enum name as a query value, and (object?)null gives the PUT a typed
			// null body so the generic overload resolves.
			return this.PutDataAsync($"api/projects/{projectId}/scanResults/{scanResultId}/stage", (object?)null, requestParams, cancellationToken: cancellationToken, options: options);
		}

		public Task<bool> AddJiraTicketLinkAsync(IssueBase issue, Guid projectId, JiraTicketLinkModel link, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			// issue.Id is sent as the entityId query value, while issue.InternalId forms the path
			// segment; both come from the same IssueBase.
			var requestParams = new Dictionary<string, string>
			{
				["entityId"] = issue.Id
			};
			// The explicit type arguments send the JiraTicketLinkModel through the
			// BaseTicketLinkModel overload, which compiles only because JiraTicketLinkModel
			// converts to that type.
			return this.PostDataAsync<BaseTicketLinkModel, bool>($"api/projects/{projectId}/tracker/links/{issue.InternalId}/jira", link, requestParams, cancellationToken: cancellationToken, options: options);
		}

		public Task RemoveJiraTicketLinkAsync(IssueBase issue, Guid projectId, JiraTicketLinkModel link, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None)
		{
			var requestParams = new Dictionary<string, string>
			{
				["entityId"] = issue.Id
			};
			// Has the same shape as AddJiraTicketLinkAsync with /unlink appended, and the bool
			// reply is hidden behind the plain Task return.
			return this.PostDataAsync<BaseTicketLinkModel, bool>($"api/projects/{projectId}/tracker/links/{issue.InternalId}/jira/unlink", link, requestParams, cancellationToken: cancellationToken, options: options);
		}

		public Task SetProjectSourceTypeAsync(Guid projectId, SourceType sourceType, CancellationToken cancellationToken = default)
		{
			var requestParams = new Dictionary<string, string>
			{
				["sourceType"] = sourceType.ToString()
			};
			// sourceType goes by enum name in the query, with a typed null body; there is no
			// InvokeOptions parameter here.
			return this.PutDataAsync($"api/projects/{projectId}/settings/sourceType", (object?)null, requestParams, cancellationToken: cancellationToken);
		}

		public Task<Guid> CreateBranchAsync(Guid projectId, BranchBase? branchBaseInfo, CancellationToken cancellationToken = default, string? authToken = default)
		{
			// A null branchBaseInfo becomes a null body; otherwise only Name and Description are
			// copied into a new BranchBaseModel.
			var requestParams = branchBaseInfo is null ? null :
				new BranchBaseModel
				{
					Name = branchBaseInfo.Name,
					Description = branchBaseInfo.Description
				};
			// The new branch's Guid is the result.
			return this.PostDataAsync<BranchBaseModel, Guid>($"api/projects/{projectId}/branches", requestParams, authToken: authToken, cancellationToken: cancellationToken);
		}

		public Task<int> GetBranchesCountAsync(Guid projectId, CancellationToken cancellationToken)
		{
			return this.GetDataAsync<int>($"api/projects/{projectId}/branches/count",
				cancellationToken: cancellationToken);
		}

		public Task<IReadOnlyCollection<Guid>> GetBranchesIdsAsync(Guid projectId, CancellationToken cancellationToken)
		{
			// The explicit null query map and JSON type are the positional forms of the defaults
			// other calls leave unset.
			return this.GetDataAsync<IReadOnlyCollection<Guid>>($"api/projects/{projectId}/branches/ids", null, DataType.Json,
				cancellationToken: cancellationToken);
		}

		public Task<Guid> GetWorkingBranchIdAsync(Guid projectId, CancellationToken cancellationToken, string? authToken = null)
		{
			// Uses the same route as GetWorkingBranchAsync, but also forwards authToken and
			// requires a CancellationToken.
			return this.GetDataAsync<Guid>($"api/projects/{projectId}/branches/working", null, DataType.Json, authToken,
				cancellationToken);
		}

		public Task<bool> IsBranchExistAsync(Guid projectId, Guid branchId, CancellationToken cancellationToken = default)
		{
			return this.GetDataAsync<bool>($"api/projects/{projectId}/branches/{branchId}/exist",
				cancellationToken: cancellationToken);
		}

		public Task<IReadOnlyCollection<BranchModel>> GetProjectBranchesAsync(Guid projectId, CancellationToken cancellationToken = default)
		{
			return this.GetDataAsync<IReadOnlyCollection<BranchModel>>($"api/projects/{projectId}/branches",
				cancellationToken: cancellationToken);
		}

		public Task<Guid> GetWorkingBranchAsync(Guid projectId, CancellationToken cancellationToken = default)
		{
			// Uses the same route as GetWorkingBranchIdAsync, without authToken and with an
			// optional token.
			return this.GetDataAsync<Guid>($"api/projects/{projectId}/branches/working",
				cancellationToken: cancellationToken);
		}
	}
}
