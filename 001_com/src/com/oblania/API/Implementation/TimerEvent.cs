using com.oblania.API.Implementation.Entities;
using Oblania.Projects2;
using ComTypes = Oblania.Projects2;

namespace com.oblania.API.Implementation
{
    /// <summary>
    ///   An <see cref="ITimerEvent">event triggered by the system clock</see>.
    /// </summary>
    /// <seealso cref="Event" />
    internal class TimerEvent : Event, ITimerEvent
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="TimerEvent">timer event</see> class.
        /// </summary>
        /// <param name="entity">The underlying entity.</param>
        /// <param name="syncService">The sync service.</param>
        public TimerEvent(EventEntity entity, ISyncService<Event> syncService)
            : base(entity, syncService)
        {
        }

        #endregion
    }
}
