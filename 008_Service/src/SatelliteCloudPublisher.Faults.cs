using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Oblania.Data.Entities;

// A hub's publish failure (PublishData) and the faults of sync tasks (FlattenTaskResults).
public partial class SatelliteCloudPublisher
{
    private static bool IsCloudSyncFault(Task task)
    {
        // Only provisioning faults count as sync faults; any other exception, and tasks that
        // succeeded or were cancelled, are excluded.
        return task.IsFaulted && task.Exception.InnerException is ProvisioningException;
    }

    private static IEnumerable<IFailureInfo> GetFaultDevices(Task task)
    {
        // Call only on tasks that passed IsCloudSyncFault, otherwise the cast yields null and this
        // throws.
        return (task.Exception.InnerException as ProvisioningException).Errors;
    }

    private class CloudSyncException : Exception
    {
        private SatelliteCloud cloud;
        private ProvisioningException fault;

        public CloudSyncException(SatelliteCloud cloud, ProvisioningException fault)
        {
            Cloud = cloud;
            Fault = fault;
        }

        public SatelliteCloud Cloud
        {
            get { return cloud; }
            set { cloud = value; }
        }

        public ProvisioningException Fault
        {
            get { return fault; }
            set { fault = value; }
        }
    }
}
