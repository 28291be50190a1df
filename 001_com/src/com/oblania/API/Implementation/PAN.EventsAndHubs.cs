/*
 * Creates and deletes the PAN's groups, calendar and timer events, hubs and devices, and switches
 * its stream settings. Most creators build an entity stamped with this PAN's id and a Type string
 * taken from the concrete class name, wrap it with a dispatcher over the shared _syncService, and
 * await roccrqmgvr on the new object before returning it. Groups may then be attached to a parent
 * group. Deletions cast the interface argument to a concrete class and await its DeleteAsync.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;
using com.oblania.API.Implementation.Entities;
using Oblania.API.Utilities;
using Oblania.API.Utilities.Response;
using Oblania.API.Utilities.Sync;
using Oblania.API.Utilities.Http;
using com.oblania.API.Implementation.source;

namespace com.oblania.API.Implementation
{
    internal partial class PAN : BaseObject<Entities.PANEntity>, tlqtfpqydb, tlqtfpqyat, tlqtfpqyas, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Asks the sync service for the group first and builds the Group from the returned data,
        /// so no entity is made locally; a failed status is converted to a group error code and
        /// thrown as tlqtfpqyam.
        /// </summary>
        async Task<tlqtfpqych> tlqtfpqydb.nbwmwvlkdg(string name, tlqtfpqych parentGroup, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var groupStatus = await _syncService.bifcgflcqy(this, name, token);
            if (!groupStatus.quqsnwgjsf)
            {
                throw new tlqtfpqyam(ErrorCodeConverters.N4StatusToGroupErrorCode(groupStatus.quqsnwgjsg));
            }

            // This path uses HubResponseObject.Dispatcher, whereas the overload taking a group id
            // uses Group.Dispatcher.
            var dispatcher = new HubResponseObject.Dispatcher(_syncService);

            var group = new Group(groupStatus.quqsnwgjsh, dispatcher);

            // Registers the group in the repository selected by dfmgfyeunn; the other group
            // overload does not do this.
            ObjectRepository.GetInstance(dfmgfyeunn).AddItem(group);

            // The parent link is made only after the group exists, so a failure here leaves the
            // new group in place.
            if (parentGroup != null)
            {
                await parentGroup.nbwmxhibqj(group, token);
            }

            return group;
        }

        /// <summary>
        /// The caller supplies the group address, and the group is marked deletable by the user.
        /// </summary>
        async Task<tlqtfpqych> tlqtfpqydb.nbwmwvlkdh(string name, int groupId, tlqtfpqych parentGroup, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            var entity = new GroupEntity()
            {
                Name = name,
                Address = groupId,
                PANId = dfmgfyeunn,
                Type = typeof(Group).Name,
                UserCanDelete = true
            };

            var group = new Group(entity, new Group.Dispatcher(_syncService));
            // roccrqmgvr is awaited before the parent link, so the group is created before it is
            // attached.
            await group.roccrqmgvr(token);

            if (parentGroup != null)
            {
                await parentGroup.nbwmxhibqj(group, token);
            }

            return group;
        }

        async Task<tlqtfpqyby> tlqtfpqydb.nbwmwwcshj(string name, CancellationToken token)
        {
            // All three scene and fixture ids start as Guid.Empty. The event starts now and ends
            // 100 years later, with a one-hour normal window, and a 120-second fade.
            var entity = new Entities.EventEntity
            {
                Name = name,
                PANId = PANId,

                //Set default values
                StartSceneId = System.Guid.Empty,
                EndSceneId = System.Guid.Empty,
                InputFixtureId = System.Guid.Empty,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now.AddYears(100),
                RepeatMode = tlqtfpqybz.None,
                StartTimeMode = tlqtfpqyca.Normal,
                NormalStartTime = DateTime.Now,
                AstronomicalStartTimeReference = tlqtfpqycb.Sunrise,
                AstronomicalStartTimeOffsetMinutes = 0,
                AstronomicalStartTimeZenith = 90.833,
                EndTimeMode = tlqtfpqyca.Normal,
                NormalEndTime = DateTime.Now.AddHours(1),
                AstronomicalEndTimeReference = tlqtfpqycb.Sunset,
                AstronomicalEndTimeOffsetMinutes = 0,
                AstronomicalEndTimeZenith = 90.833,
                FadeTimeSeconds = 120,
                Type = typeof(CalendarEvent).Name
            };

            var dispatcher = new Event.Dispatcher(_syncService);
            var newEvent = new CalendarEvent(entity, dispatcher);
            await newEvent.roccrqmgvr(token);

            return newEvent;
        }

        async Task<tlqtfpqybm> tlqtfpqydb.nbwmwwcsif(string name, CancellationToken token)
        {
            // The timer defaults to a 300-second (five-minute) duration and a 120-second fade,
            // with no input fixture.
            var entity = new Entities.EventEntity
            {
                Name = name,
                PANId = PANId,

                //Set default values
                InputFixtureId = System.Guid.Empty,
                DurationSeconds = 300,
                FadeTimeSeconds = 120,
                Type = typeof(TimerEvent).Name
            };

            var dispatcher = new Event.Dispatcher(_syncService);
            var newEvent = new TimerEvent(entity, dispatcher);
            await newEvent.roccrqmgvr(token);

            return newEvent;

        }

        async Task<tlqtfpqyay> tlqtfpqydb.nbwmwvlkcl(string ip, int port, string user, string password, int integrationId, CancellationToken token)
        {
            // The connection credentials are kept on the entity, and the Type string names
            // BelridorHomeworksQSProcessor, not BelridorHub.
            var entity = new Entities.BelridorHubEntity
            {
                IP = ip,
                Port = port,
                User = user,
                Password = password,
                PANId = PANId,
                IntegrationId = integrationId,
                Type = typeof(BelridorHomeworksQSProcessor).Name
            };
            var dispatcher = new BelridorHub.Dispatcher(_syncService);
            var processor = new BelridorHomeworksQSProcessor(entity, dispatcher);
            await processor.roccrqmgvr(token);

            return processor;
        }

        public async Task DeleteHubAsync(tlqtfpqyay hub, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // If hub is not a BelridorHub, the cast yields null and the call throws
            // NullReferenceException.
            await (hub as BelridorHub).DeleteAsync(token);
        }

        /// <summary>
        /// T must have a constructor that takes (BelridorDeviceEntity, BelridorDevice.Dispatcher) and
        /// must implement both device interfaces. Otherwise the activation or the casts fail at
        /// runtime.
        /// </summary>
        async Task<tlqtfpqyax> tlqtfpqydb.nbwmwwcshb<T>(System.Guid hubGuid, int integrationId, int virtualKpLogical, bool enableMb, int parentIntegrationId, CancellationToken token)
        {
            var entity = new Entities.BelridorDeviceEntity
            {
                PANId = PANId,
                IntegrationId = integrationId,
                HubGUID = hubGuid,
                VirtualKeypadLogical = virtualKpLogical,
                EnableMbControl = enableMb,
                ParentIntegrationId = parentIntegrationId,
                Type = typeof(T).Name
            };

            var dispatcher = new BelridorDevice.Dispatcher(_syncService);
            // Activator picks the constructor of T that matches the runtime types of the entity
            // and dispatcher arguments.
            var device = (tlqtfpqyax)Activator.CreateInstance(typeof(T), entity, dispatcher);
            // roccrqmgvr is reached through the tlqtfpqyat interface, so T must implement it.
            await ((tlqtfpqyat)device).roccrqmgvr(token);

            return device;
        }

        async Task tlqtfpqydb.mstkfelvt(tlqtfpqybl eventToDelete, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Same cast-then-delete pattern as DeleteHubAsync, applied to events.
            await (eventToDelete as Event).DeleteAsync(token);
        }

        async Task tlqtfpqydb.mstkfelvu(tlqtfpqyaz bridge, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // The second cast selects the DeleteAsync of BaseObject<BelridorHubEntity> for the
            // hub.
            await ((bridge as BelridorHub) as BaseObject<BelridorHubEntity>).DeleteAsync(token);
        }

        async Task tlqtfpqydb.mstkfelvv(tlqtfpqyax dev, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // As for hubs, the cast to BaseObject<BelridorDeviceEntity> selects which DeleteAsync
            // runs.
            await ((dev as BelridorDevice) as BaseObject<BelridorDeviceEntity>).DeleteAsync(token);
        }

        async Task tlqtfpqydb.ugdmjhztjq(CancellationToken token)
        {
            // Resets the stream to non-production on port 23 with empty credentials. The fields
            // are set before the two awaited calls, so both of them see the new values.
            _isProductionStream = false;
            _streamPort = 23;
            _streamUser = "";
            _streamPassword = "";
            await roccrqmgvr(token);

            await roccrqmgvs(token);
        }

        async Task tlqtfpqydb.ugdmjhztjg(int port, string user, string password, CancellationToken token)
        {
            // The production variant stores the caller's port and credentials, then makes the same
            // two calls in the same order.
            _isProductionStream = true;
            _streamPort = port;
            _streamUser = user;
            _streamPassword = password;
            await roccrqmgvr(token);

            await roccrqmgvs(token);
        }
    }
}
