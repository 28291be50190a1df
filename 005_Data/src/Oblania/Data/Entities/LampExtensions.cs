using System.Collections.Generic;
using System.Linq;

namespace Oblania.Data.Entities
{
    public static class LampExtensions
    {
        /// <summary>
        /// Returns whatever groups were collected before any exception. The result may be empty or
        /// partial, but never null.
        /// </summary>
        public static HashSet<Group> GetMemberGroups(this Lamp l)
        {
            var hs = new HashSet<Group>();
            try
            {
                //From the selected emitters, build a HashSet of Groups of which the Lamp is a member
                //Unity doesn't support the full Linq.SelectMany method (it's missing the two parameter selector)
                //so, we have to do it manually
                foreach (var e in l.Emitters.SelectMany(qg => qg.Groups.Where(qh => !hs.Contains(qh))))
                {
                    hs.Add(e);
                }
            }
            catch
            {
                //Swallow exceptions related to SceneGroup loader
                ;
            }

            return hs;
        }
    }
}
