using System;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using Oblania.Projects2;
using ComTypes = Oblania.Projects2;

namespace com.oblania.API.Implementation
{
    /// <summary>
    ///   An <see cref="Oblania.Projects2.IEvent">event</see>.
    /// </summary>
    /// <seealso cref="TimerEvent" />
    internal class Event : BaseObject<EventEntity>, IEvent
    {
        /// <summary>
        ///   Synchronization service for this <see cref="Event">event</see>.
        /// </summary>
        ISyncService<Event> _syncService;

        /// <summary>
        ///   Initializes a new instance of the <see cref="Event">event</see> class.
        /// </summary>
        /// <param name="entity">The underlying entity.</param>
        /// <param name="syncService">The sync service.</param>
        public Event(EventEntity entity, ISyncService<Event> syncService) : base(entity)
        {
            // The sync service may be replaced later through SetSyncService.
            _syncService = syncService;
        }

        /// <summary>
        ///   Sets the synchronization service for this <see cref="Event">event</see>.
        /// </summary>
        /// <param name="svc">The synchronization service.</param>
        public override void SetSyncService(ISyncService svc)
        {
            // The 'as' cast leaves the field null when the given service is not an
            // ISyncService<Event>. Later StartAsync, RefreshAsync or DeleteAsync calls then fail
            // when they use it.
            _syncService = svc as ISyncService<Event>;
        }

        /// <summary>
        ///   Gets or sets the name for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _entity.Name; }
            set
            {
                _entity.Name = value;
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this <see cref="Event">event</see> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled, otherwise <c>false</c>.</value>
        public bool Enabled
        {
            get { return _entity.Enabled; }
            set
            {
                _entity.Enabled = value;
            }
        }
        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        ///   Gets or sets the start date for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate
        {
            get { return _entity.StartDate; }
            set
            {
                _entity.StartDate = value;
            }
        }

        /// <summary>
        ///   Gets or sets the end date for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The end date.</value>
        public DateTime EndDate
        {
            get { return _entity.EndDate; }
            set
            {
                _entity.EndDate = value;
            }
        }

        /// <summary>
        ///   Gets or sets the repeat mode for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The <see cref="ComTypes.ScheduleRepeatModes">repeat mode</see>.</value>
        public ComTypes.ScheduleRepeatModes RepeatMode
        {
            get { return _entity.RepeatMode; }
            set
            {
                _entity.RepeatMode = value;
            }
        }

        /// <summary>
        ///   Gets or sets the start time mode for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The <see cref="ComTypes.TimeModes">time mode</see>.</value>
        public ComTypes.TimeModes StartTimeMode
        {
            get { return _entity.StartTimeMode; }
            set
            {
                _entity.StartTimeMode = value;
            }
        }

        /// <summary>
        ///   Gets or sets the start time which is used when the <see cref="StartTimeMode">start time mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Normal" />.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime NormalStartTime
        {
            get { return _entity.NormalStartTime; }
            set
            {
                _entity.NormalStartTime = value;
            }
        }

        /// <summary>
        ///   Gets or sets the astronomical time reference which is used when the <see cref="StartTimeMode">start
        ///   time mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical time reference.</value>
        public ComTypes.AstronomicalTimeReferences AstronomicalStartTimeReference
        {
            get { return _entity.AstronomicalStartTimeReference; }
            set
            {
                _entity.AstronomicalStartTimeReference = value;
            }
        }

        /// <summary>
        ///   Gets or sets the time, offset from the <see cref="AstronomicalStartTimeReference">astronomical time
        ///   reference</see> in minutes, which is used when the <see cref="StartTimeMode">start time
        ///   mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical start time offset in minutes.</value>
        public int AstronomicalStartTimeOffsetMinutes
        {
            // The offset is in minutes from the astronomical reference. For example, -30 with a
            // sunset reference means half an hour before sunset.
            get { return _entity.AstronomicalStartTimeOffsetMinutes; }
            set
            {
                _entity.AstronomicalStartTimeOffsetMinutes = value;
            }
        }

        /// <summary>
        ///   Gets or sets the astronomical start time zenith degree, which is used when the <see cref="StartTimeMode">start
        ///   time mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical start time zenith.</value>
        public double AstronomicalStartTimeZenith
        {
            get { return _entity.AstronomicalStartTimeZenith; }
            set
            {
                _entity.AstronomicalStartTimeZenith = value;
            }
        }

        /// <summary>
        ///   Gets or sets the end time mode for this <see cref="Event">event</see>.
        /// </summary>
        /// <value>The <see cref="ComTypes.TimeModes">time mode</see>.</value>
        public ComTypes.TimeModes EndTimeMode
        {
            // The start and end time modes are separate, so an event can start at a clock time and
            // end relative to the sun.
            get { return _entity.EndTimeMode; }
            set
            {
                _entity.EndTimeMode = value;
            }
        }

        /// <summary>
        ///   Gets or sets the end time which is used when the <see cref="EndTimeMode">end time mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Normal" />.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime NormalEndTime
        {
            get { return _entity.NormalEndTime; }
            set
            {
                _entity.NormalEndTime = value;
            }
        }

        /// <summary>
        ///   Gets or sets the astronomical time reference which is used when the <see cref="EndTimeMode">end time
        ///   mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical time reference.</value>
        public ComTypes.AstronomicalTimeReferences AstronomicalEndTimeReference
        {
            get { return _entity.AstronomicalEndTimeReference; }
            set
            {
                _entity.AstronomicalEndTimeReference = value;
            }
        }

        /// <summary>
        ///   Gets or sets the time, offset from the <see cref="AstronomicalEndTimeReference">astronomical time
        ///   reference</see> in minutes, which is used when the <see cref="EndTimeMode">end time
        ///   mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical end time offset in minutes.</value>
        public int AstronomicalEndTimeOffsetMinutes
        {
            get { return _entity.AstronomicalEndTimeOffsetMinutes; }
            set
            {
                _entity.AstronomicalEndTimeOffsetMinutes = value;
            }
        }

        /// <summary>
        ///   Gets or sets the astronomical end time zenith degree, which is used when the <see cref="EndTimeMode">end
        ///   time mode</see> is set to
        ///   <see cref="ComTypes.TimeModes.Astronomical" />.
        /// </summary>
        /// <value>The astronomical end time zenith.</value>
        public double AstronomicalEndTimeZenith
        {
            get { return _entity.AstronomicalEndTimeZenith; }
            set
            {
                _entity.AstronomicalEndTimeZenith = value;
            }
        }

        /// <summary>
        ///   Gets or sets the scene to be applied when the start time is reached.
        /// </summary>
        /// <value>The <see cref="Scene">scene</see>.</value>
        public ComTypes.IScene StartScene
        {
            // Looks the scene up on each read, in the repository for this object's PANId. Only the
            // scene id is stored on the entity.
            get { return ObjectRepository.GetInstance(PANId).GetItem<Scene>(_entity.StartSceneId); }
            set
            {
                // Stores only the id; the scene object is not kept. The value must not be null,
                // because value.Id is read.
                _entity.StartSceneId = value.Id;
            }
        }

        /// <summary>
        ///   Gets or sets the scene to be applied when the end time is reached.
        /// </summary>
        /// <value>The <see cref="Scene">scene</see>.</value>
        public ComTypes.IScene EndScene
        {
            // Looks the scene up on each read, in the repository for this object's PANId.
            get { return ObjectRepository.GetInstance(PANId).GetItem<Scene>(_entity.EndSceneId); }
            set
            {
                // Null clears the end scene by storing Guid.Empty. The getter then looks up
                // Guid.Empty.
                _entity.EndSceneId = (value != null) ? value.Id : Guid.Empty;
            }
        }

        /// <summary>
        ///   Gets or sets the lighting input fixture which will change the <see cref="ComTypes.IScene">scene</see>
        ///   during an <see cref="Event">event</see>.
        /// </summary>
        /// <value>The lighting input fixture.</value>
        public ComTypes.ILightingInputFixture LightingInputFixture
        {
            // Looks the fixture up as an IOFixture. The 'as' cast gives null when that item is not
            // a lighting input fixture.
            get { return ObjectRepository.GetInstance(PANId).GetItem<IOFixture>(_entity.InputFixtureId) as ComTypes.ILightingInputFixture; }
            set
            {
                // Null clears the fixture by storing Guid.Empty instead of reading value.Id.
                if (value == null)
                {
                    _entity.InputFixtureId = Guid.Empty;
                    return;
                }
                _entity.InputFixtureId = value.Id;
            }
        }

        /// <summary>
        ///   Gets or sets the fade time in seconds.
        /// </summary>
        /// <value>The fade time in seconds.</value>
        public int FadeTimeSeconds
        {
            // Stored as given. This class does not check the range or the sign.
            get { return _entity.FadeTimeSeconds; }
            set { _entity.FadeTimeSeconds = value; }
        }

        /// <summary>
        ///   Gets or sets the duration in seconds before <see cref="EndScene">ending</see> the
        ///   <see cref="Event">event</see> after it has been started.
        /// </summary>
        /// <value
        ///   >The duration time in seconds before changing to <see cref="EndScene">ending</see> after the
        ///   <see cref="Event">event</see> has been
        ///   <see cref="StartAsync(CancellationToken)">started</see>.</value>
        public int DurationSeconds
        {
            // Counted in seconds from the start of the event until the end scene applies. For
            // example, 3600 switches to the end scene one hour after starting.
            get { return _entity.DurationSeconds; }
            set { _entity.DurationSeconds = value; }
        }

        /// <summary>
        /// Starting an event pushes the current entity state to the sync service as an update.
        /// Property setters only change the local entity, so edits take effect here.
        /// </summary>
        public async Task StartAsync(CancellationToken token)
        {
            // Checks for cancellation first, so a cancelled token never reaches the service.
            token.ThrowIfCancellationRequested();
            await _syncService.UpdateItemAsync(this, token);
        }

        /// <summary>
        /// Asks the sync service to refresh this event. The token is checked before the call.
        /// </summary>
        public async Task RefreshAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.RefreshItemAsync(this, token);
        }

        /// <summary>
        /// Asks the sync service to delete this event. The local object stays usable as a plain
        /// value afterwards.
        /// </summary>
        public async Task DeleteAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            await _syncService.DeleteItemAsync(this, token);
        }
    }
}
