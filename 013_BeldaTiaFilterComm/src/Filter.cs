/*
 * Holds a root condition and renders it either as a contract Filter or as a RequestFilter for the
 * remote side. At construction, the contract Filter gets a new GUID Id and an empty AllConditions
 * list. SetConditions must be called before either conversion, since both read the root's IsEmpty.
 */
using System;
using System.Collections.Generic;
using Contracts;
using Thrift.Protocol;
using Thrift.Transport;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.FilterComm.ContractsConverter;
using DayOfWeek = System.DayOfWeek;

namespace BeldaTia.FilterComm
{
    public class Filter : RemoteFilter
    {
        private Contracts.Filter filter;
        private BeldaTia.FilterComm.ContractsConverter.Condition builder;
        public Filter()
        {
            filter = new Contracts.Filter()
            {
                Id = Guid.NewGuid().ToString(),
                AllConditions = new List<Contracts.Condition>()
            };
        }

        public void SetConditions(BeldaTia.FilterComm.ContractsConverter.Condition conditions)
        {
            builder = conditions;
        }

        public Contracts.Filter AsContractFilter()
        {
            if (builder.IsEmpty)
            {
                return null;
            }

            // The root condition appends to the filter's own AllConditions list and returns the Id
            // used as the root. Each call therefore adds to the same list.
            filter.RootConditionId = builder.AsProtectorCondition(filter.AllConditions);
            return filter;
        }

        public RequestFilter AsRemoteFilter()
        {
            RequestFilter newFilter = new RequestFilter();
            if (!builder.IsEmpty)
            {
                builder.AddToRemoteCondition(newFilter);
            }

            return newFilter;
        }
    }
}
