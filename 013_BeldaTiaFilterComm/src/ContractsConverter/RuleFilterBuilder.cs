namespace BeldaTia.FilterComm.ContractsConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using BeldaTia.Common;
    using BeldaTia.Common.Data;
    using BeldaTia.Common.Interfaces;
    using BeldaTia.Net;
    using Filter = BeldaTia.FilterComm.Filter;

    /// <summary>
    /// This class creates <see cref="Filter"/> instances based on the data contained in
    /// a <see cref="Rule"/> instance.
    /// </summary>
    public class RuleFilterBuilder : FilterFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuleFilterBuilder"/> class.
        /// </summary>
        public RuleFilterBuilder()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleFilterBuilder"/> class.
        /// </summary>
        /// <param name="fileTypesCategories">File types categories.</param>
        /// <param name="unknownFileTypeId">Unknown file type Id.</param>
        /// <param name="applicationsSettings">Application settings.</param>
        public RuleFilterBuilder(IEnumerable<FileTypeCategory> fileTypesCategories, int unknownFileTypeId, IApplicationsSettings applicationsSettings)
        {
            // These values are only set by this constructor; without them, file type categories
            // and application categories cannot be resolved.
            this.fileTypesCategories = fileTypesCategories;
            this.unknownFileTypeId = unknownFileTypeId;
            this.applicationsSettings = applicationsSettings;
        }

        /// <summary>
        /// List of <see cref="FileTypeCategory"/> objects. Typically they come from the repository.
        /// </summary>
        private IEnumerable<FileTypeCategory> fileTypesCategories;

        /// <summary>
        /// Special filter for unknown file types.
        /// </summary>
        private int unknownFileTypeId;

        /// <summary>
        /// Provides the applications contained in the application categories.
        /// </summary>
        private IApplicationsSettings applicationsSettings;

        /// <summary>
        /// Creates <see cref="Contracts.Filter"/> instance for a <see cref="Rule"/> instance.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <returns>A new <see cref="Contracts.Filter"/> instance.</returns>
        public Contracts.Filter GenerateFilterForRule(Rule rule)
        {
            return this.GenerateFilter(rule).AsContractFilter();
        }

        /// <summary>
        /// Creates <see cref="Contracts.Filter"/> instance for a <see cref="RoutingRule"/> instance.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <returns>A new <see cref="Contracts.Filter"/> instance.</returns>
        public Contracts.Filter GenerateFilterForRule(RoutingRule rule)
        {
            return this.GenerateFilter(rule).AsContractFilter();
        }

        /// <summary>
        /// Creates a filter for the remote filtering host from the input part of a remote rule.
        /// </summary>
        /// <param name="input">Input part of a remote rule.</param>
        /// <returns>An <see cref="RemoteFilter"/> instance.</returns>
        public RemoteFilter CreateFilter(RemoteRule input)
        {
            var filter = new Filter();
            filter.SetConditions(
                this.CreateAllFilterConditions(input.Destination, input.Source, null, input.Schedules));
            return filter;
        }

        /// <summary>
        /// Generates a <see cref="Filter"/> instance (the common filter class for the tray application and the filter host).
        /// </summary>
        /// <param name="rule">The <see cref="Rule"/> for which we create the <see cref="Filter"/> instance.</param>
        /// <returns>An instance of the <see cref="Filter"/> class.</returns>
        public Filter GenerateFilter(Rule rule)
        {
            var filter = new Filter();

            // For reporting rules and protection rules we create filters
            // which will match all the access attempts.
            if (rule.RuleInfo.Behavior == RuleBehavior.FullStats || rule.RuleInfo.Behavior == RuleBehavior.BlockPage)
            {
                // Destination and source are joined with OR here, so a request matching either
                // side is enough; exclusions are not applied for these behaviors.
                filter.SetConditions(this.CreateMatchAllFiltersCondition(rule.Destination, rule.Source));
            }
            else
            {
                // Only rules with other behaviors are narrowed by file type and schedule; the two
                // behaviors above ignore both and also skip every exclusion.
                filter.SetConditions(this.CreateAllFilterConditions(rule.Destination, rule.Source, rule.FileTypes, rule.Schedules));
            }

            return filter;
        }

        /// <summary>
        /// Generates a <see cref="Filter"/> instance (the common filter class for the tray application and the filter host).
        /// </summary>
        /// <param name="rule">The <see cref="RoutingRule"/> for which we create the <see cref="Filter"/> instance.</param>
        /// <returns>An instance of the <see cref="Filter"/> class.</returns>
        public Filter GenerateFilter(RoutingRule rule)
        {
            var filter = new Filter();
            // Routing rules are matched on destination only; source, file type and schedule are
            // passed as null, which each builder turns into an empty set of filters.
            filter.SetConditions(this.CreateAllFilterConditions(rule.Destination, null, null, null));
            return filter;
        }

        /// <summary>
        /// Creates the condition that ensures the rule will be applied when any of the
        /// given file types is requested.
        /// </summary>
        /// <param name="fileTypes">
        /// The <see cref="FileTypeFilter" /> objects with all the file type filters.
        /// </param>
        /// <returns>Condition that contains all the file type filters as alternative sub-conditions.</returns>
        private Condition CreateFileTypeConditionsBuilders(IEnumerable<FileTypeFilter> fileTypes)
        {
            var condition = new OrCondition();
            condition.AddRange(this.CreateFileTypesBuilders(GetFileTypesFilters<SingleFileTypeFilter>(fileTypes)));
            condition.AddRange(this.CreateFileTypesCategoriesBuilders(GetFileTypesFilters<FileTypeCategoryFilter>(fileTypes)));

            return condition;
        }

        /// <summary>
        /// Creates the file type filter conditions.
        /// </summary>
        /// <param name="fileTypesFilters">The file type filters.</param>
        /// <returns>File type filter conditions.</returns>
        private IEnumerable<Condition> CreateFileTypesBuilders(IEnumerable<SingleFileTypeFilter> fileTypesFilters)
        {
            foreach (var filter in fileTypesFilters)
            {
                yield return new FileTypeBuilder(filter);
            }
        }

        /// <summary>
        /// Creates the condition that matches any of the sub-conditions.
        /// </summary>
        /// <param name="destinationFilters">Destination conditions.</param>
        /// <param name="sourceFilters">Source conditions.</param>
        /// <returns>OR condition.</returns>
        private Condition CreateMatchAllFiltersCondition(IEnumerable<DestinationFilter> destinationFilters, IEnumerable<SourceFilter> sourceFilters)
        {
            var condition = new OrCondition();
            condition.Add(this.CreateDestinationConditionsBuilders(destinationFilters));
            condition.Add(CreateSourceConditionsBuilders(sourceFilters));

            return condition;
        }

        /// <summary>
        /// Creates the condition that covers all the sub-conditions.
        /// </summary>
        /// <param name="destinationFilters">Destination conditions.</param>
        /// <param name="sourceFilters">Source conditions.</param>
        /// <param name="fileTypeFilters">File categories conditions.</param>
        /// <param name="scheduleFilters">Schedule conditions.</param>
        /// <returns>AND condition condition.</returns>
        private Condition CreateAllFilterConditions(
            IEnumerable<DestinationFilter> destinationFilters, 
            IEnumerable<SourceFilter> sourceFilters, 
            IEnumerable<FileTypeFilter> fileTypeFilters, 
            IEnumerable<SchedulerFilter> scheduleFilters)
        {
            var condition = new AndCondition();
            // The expiry condition is null when no SchedulerExpiryFilter is present, so the AND
            // condition must accept a null member; only the first expiry filter is used and any
            // others are ignored.
            condition.Add(CreateScheduleExpiryCondition(sourceFilters));
            // Exclusions are added before the positive conditions so that an excluded user,
            // address, URI or application rejects the request whatever else matches.
            condition.Add(CreateExceptionSourceConditionsBuilders(sourceFilters));
            condition.Add(CreateExceptionDestinationsConditionsBuilders(destinationFilters));
            condition.Add(this.CreateDestinationConditionsBuilders(destinationFilters));
            condition.Add(CreateSourceConditionsBuilders(sourceFilters));
            // When no file type filters exist this is an empty OR condition, so the matching
            // result for "no file types" depends on how OrCondition treats an empty list.
            condition.Add(this.CreateFileTypeConditionsBuilders(fileTypeFilters));

            // Do not add schedule filter if the list is null or empty. This saves processing time during scheduling.
            if (scheduleFilters != null && scheduleFilters.Any())
            {
                condition.Add(CreateScheduleCondition(scheduleFilters));
            }
            
            return condition;
        }

        /// <summary>
        /// Creates the sub-conditions from the source filters contained in the specified filter.
        /// </summary>
        /// <param name="filters">Rule filter.</param>
        /// <returns>Sub-condition for the source.</returns>
        private static Condition CreateSourceConditionsBuilders(IEnumerable<SourceFilter> filters)
        {
            var condition = new OrCondition();
            condition.AddRange(CreateUserConditions(filters));
            condition.AddRange(CreateClientAddressConditions(filters));

            return condition;
        }

        /// <summary>
        /// Creates the exception sub-conditions from the source filters contained in the specified filter.
        /// </summary>
        /// <param name="filters">Rule filter.</param>
        /// <returns>
        /// Sub-condition for the source.
        /// </returns>
        private static Condition CreateExceptionSourceConditionsBuilders(IEnumerable<SourceFilter> filters)
        {
            // All negated source sub-conditions must hold, so matching any one excluded user or
            // address fails the whole condition.
            var condition = new AndCondition();
            condition.AddRange(CreateNegatedUserConditions(filters));
            condition.AddRange(CreateNegatedClientAddressConditions(filters));

            return condition;
        }

        /// <summary>
        /// Creates the sub-conditions from the destination filters contained in the specified filter.
        /// </summary>
        /// <param name="filters">Rule filter.</param>
        /// <returns>Sub-condition for the destination.</returns>
        private Condition CreateDestinationConditionsBuilders(IEnumerable<DestinationFilter> filters)
        {
            // A destination matches if any kind of destination filter matches; excluded URIs and
            // applications are left out here and handled as negations.
            var condition = new OrCondition();
            condition.AddRange(CreateUriConditions(filters));
            condition.AddRange(CreateAppConditions(filters, this.applicationsSettings));
            condition.AddRange(CreateWebCategoryConditions(filters));
            condition.AddRange(CreateReputationConditions(filters));
            condition.AddRange(CreateMultipleWebCategoriesConditions(filters));
            // Anti-phishing and galderel conditions are both built from the same enabled
            // MaliciousWebsitesFilter objects, so one such filter yields two conditions.
            condition.AddRange(CreateAntiPhishingConditions(filters));
            condition.AddRange(CreateGaldeRelConditions(filters));      
            condition.AddRange(CreateDecomposedUriConditions(filters));

            return condition;
        }

        /// <summary>
        /// Creates exception sub-conditions from the destination filters contained in the specified filter.
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <returns>
        /// Sub-condition for the destination.
        /// </returns>
        private static Condition CreateExceptionDestinationsConditionsBuilders(IEnumerable<DestinationFilter> filters)
        {
            // Each excluded URI is negated on its own and all must hold, so the request is
            // rejected if it matches any excluded URI.
            var condition = new AndCondition();
            condition.AddRange(CreateNegatedUriConditions(filters));
            condition.AddRange(CreateNegatedAppConditions(filters));

            return condition;
        }

        /// <summary>
        /// Creates the condition that checks if the access occurs during a specified schedule.
        /// </summary>
        /// <param name="scheduleFilters">Schedule filter configuration.</param>
        /// <returns>Condition that represents the specified schedule filters.</returns>
        private static Condition CreateScheduleCondition(IEnumerable<SchedulerFilter> scheduleFilters)
        {
            return new ScheduleCondition(scheduleFilters);
        }

        /// <summary>
        /// Gets the file types filters.
        /// </summary>
        /// <typeparam name="T">File type.</typeparam>
        /// <param name="fileTypeFilters">Specifies file type of the file..</param>
        /// <returns>File type filter object.</returns>
        private static IEnumerable<T> GetFileTypesFilters<T>(IEnumerable<FileTypeFilter> fileTypeFilters) where T : class
        {
            // A null list gives an empty list instead of throwing; the result is materialized so
            // later enumeration does not repeat the type test.
            return fileTypeFilters == null ? new List<T>() : fileTypeFilters.Where(filter => filter is T).Select(filter => filter as T).ToList();
        }

        /// <summary>
        /// Creates the sub-conditions for other special file type categories.
        /// </summary>
        /// <param name="fileTypeCategoryFilters">The special file type category filters.</param>
        /// <returns>Conditions for the special file type categories.</returns>
        private IEnumerable<Condition> CreateFileTypesCategoriesBuilders(IEnumerable<FileTypeCategoryFilter> fileTypeCategoryFilters)
        {
            var conditions = new List<Condition>();

            foreach (var categoryFilter in fileTypeCategoryFilters)
            {
                // A category ID not found among fileTypesCategories yields no file types rather
                // than an error.
                var fileTypesIdsFromCategory = this.GetCategoryFileTypesFilters(categoryFilter.FileTypeCategoryId);
                if (fileTypesIdsFromCategory != null)
                {
                    conditions.AddRange(this.CreateFileTypesBuilders(fileTypesIdsFromCategory));
                }
            }

            return conditions;
        }

        /// <summary>
        /// Gets the category file type IDs.
        /// </summary>
        /// <param name="fileCategoryId">The category ID for which we need the list of file types.</param>
        /// <returns>
        /// List with the file types IDs contained in the specified category.
        /// </returns>
        private IEnumerable<SingleFileTypeFilter> GetCategoryFileTypesFilters(int fileCategoryId)
        {
            // SingleOrDefault throws if two categories share the same ID, and this field is null
            // when the parameterless constructor was used.
            var fileTypesCategoriesFilter = this.fileTypesCategories.SingleOrDefault(category => category.ID == fileCategoryId);
            if (fileTypesCategoriesFilter != null)
            {
                foreach (var fileType in fileTypesCategoriesFilter.FileTypes)
                {
                    yield return new SingleFileTypeFilter { FileTypeId = fileType.ID };
                }
            }
        }

        /// <summary>
        /// Creates the user conditions.
        /// </summary>
        /// <param name="filters">Rule filters.</param>
        /// <returns>Conditions for the user filters.</returns>
        private static IEnumerable<Condition> CreateUserConditions(IEnumerable<SourceFilter> filters)
        {
            // A User condition is always yielded, even when the filtered identity list is empty.
            var identityFilters = GetFilters<WindowsIdentityFilter>(filters).Where(identity => !identity.IsExcluded);
            yield return new User(identityFilters);
        }

        /// <summary>
        /// Creates the negated user conditions.
        /// </summary>
        /// <param name="filters">Rule filters.</param>
        /// <returns>Conditions for the user filters.</returns>
        private static IEnumerable<Condition> CreateNegatedUserConditions(IEnumerable<SourceFilter> filters)
        {
            // Excluded identities are wrapped in one NotCondition; with no excluded identities the
            // inner User condition is empty.
            var identityFilters = GetFilters<WindowsIdentityFilter>(filters).Where(identity => identity.IsExcluded);
            yield return new NotCondition(
                new User(identityFilters));
        }

        /// <summary>
        /// Creates scheduler expiry condition (if any from the list of past filters type - <see cref="SchedulerExpiryFilter" />).
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <returns>
        /// <see cref="ScheduleExpiryCondition" /> condition with the first <see cref="SchedulerExpiryFilter" /> object in the list,
        /// or null if the list doesn't contain any <see cref="SchedulerExpiryFilter" /> objects.
        /// </returns>
        private static Condition CreateScheduleExpiryCondition(IEnumerable<SourceFilter> filters)
        {
            var schedulerExpiryFilters = GetFilters<SchedulerExpiryFilter>(filters);
            // Only the first expiry filter's ExpireDateTime is used; later ones are ignored.
            return schedulerExpiryFilters.Any() ? new ScheduleExpiryCondition(schedulerExpiryFilters.First().ExpireDateTime) : null;
        }

        /// <summary>
        /// Gets the filters of the specified type from a list of generic filters.
        /// </summary>
        /// <typeparam name="T">Specified filter type.</typeparam>
        /// <param name="filters">Generic filters.</param>
        /// <returns>Filters of the specified type.</returns>
        private static IEnumerable<T> GetFilters<T>(IEnumerable<SourceFilter> filters) where T : class
        {
            // Callers such as the routing rule path pass null sources, which becomes an empty list
            // here.
            if (filters == null)
            {
                return new List<T>();
            }

            return filters.Where(filter => filter is T).Select(filter => filter as T).ToList();
        }

        /// <summary>
        /// Creates the client address conditions.
        /// </summary>
        /// <param name="filters">Rule filters list.</param>
        /// <returns>Conditions for the client IP address.</returns>
        private static IEnumerable<Condition> CreateClientAddressConditions(IEnumerable<SourceFilter> filters)
        {
            var ipFilters = GetFilters<IPAddressFilter>(filters).Where(identity => !identity.IsExcluded);

            foreach (var addressFilter in ipFilters)
            {
                var range = IPRangeHelper.Parse(addressFilter.AddressOrRange);
                var isSingleAddress = range.StartAddress == range.EndAddress;

                yield return new ClientAddressCondition(
                    range.StartAddress.ToString(),
                    isSingleAddress ? null : range.EndAddress.ToString());
            }
        }

        /// <summary>
        /// Creates the negated client address conditions.
        /// </summary>
        /// <param name="filters">Rule filter list.</param>
        /// <returns>Conditions for the client IP addresses.</returns>
        private static IEnumerable<Condition> CreateNegatedClientAddressConditions(IEnumerable<SourceFilter> filters)
        {
            var ipFilters = GetFilters<IPAddressFilter>(filters).Where(identity => identity.IsExcluded);

            foreach (var addressFilter in ipFilters)
            {
                var range = IPRangeHelper.Parse(addressFilter.AddressOrRange);
                var isSingleAddress = range.StartAddress == range.EndAddress;

                var condition = new ClientAddressCondition(
                    range.StartAddress.ToString(),
                    isSingleAddress ? null : range.EndAddress.ToString());

                // Each excluded address or range gets its own NotCondition, so the request is
                // rejected if the client falls in any of them.
                yield return new NotCondition(condition);
            }
        }

        /// <summary>
        /// Creates the decomposed URI conditions.
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <returns>
        /// Conditions for the decomposed URIs.
        /// </returns>
        private static IEnumerable<Condition> CreateDecomposedUriConditions(IEnumerable<DestinationFilter> filters)
        {
            var decomposedUrlFilters = GetFilters<DecomposedUrlFilter>(filters);

            foreach (var decomposedUrlFilter in decomposedUrlFilters)
            {
                yield return new DecomposedUriCondition(decomposedUrlFilter);
            }
        }

        /// <summary>
        /// Creates the URI conditions.
        /// </summary>
        /// <param name="filters">Rule filters list.</param>
        /// <returns>Conditions for the URIs.</returns>
        private static IEnumerable<Condition> CreateUriConditions(IEnumerable<DestinationFilter> filters)
        {
            var uriFilters = GetFilters<UrlDestinationFilter>(filters).Where(url => !url.IsExcluded);
            foreach (var uri in uriFilters)
            {
                yield return new UriCondition(uri.Name);
            }
        }

        /// <summary>
        /// Creates the negated URI conditions.
        /// </summary>
        /// <param name="filters">Rule filters list.</param>
        /// <returns>Conditions for the URIs.</returns>
        private static IEnumerable<Condition> CreateNegatedUriConditions(IEnumerable<DestinationFilter> filters)
        {
            var uriFilters = GetFilters<UrlDestinationFilter>(filters).Where(url => url.IsExcluded);
            foreach (var uri in uriFilters)
            {
                yield return new NotCondition(new UriCondition(uri.Name));
            }
        }

        /// <summary>
        /// Gets the filters of the given type from the specified generic filters.
        /// </summary>
        /// <typeparam name="T">Specified filter type.</typeparam>
        /// <param name="filters">Generic filters.</param>
        /// <returns>Filters of the specific type.</returns>
        private static IEnumerable<T> GetFilters<T>(IEnumerable<DestinationFilter> filters)
            where T : class
        {
            if (filters == null)
            {
                return new List<T>();
            }

            return filters.Where(filter => filter is T).Select(filter => filter as T).ToList();
        }

        /// <summary>
        /// Generates the application conditions.
        /// </summary>
        /// <param name="filters">Rule filter objects.</param>
        /// <param name="appSettings">Application settings. Necessary for obtaining the list of applications contained in the given application category.</param>
        /// <returns>The conditions for the applications.</returns>
        private static IEnumerable<Condition> CreateAppConditions(IEnumerable<DestinationFilter> filters, IApplicationsSettings appSettings)
        {
            // Explicitly chosen applications and those from selected categories are merged into
            // one list.
            var applicationsFilterGuids = GetFilters<ApplicationFilter>(filters).Where(app => !app.IsExcluded).Select(app => app.ApplicationData.GUIDString).ToList();

            applicationsFilterGuids.AddRange(GetApplicationIdsFromCategories(filters, appSettings));

            // Distinct removes an application listed both directly and through a category, so each
            // GUID is sent once.
            yield return new ApplicationCondition(applicationsFilterGuids.Distinct().ToList());
        }

        /// <summary>
        /// Generates the negated application conditions.
        /// </summary>
        /// <param name="filters">Rule filter objects.</param>
        /// <returns>The conditions for the applications.</returns>
        private static IEnumerable<Condition> CreateNegatedAppConditions(IEnumerable<DestinationFilter> filters)
        {
            // Only directly excluded applications are negated; excluded application categories are
            // not expanded here.
            var applicationsFilterGuids = GetFilters<ApplicationFilter>(filters).Where(app => app.IsExcluded).Select(url => url.ApplicationData.GUIDString);

            yield return new NotCondition(
                new ApplicationCondition(applicationsFilterGuids.ToList()));
        }

        /// <summary>
        /// Gets the application IDs contained in the specified application category filters.
        /// </summary>
        /// <param name="filters">Rule filter objects.</param>
        /// <param name="appSettings">Application settings. Necessary for obtaining the list of applications contained in the given application category.</param>
        /// <returns>The applications IDs contained in the category filters.</returns>
        private static IEnumerable<string> GetApplicationIdsFromCategories(IEnumerable<DestinationFilter> filters, IApplicationsSettings appSettings)
        {
            var uniqueApplicationCategories = GetFilters<ApplicationCategoryFilter>(filters).Select(c => c.Name);
            var applicationList = new List<string>();

            // The settings are queried only when category filters exist, so appSettings may be
            // null for rules without application categories.
            if (uniqueApplicationCategories.Count() != 0)
            {
                applicationList.AddRange(appSettings.GetApplicationsForCategories(uniqueApplicationCategories).Select(app => app.GUIDString));
            }

            return applicationList;
        }

        /// <summary>
        /// Creates the web category conditions.
        /// </summary>
        /// <param name="filters">Rule filters.</param>
        /// <returns>Conditions for the web category filters.</returns>
        private static IEnumerable<Condition> CreateWebCategoryConditions(IEnumerable<DestinationFilter> filters)
        {
            var webIntelCategoryIds = GetFilters<WebCategoryFilter>(filters).Select(c => c.Category.BcValue);

            // All single web categories go into one condition that is always yielded, even with no
            // categories.
            yield return new WebCategoryCondition(webIntelCategoryIds);
        }

        /// <summary>
        /// Creates the reputation conditions.
        /// </summary>
        /// <param name="filters">Rule filters.</param>
        /// <returns>Conditions for the reputation filters.</returns>
        private static IEnumerable<Condition> CreateReputationConditions(IEnumerable<DestinationFilter> filters)
        {
            var reputationFilters = GetFilters<ReputationIndexFilter>(filters);
            foreach (var filter in reputationFilters)
            {
                // Each reputation filter gives its own range condition; the destination OR matches
                // if the reputation is in any range.
                yield return new ReputationCondition(filter.Start, filter.End);
            }
        }

        /// <summary>
        /// Creates the multiple web categories conditions.
        /// </summary>
        /// <param name="filters">Rule filters.</param>
        /// <returns>Conditions for the multiple web category filters.</returns>
        private static IEnumerable<Condition> CreateMultipleWebCategoriesConditions(IEnumerable<DestinationFilter> filters)
        {
            var multipleWebCategoryFilters = GetFilters<MultipleWebCategoriesFilter>(filters);
            foreach (var filter in multipleWebCategoryFilters)
            {
                var webIntelCategoryIds = filter.Categories.Select(c => c.BcValue);
                // Each multiple-category filter becomes its own condition, unlike single
                // categories, which are merged into one.
                yield return new MultipleWebCategoriesCondition(webIntelCategoryIds);
            }
        }

        /// <summary>
        /// Creates the anti phishing conditions.
        /// </summary>
        /// <param name="filters">A collection of destination type filters.</param>
        /// <returns>
        /// Conditions for the enabled Anti Phishing return.
        /// </returns>
        private static IEnumerable<Condition> CreateAntiPhishingConditions(IEnumerable<DestinationFilter> filters)
        {
            // Disabled malicious-website filters add no condition at all, so enabled is the only
            // value passed on.
            var antiPhishingFilters = GetFilters<MaliciousWebsitesFilter>(filters).Where(c => c.IsEnabled);
            foreach (var filter in antiPhishingFilters)
            {
                yield return new AntiPhishingCondition(filter.IsEnabled);
            }
        }

        /// <summary>
        /// Creates the galderel conditions.
        /// </summary>
        /// <param name="filters">A collection of destination type filters.</param>
        /// <returns>
        /// Conditions for the enabled GaldeRel return.
        /// </returns>
        private static IEnumerable<Condition> CreateGaldeRelConditions(IEnumerable<DestinationFilter> filters)
        {
            var galdeRelFilters = GetFilters<MaliciousWebsitesFilter>(filters).Where(c => c.IsEnabled);
            foreach (var filter in galdeRelFilters)
            {
                yield return new GaldeRelCondition(filter.IsEnabled);
            }
        }
    }
}
