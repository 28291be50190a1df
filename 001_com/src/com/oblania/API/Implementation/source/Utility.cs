/*
 * Derives the next free scene content id and device logical number for a PAN from the items in its
 * object repository.
 */
using System;
using System.Linq;
using com.oblania.API.Implementation.Entities;
using Oblania.Types;

namespace com.oblania.API.Implementation.source
{
    internal class Utility
    {
        public static int GetNextSceneContentId(Guid PANId)
        {
            var cache = ObjectRepository.GetInstance(PANId);
            var scenes = cache.GetItems<Scene>(x => true);

            // With no scenes, numbering starts at 0; otherwise it is max + 1, so content ids 0 and
            // 3 give 4.
            if (scenes.Count() == 0)
            {
                return 0;
            }

            return scenes.Max(x => x.ContentId) + 1;
        }

        internal static int GetNextLogical(Guid panID)
        {
            var cache = ObjectRepository.GetInstance(panID);
            // Only provisioned devices count. With none, the result is 1; devices with logical
            // numbers 1 and 5 give 6.
            var devices = cache.GetItems<Device>(x => x.IsProvisioned);

            if (devices.Count() == 0)
            {
                return 1;
            }

            return devices.Max(x => x.Logical) + 1;
        }
    }
}
