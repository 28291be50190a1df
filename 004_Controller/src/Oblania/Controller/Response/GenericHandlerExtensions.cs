using System;
using System.Threading.Tasks;
using Oblania.Types;
using Oblania.Controller;

namespace Oblania.Controller.Response
{
    public static class GenericHandlerExtensions
    {
        /// <summary>
        /// Awaits completion first, so the status read afterwards belongs to the finished request.
        /// </summary>
        public static async Task<bool> SucceededAsync(this GenericHandler self)
        {
            await self;
            return self.WasSuccessful();
        }
        public static async Task<bool> FailedAsync(this GenericHandler self)
        {
            await self;
            return self.WasNotSuccessful();
        }

        /// <summary>
        /// Reads Status without waiting. Called before completion, it reports whatever status the
        /// handler holds at that moment.
        /// </summary>
        public static bool WasSuccessful(this GenericHandler self)
        {
            return self.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_SUCCESS;
        }

        public static bool WasNotSuccessful(this GenericHandler self)
        {
            return !self.WasSuccessful();
        }

        [Obsolete]
        public static bool WasSuccessfull(this GenericHandler self)
        {
            return self.WasSuccessful();
        }
        [Obsolete]
        public static bool Failed(this GenericHandler self)
        {
            // Goes through Succeeded, so it blocks until the request completes.
            return !self.Succeeded();
        }
        [Obsolete]
        public static bool Succeeded(this GenericHandler self)
        {
            // Blocks the calling thread until completion. On a thread the completion itself
            // depends on, this can hang.
            self.WaitForComplete();
            return self.Status.oblaniaStatus == ProtocolEnums.OblaniaStatusCode.OBLANIA_STATUS_SUCCESS;
        }
    }
}
