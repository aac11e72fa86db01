using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using BeldaTia.Common.Data;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal class ClientAddressCondition : Condition
    {
        private uint first;
        private uint last;

        public ClientAddressCondition(string first, string last)
        {
            this.first = string.IsNullOrEmpty(first) ? 0 : ConvertIp(first);
            // A missing last address is stored as 0, and 0 means no upper bound, so only
            // FirstAddress is sent.
            this.last = string.IsNullOrEmpty(last) ? 0 : ConvertIp(last);

            IsEmpty = this.first == 0;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            if (IsEmpty)
            {
                return null;
            }
            var condition = CreateCondition();
            AddRange(condition.ClientAddressCondition);
            allConditions.Add(condition);
            return condition.Id;
        }

        private static uint ConvertIp(string ip)
        {
            var bytes = IPAddress.Parse(ip).GetAddressBytes();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        private void AddRange(Contracts.Ipv4RangeCondition condition)
        {
            condition.FirstAddress = (int)first;
            if (last != 0)
            {
                condition.LastAddress = (int)last;
            }
        }

        private Contracts.Condition CreateCondition()
        {
            var condition = CreateEmptyCondition();
            condition.ClientAddressCondition = new Contracts.Ipv4RangeCondition();
            return condition;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new NotImplementedException();
        }
    }
}
