/*
 * Exposes a GetStatusResult's AWS shipping address and carrier as read-only string properties,
 * each tagged with a pair of resource keys for its name and description.
 */
using System;
using TorbeRo.Explorer.Console.Wrappers.Base;
using TorbeRo.S3Client.ImportExport.Data;

namespace TorbeRo.Explorer.Console.Wrappers
{
    class ImportExportJobWrapper : BaseWrapper
    {
        /// <summary>
        /// Read on every property get rather than copied, so each get returns the result object's
        /// current value.
        /// </summary>
        GetStatusResult status;

        public ImportExportJobWrapper(GetStatusResult result)
        {
            status = result;
        }

        [Resourced("strAwsShippingAddress", "strAwsShippingAddressDescription")]
        public string AwsShippingAddress
        {
            get
            {
                return status.AwsShippingAddress;
            }
        }

        [Resourced("strCarrier", "strCarrierDescription")]
        public string Carrier
        {
            get
            {
                return status.Carrier;
            }
        }
    }
}
