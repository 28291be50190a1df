/*
 * Exception type that offers the standard constructors and also carries a settable
 * OutOfRangeGroups list of Group entities for the catcher to inspect.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Oblania.Data.Entities;

namespace Oblania.MockUp.Services.Exceptions
{
    [Serializable]
    public class ProvisioningPartialFailureException : Exception
    {
        public ProvisioningPartialFailureException()
        {
        }

        public ProvisioningPartialFailureException(string message)
            : base(message)
        {
        }

        public ProvisioningPartialFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ProvisioningPartialFailureException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// No constructor sets this list, so it stays null unless the thrower assigns it.
        /// </summary>
        public List<Group> OutOfRangeGroups { get; set; }
    }
}
