/*
 * Sets up a PAN by creating a fixed set of template scene states, then two master groups with
 * child groups, then touchpad scenes tied to those groups. roccrqmgvu first saves every template
 * and keeps the neutral-white one. Each child group and each touchpad scene then points at that
 * template. It ends by calling SatelliteCloudDevice.inmianckxt through roccrqmgvs and once more
 * directly. qjowzsauvxc imports scene states from JSON into the same PAN. It queues each state
 * with one mgucsencjx instance and syncs them all in a single call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities;
using Oblania.Types;
using Newtonsoft.Json;

namespace com.oblania.API.Implementation
{
    internal partial class PAN : BaseObject<PANEntity>, tlqtfpqydb, tlqtfpqyat, tlqtfpqyas, INotifyPropertyChanged, IIdentifiable
    {
        /// <summary>
        /// Initializes the PAN, creates necessary groups and scene templates
        /// </summary>
        public async Task roccrqmgvu(CancellationToken token = new CancellationToken())
        {
            // One mgucsencjx built from _syncService is passed to every CreateObject call below,
            // so all templates share it.
            var sceneState = new mgucsencjx((mgucsencjg)_syncService);
            var sceneStates = new List<SceneState>();
            SceneState created;

            // The first two templates are DynamicLampSceneState at full brightness 65535 and share
            // one category tag; created is not set for them.
            sceneStates.Add(ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = "a_pairing_test",
                Brightness = 65535,
                Description = "test",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13674) },
                IsTemplate = true,
            }, sceneState));

            sceneStates.Add(ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = "a_vendor_pairing_scene",
                Brightness = 65535,
                Description = "test",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13674) },
                IsTemplate = true,
            }, sceneState));

            // Assigning created inside Add lets the next statement adjust the object that was just
            // added.
            sceneStates.Add(created = ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = ItemNames.WarmWhiteStateTemplate,
                Description = Strings.WarmWhiteStateTemplateDesc,
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13724) },
                IsTemplate = true,
                Brightness = 48000,
                CCT = 2700,
                Duv = -0.01,
                Vibrancy = 32767,
                PowerOn = true,
            }, sceneState));
            // wqaostdtim is set after creation to the same value as the entity's CCT, 2700.
            created.wqaostdtim = 2700;

            sceneStates.Add(created = ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = ItemNames.NeutralWhiteStateTemplate,
                Description = Strings.NeutralWhiteStateTemplateDesc,
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13756) },
                IsTemplate = true,
                Brightness = 65535,
                CCT = 3500,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true,
            }, sceneState));
            created.wqaostdtim = 3500;
            // neutralWhite must be captured here, because created is reassigned for the cool-white
            // and color templates. It is used later for each child group and each scene.
            var neutralWhite = created;

            sceneStates.Add(created = ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = ItemNames.CoolWhiteStateTemplate,
                Description = Strings.CoolWhiteStateTemplateDesc,
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13764) },
                IsTemplate = true,
                Brightness = 65535,
                CCT = 6500,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true,
            }, sceneState));
            created.wqaostdtim = 6500;

            // The color template gives xChromaticity/yChromaticity instead of CCT, yet its
            // wqaostdtim is still set to 6500 below.
            sceneStates.Add(created = ObjectFactory.CreateObject<SceneState>(new SceneStateEntity
            {
                PANId = PANId,
                Name = ItemNames.ColorStateTemplate,
                Description = Strings.ColorStateTemplateDesc,
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new[] { mgucsenckh.tltxtsnygx(13779) },
                IsTemplate = true,
                Brightness = 65535,
                xChromaticity = 0.60,
                yChromaticity = 0.30,
                Vibrancy = 32767,
                PowerOn = true,
            }, sceneState));
            created.wqaostdtim = 6500;

            // Templates are saved one at a time, in insertion order, before any group or scene
            // refers to neutralWhite.
            foreach (var state in sceneStates)
            {
                await state.roccrqmgvr(token);
            }

            // Each key names a master group and maps to its child item names: nine under the first
            // key and seven under the second.
            var groupItems = new Dictionary<string, string[]>();
            groupItems[mgucsenckh.tltxtsnygx(13797)] = new[]
            {
                mgucsenckh.tltxtsnygx(13599),
                mgucsenckh.tltxtsnygx(13821),
                mgucsenckh.tltxtsnygx(13812),
                mgucsenckh.tltxtsnygx(13317),
                mgucsenckh.tltxtsnygx(13340),
                mgucsenckh.tltxtsnygx(13334),
                mgucsenckh.tltxtsnygx(13614),
                mgucsenckh.tltxtsnygx(13355),
                mgucsenckh.tltxtsnygx(13347)
            };
            groupItems[mgucsenckh.tltxtsnygx(13369)] = new[]
            {
                mgucsenckh.tltxtsnygx(13389),
                mgucsenckh.tltxtsnygx(13599),
                mgucsenckh.tltxtsnygx(13376),
                mgucsenckh.tltxtsnygx(13407),
                mgucsenckh.tltxtsnygx(13392),
                mgucsenckh.tltxtsnygx(13355),
                mgucsenckh.tltxtsnygx(13347)
            };

            // Keys must match groupItems, because the loop below reads sceneTags[groupEntry.Key];
            // a missing key throws KeyNotFoundException.
            var sceneTags = new Dictionary<string, string[]>();
            sceneTags[mgucsenckh.tltxtsnygx(13797)] = new[]
            {
                mgucsenckh.tltxtsnygx(13413),
                mgucsenckh.tltxtsnygx(13437),
                mgucsenckh.tltxtsnygx(13724),
                mgucsenckh.tltxtsnygx(13428),
                mgucsenckh.tltxtsnygx(13426)
            };
            sceneTags[mgucsenckh.tltxtsnygx(13369)] = new[]
            {
                mgucsenckh.tltxtsnygx(13724),
                mgucsenckh.tltxtsnygx(13756),
                mgucsenckh.tltxtsnygx(13428),
                mgucsenckh.tltxtsnygx(13446),
                mgucsenckh.tltxtsnygx(13426)
            };

            var groups = new Dictionary<string, tlqtfpqych>();
            foreach (var groupEntry in groupItems)
            {
                // The result must be a Group; as yields null otherwise and the next line would
                // throw.
                var masterGroup = await fnexahjwnm(groupEntry.Key, null, token) as Group;
                masterGroup.sbqkphhxkz = false;
                // Stored so that the master's dfmgfyeunn can be read later when scenes are
                // assigned to it.
                groups[groupEntry.Key] = masterGroup;
                // The master is saved before its children are created with it as parent.
                await masterGroup.roccrqmgvr(token);
                Group firstGroup = null;

                foreach (var itemName in groupEntry.Value)
                {
                    var group = await fnexahjwnm(itemName, masterGroup, token) as Group;
                    // Keeps the first child in array order, for example the item for
                    // tltxtsnygx(13599) under the first key. It stays null only if the array is
                    // empty.
                    firstGroup = firstGroup ?? group;
                    group.sbqkphhxlg = neutralWhite;
                    await group.roccrqmgvr(token);
                }

                // One touchpad is looked up per master group key.
                var touchpad = await fnexahjwny(groupEntry.Key, token) as VirtualTouchpad;

                foreach (var tag in sceneTags[groupEntry.Key])
                {
                    // Each tag yields a result whose first owflobllbw entry carries the scene.
                    // First throws InvalidOperationException if that sequence is empty.
                    var result = await touchpad.bpbradnwkf.aigsendvlp(tag, (tlqtfpqybf)null, token);
                    var scene = ((tlqtfpqycj)result).owflobllbw.First().yywpranghu as Scene;
                    // MasterGroupId is set before the save, so the stored scene carries the master
                    // group's id.
                    scene.MasterGroupId = ((tlqtfpqyas)groups[groupEntry.Key]).dfmgfyeunn;
                    await scene.roccrqmgvr(token);
                    // Runs after the scene is saved and links it to neutralWhite and the first
                    // child group.
                    await scene.qfugqhlwok(neutralWhite, firstGroup, token);
                }
            }

            // roccrqmgvs also calls SatelliteCloudDevice.inmianckxt, so that call runs twice at
            // the end of initialization.
            await roccrqmgvs(token);
            await SatelliteCloudDevice.inmianckxt(token);
        }

        public async Task roccrqmgvs(CancellationToken token = new CancellationToken())
        {
            await SatelliteCloudDevice.inmianckxt(token);
        }

        public async Task<List<tlqtfpqybj>> qjowzsauvxc(string json, CancellationToken token)
        {
            // A fresh mgucsencjx is created on each call and shared by all states in this import.
            var sceneState = new mgucsencjx((mgucsencjg)_syncService);

            // An empty JSON array gives an empty list, and the method then performs only the final
            // sync.
            var entities = JsonConvert.DeserializeObject<List<SceneStateEntity>>(json);
            var states = new List<tlqtfpqybj>();

            foreach (var entity in entities)
            {
                // Any PANId in the JSON is overwritten, so every imported state belongs to this
                // PAN.
                entity.PANId = PANId;
                var state = (SceneState)ObjectFactory.CreateObject<SceneState>(entity, sceneState);
                states.Add(state);
                // Each state is only queued with UpdateItemAsync here; nothing is synced per item.
                await sceneState.UpdateItemAsync(state, token);
            }

            // One sync covers every state queued in the loop, and must come after the loop.
            await sceneState.SyncItemsAsync(token);

            return states;
        }
    }
}
