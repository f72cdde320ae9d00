/*
 * Holds a package-composer status alongside a list of per-operation results, each carrying the
 * internal instrument statuses reported for that operation. A holder starts empty or seeded with
 * one operation, and AddDataFromHolder merges another holder into it. ToString renders one line
 * per operation, with its statuses or "OK" when there are none.
 */
using System.Collections.Generic;
using System.Linq;

using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;

namespace IxvoTro.Aggregator
{
    public class IppStatusHolder
    {
        public IppPackageComposerStatus PackageComposerStatus { get; private set; }
        public List<OperationStatus> OperationStatuses { get; private set; }

        /// <summary>
        /// Starts with no operations, so ToString returns an empty string until operations are
        /// merged in.
        /// </summary>
        public IppStatusHolder(IppPackageComposerStatus status)
        {
            OperationStatuses = new List<OperationStatus>();
            PackageComposerStatus = status;
        }
        public IppStatusHolder(IppPackageComposerStatus status, string operation, IEnumerable<AggregatorIppConnector.InstrumentInternalStatus> intStatuses)
        {
            PackageComposerStatus = status;
            OperationStatuses = new List<OperationStatus>{new OperationStatus(operation, intStatuses)};
        }

        public void SetStatus(IppPackageComposerStatus status)
        {
            PackageComposerStatus = status;
        }

        /// <summary>
        /// The incoming composer status replaces this one, so after several merges the last merged
        /// holder's status wins; its operations are appended in merge order.
        /// </summary>
        public void AddDataFromHolder(IppStatusHolder holder)
        {
            PackageComposerStatus = holder.PackageComposerStatus;
            if (holder.OperationStatuses != null)
            {
                OperationStatuses.AddRange(holder.OperationStatuses);
            }
        }

        public class OperationStatus
        {
            public string Operation { get; private set; }
            public List<AggregatorIppConnector.InstrumentInternalStatus> InternalErrorStatuses { get; private set; }
            /// <summary>
            /// A null status sequence leaves an empty list, which ToString reports as "OK".
            /// </summary>
            public OperationStatus(string operation, IEnumerable<AggregatorIppConnector.InstrumentInternalStatus> intStatuses)
            {
                Operation = operation;
                InternalErrorStatuses = new List<AggregatorIppConnector.InstrumentInternalStatus>();
                if (intStatuses != null)
                {
                    InternalErrorStatuses.AddRange(intStatuses);
                }
            }
        }

        public override string ToString()
        {
            var res = "";
            foreach (var operationStatuse in OperationStatuses)
            {
                res += operationStatuse.Operation + " - ";
                if (operationStatuse.InternalErrorStatuses.Any())
                {
                    // Each status's text is appended followed by ";", e.g. operation "Buy" with
                    // statuses A and B gives "Buy - A;B;".
                    res = operationStatuse.InternalErrorStatuses.Aggregate(res, (current, instrumentInternalStatuse) => current + instrumentInternalStatuse + ";");
                }
                else
                {
                    res += "OK";
                }
                res += System.Environment.NewLine;
            }
            return res;
        }
    }
}
