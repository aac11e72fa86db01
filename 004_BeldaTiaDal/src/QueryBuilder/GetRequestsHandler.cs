/*
 * Builds and reads back a paged, sorted and filtered query of individual web requests. The
 * constructor stores the provider, filter, paging and sorting settings, and a table selector built
 * from the filter's start date. PrepareCommand assembles a Select through a chain of helper
 * objects that share that table selector and filter wrapper, then writes the finished select into
 * the DbCommand. After execution, GetData walks the reader and maps each row by column position
 * into a RequestData, so the reading order must match the column order the select produces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder.Interfaces;

namespace BeldaTia.Dal.QueryBuilder
{
    /// <summary>
    /// Process Get call from DAL using the QueryBuilder
    /// </summary>
	internal class GetRequestsHandler : IDataHandler
	{
        DbProviderBase provider;
        DataFilterWrapperBase filterWrapper;

        PageInfo pageInfo;
        SortInfo sortInfo;
        /// <summary>
        /// Built once from the filter's start date and handed to the column generator, name
        /// filtering, sorting and date source handler, so all of them work from the same selector.
        /// </summary>
        ITableSelector tableSelector;
        /// <summary>
        /// Only forwarded to the column generator; ReadGetRequests does not look at it.
        /// </summary>
        bool noSitesDuplicatesPerSec;
        /// <summary>
        /// Init GetRequestsHandler
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="filter"></param>
        /// <param name="pageInfo"></param>
        /// <param name="sortInfo"></param>
        /// <param name="noSitesDuplicatesPerSec"></param>
        public GetRequestsHandler(DbProviderBase provider, DataFilter filter, PageInfo pageInfo, SortInfo sortInfo, bool noSitesDuplicatesPerSec = false)
        {
            this.provider = provider;
            this.filterWrapper = new DataFilterWrapperBase(filter);
            this.pageInfo = pageInfo;
            this.sortInfo = sortInfo;
            this.noSitesDuplicatesPerSec = noSitesDuplicatesPerSec;

            // This dereferences filter.DateRange, so a null filter or a null date range fails here
            // with a NullReferenceException rather than later.
            tableSelector = new DetailedTableSelector(filter.DateRange.Start);
        }

        /// <summary>
        /// Retreive query results and return them as a List.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public object GetData(IDataReader reader)
        {
            List<RequestData> entities = new List<RequestData>();
            // A null reader gives an empty list, not null, and rows that fail to parse are left
            // out of it.
            ReadGetRequests(reader, entities);

            return entities;
        }

        /// <summary>
        /// The steps run in a fixed order on one Select. The calculator builds the base select from
        /// the command, then columns, paging, sorting and name filtering are layered on, and the
        /// last call writes the result into the command. New helper objects are created on every
        /// call, while the table selector and filter wrapper are shared.
        /// </summary>
        public void PrepareCommand(DbCommand command)
        {
            var selectCalculator = GetActivitySelectCalculator();
            Select select = selectCalculator.ComputeSelect(command);

            AddColumnsToSelect(command, noSitesDuplicatesPerSec, select);
            AddPagingBehaviour(select);
            AddSortingBehaviour(select);
            AddNameFiltering(select);

            select.PrepareCommand(command);
        }

        private void AddColumnsToSelect(DbCommand command, bool noSitesDuplicatesPerSec, Select select)
        {
            DetailedEntityInfoColumnGenerator generator = new DetailedEntityInfoColumnGenerator(tableSelector);
            generator.AddColumnsToSelect(select, noSitesDuplicatesPerSec, provider, filterWrapper, command);
        }

        private void AddPagingBehaviour(Select select)
        {
            DefaultPageingBehavior pageingBehavior = new DefaultPageingBehavior(pageInfo);
            pageingBehavior.CompletePageing(select);
        }

        private void AddNameFiltering(Select select)
        {
            var filter = this.filterWrapper.DataFilter;
            NameFilteringFactory factory = new NameFilteringFactory(tableSelector, filter);
            // If the filter's data type does not convert to an entity type, ENTITY_TYPE_TOP_US is
            // used instead.
            factory.AddNameFilterToSelect(select, new EntityTypeWrapperBase(DataUtils.ConvertDataTypeToEntityType(filter.DataType) ?? DalEntityType.ENTITY_TYPE_TOP_US));
        }

        private void AddSortingBehaviour(Select select)
        {
            var filter = this.filterWrapper.DataFilter;
            DetailedSortingBehavior sortingBehaviour = new DetailedSortingBehavior(tableSelector, filter.DataType);
            sortingBehaviour.CreateSortColumnsDictionary();
            sortingBehaviour.AddSortToSelect(select, sortInfo);
        }

        private ActivitySelectCalculator GetActivitySelectCalculator()
        {
            // The third argument is null and the list of selected-column handlers is empty;
            // IsDataTypeConditionNeeded is switched on for this query.
            return new ActivitySelectCalculator(provider, filterWrapper, null,
                                                     tableSelector,
                                                     new DefaultActionFiltering(),
                                                     new IdsDetailedFilterHandlerFactory(),
                                                     new List<ISelectedColumnHandler>(),
                                                     new DetailedDateTableSourceHandler(tableSelector))
            { IsDataTypeConditionNeeded = true };
        }

        /// <summary>
        /// Reads columns strictly by position with a running columnIndex. Every branch advances the
        /// index past each column, whether it was read or skipped, so later fields stay aligned.
        /// </summary>
        private void ReadGetRequests(IDataReader reader, List<RequestData> requests)
        {
            if (reader == null)
                return;

            DataFilter filter = filterWrapper.DataFilter;
            while (reader.Read())
            {
                RequestData rowData = new RequestData();

                int columnIndex = 0;
                // An InvalidCastException in any field drops that whole row, logs it and moves on
                // to the next row. Any other exception propagates and ends the read.
                try
                {
                    // The first column is read and its value discarded; this only advances the
                    // index.
                    DataUtils.ReadInt64(reader, columnIndex++);
                    // Both times are read relative to the filter's start date.
                    rowData.StartTime = DataUtils.ReadTime(filter.DateRange.Start, reader, columnIndex++);
                    rowData.EndTime = DataUtils.ReadTime(filter.DateRange.Start, reader, columnIndex++);

                    rowData.Bandwidth = new BandwidthData();
                    rowData.Bandwidth.BytesDownloaded = DataUtils.ReadInt64(reader, columnIndex++);
                    rowData.Bandwidth.BytesUploaded = DataUtils.ReadInt64(reader, columnIndex++);

                    rowData.Action = DataUtils.ParseActionTypeFromDbValue(DataUtils.ReadInt16(reader, columnIndex++));

                    rowData.ReputationIndex = DataUtils.ReadInt16(reader, columnIndex++);

                    rowData.FullUrl = DataUtils.ReadString(reader, columnIndex++);

                    // CategoryList is a comma-separated string that starts with the reason,
                    // followed by each non-null category id in order. For example, reason 3 with
                    // category id null and second id 7 gives "3,7"; reason 3 with ids 12 and 7
                    // gives "3,12,7".
                    short categoryReason = DataUtils.ReadInt16(reader, columnIndex++);
                    rowData.CategoryList = $"{categoryReason}";

                    // categoryId
                    if (!reader.IsDBNull(columnIndex))
                    {
                        // GetInt16 is called only after the IsDBNull check, because it cannot
                        // return a null value.
                        short categoryId = reader.GetInt16(columnIndex++);
                        rowData.CategoryList += $",{categoryId}";

                        // second categoryId
                        if (!reader.IsDBNull(columnIndex))
                        {
                            short secondCategoryId = reader.GetInt16(columnIndex++);
                            rowData.CategoryList += $",{secondCategoryId}";
                        }
                        else
                            columnIndex++;
                    }
                    else
                    {
                        // Skips the null first category column so that the second category is read
                        // from the right position.
                        columnIndex++;
                        // second categoryId
                        if (!reader.IsDBNull(columnIndex))
                        {
                            short secondCategoryId = reader.GetInt16(columnIndex++);
                            rowData.CategoryList += $",{secondCategoryId}";
                        }
                        else
                            columnIndex++;
                    }

                    rowData.MimeType = DataUtils.ReadString(reader, columnIndex++);

                    rowData.Computer = new EntityInfo();
                    rowData.Computer.Id = DataUtils.ReadInt32(reader, columnIndex++);
                    rowData.Computer.Name = DataUtils.ReadString(reader, columnIndex++);
                    
                    // A policy id of 0 means there is no policy: Policy stays null and the
                    // following name column is skipped unread. Otherwise that column supplies the
                    // policy name.
                    long policyId = DataUtils.ReadInt16(reader, columnIndex++);
                    if (policyId == 0)
                    {
                        rowData.Policy = null;
                        columnIndex++;
                    }
                    else
                    {
                        rowData.Policy = new EntityInfo();
                        rowData.Policy.Id = policyId;
                        rowData.Policy.Name = reader.GetString(columnIndex++);
                    }
                    
                    rowData.URL = DataUtils.ReadString(reader, columnIndex++);

                    rowData.User = new EntityInfo();
                    rowData.User.Id = DataUtils.ReadInt32(reader, columnIndex++);
                    rowData.User.Name = DataUtils.ReadString(reader, columnIndex++);

                    rowData.Application = new EntityInfo();
                    rowData.Application.Id = DataUtils.ReadInt16(reader, columnIndex++);
                    rowData.Application.Name = DataUtils.ReadString(reader, columnIndex++);

                    rowData.AppCategory = new EntityInfo();
                    rowData.AppCategory.Id = DataUtils.ReadInt16(reader, columnIndex++);
                    rowData.AppCategory.Name = DataUtils.ReadString(reader, columnIndex++);

                    rowData.Protocol = new EntityInfo();
                    rowData.Protocol.Id = DataUtils.ReadInt16(reader, columnIndex++);
                    rowData.Protocol.Name = DataUtils.ReadString(reader, columnIndex++);

                    rowData.ClientIP = new EntityInfo();
                    rowData.ClientIP.Id = DataUtils.ReadInt32(reader, columnIndex++);
                    rowData.ClientIP.Name = DataUtils.ReadString(reader, columnIndex++);

                    rowData.Metadata = DataUtils.ReadString(reader, columnIndex++);

                    // There is no post-increment here because no column follows this one.
                    rowData.WebsiteOrApplicationName = DataUtils.ReadString(reader, columnIndex);

                    requests.Add(rowData);
                }
                catch (System.InvalidCastException ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Error, 0, "Failed to parse sql result on GetWebRequests call. {0}", ex);
                }
            }
        }
    }
}
