/*
 * Wraps a single file-type filter as a contract condition. The constructor keeps only the filter's
 * FileTypeId and marks the condition non-empty. AsProtectorCondition then creates a MimeCondition
 * condition without any emptiness check, appends it to the shared list and returns the new
 * condition's Id.
 */
using System.Collections.Generic;
using Contracts;
using BeldaTia.Common.Data;
namespace BeldaTia.FilterComm.ContractsConverter
{
    class FileTypeBuilder : Condition
    {
        private int fileTypeId;

        public FileTypeBuilder(SingleFileTypeFilter fileType)
        {
            IsEmpty = false;
            fileTypeId = fileType.FileTypeId;
        }

        public override string AsProtectorCondition(List<Contracts.Condition> allConditions)
        {
            var newCondition = CreateCondition();
            allConditions.Add(newCondition);
            return newCondition.Id;
        }

        private Contracts.Condition CreateCondition()
        {
            var condition = CreateEmptyCondition();
            // The file type id is passed through unchanged as the MIME id, so both models must use
            // the same numbering.
            condition.MimeCondition = new MimeCondition { MimeId = fileTypeId };
            return condition;
        }

        protected override void InitializeRemoteParentFilterIfNeeded(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }

        protected override void AddToInitializedRemoteCondition(RequestFilter parentFilter)
        {
            throw new System.NotImplementedException();
        }
    }
}
