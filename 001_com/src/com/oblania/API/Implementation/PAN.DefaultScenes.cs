/*
 * Seeds a PAN with template scene states and links virtual keypad buttons to scenes and master
 * groups, and also passes group and zone queries through to the sync service.
 * CreateDefaultScenesAsync builds preset and white-point scene-state entities in memory, turns
 * each into a SceneState through ObjectFactory, and saves them one after another. Initialize reads
 * scenes from the PAN's ObjectRepository and keypads through GetVirtualKeypadAsync, then saves
 * each button's scene link and, where one is set, the scene's master group. The four query methods
 * await the matching _syncService call and return its string unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities;

namespace com.oblania.API.Implementation
{
    internal partial class PAN : BaseObject<PANEntity>, IPAN
    {
        /// <summary>
        /// Every entity gets the given PANId and IsTemplate = true, so the results are templates
        /// tied to that PAN. If a save throws or the token is cancelled, scene states already saved
        /// stay saved and the rest are never created.
        /// </summary>
        private async Task CreateDefaultScenesAsync(Guid PANId, CancellationToken token = default(CancellationToken))
        {
            // The cast throws InvalidCastException if _syncService does not implement
            // IGroupsProvider, before any entity is built.
            var repo = new SyncObjectRepository((IGroupsProvider)_syncService); // don't want to get into a recursive negative space here.
            List<SceneStateEntity> scenestateEntities = new List<SceneStateEntity>();

            #region Presets
            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "Off",
                Brightness = 65535,
                Description = "Turns the light on gradually over several seconds",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new string[] {"Presets"},
                IsTemplate = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "On",
                Brightness = 65535,
                Description = "Turns the light on gradually over several seconds",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new string[] { "Presets" },
                IsTemplate = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "Turn On",
                Brightness = 65535,
                Description = "Turns the light on gradually over several seconds",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new string[] { "Presets" },
                IsTemplate = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "Demo Cycle 1",
                Brightness = 65535,
                Description = "Turns the light on gradually over several seconds",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new string[] { "Presets" },
                IsTemplate = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "Demo Cycle 2",
                Brightness = 65535,
                Description = "Turns the light on gradually over several seconds",
                Type = typeof(DynamicLampSceneState).Name,
                CategoryTags = new string[] { "Presets" },
                IsTemplate = true
            });
            #endregion

            #region Whites
            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 2400K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 24000,
                CCT = 2400,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 2700K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 24000,
                CCT = 2700,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 3000K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 48000,
                CCT = 3000,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true
            });

            // The only white with a nonzero Duv (-0.010), so the loop below does not recompute its
            // chromaticity from CCT.
            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 3500K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 48000,
                CCT = 3500,
                Duv = -0.010,
                Vibrancy = 32767,
                PowerOn = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 4100K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 65535,
                CCT = 4100,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true
            });

            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "CCT 5000K",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 65535,
                CCT = 5000,
                Duv = 0.0,
                Vibrancy = 32767,
                PowerOn = true
            });

            // Gives a colour point directly as x = 0.60, y = 0.30 and leaves CCT at its initial
            // value, so the CCT-based recompute below applies only if that value is nonzero.
            scenestateEntities.Add(new SceneStateEntity()
            {
                PANId = PANId,
                Name = "White Demo Saturation",
                Description = "Static LampSceneState for the specified white point",
                Type = typeof(StaticLampSceneState).Name,
                CategoryTags = new string[] { "Whites" },
                IsTemplate = true,
                Brightness = 65535,
                xChromaticity = 0.60,
                yChromaticity = 0.30,
                Vibrancy = 32767,
                PowerOn = true
            });

            #endregion


            // Saves run in list order, and each save is awaited before the next object is built.
            foreach (var ss in scenestateEntities)
            {
                // The factory chooses the concrete SceneState from the entity, so the Type name
                // set above decides whether the cast on the next line succeeds.
                var newss = ObjectFactory.CreateObject<SceneState>(ss, repo);
                var ll = newss as StaticLampSceneState;
                // The recompute happens only for static lamp states with zero Duv and a nonzero
                // CCT. For example, "CCT 2700K" (Duv 0.0) is recomputed from 2700, but "CCT 3500K"
                // (Duv -0.010) keeps its values.
                if(ll != null && ll.Duv == 0 && ll.CCT != 0)
                {
                    ll.UpdateChromaticityFromCCT();
                }
                await newss.SaveAsync(token);
            }
        }

        /// <summary>
        /// The token is default and cannot be cancelled, so the loops run until every button is
        /// handled or a call throws.
        /// </summary>
        internal async Task Initialize(IEnumerable<VirtualKeypadInfo> keypads)
        {
            var token = default(CancellationToken);

            var repo = ObjectRepository.GetInstance(PANId);

            foreach (var info in keypads)
            {
                // Each VirtualKeypadInfo is matched by name to a keypad. Its Buttons are then
                // looked up one by one through that keypad's KeypadProvider.
                var keypad = await GetVirtualKeypadAsync(info.Name, token);

                foreach (var button in info.Buttons)
                {
                    // The lambda on the scene lookup captures this local.
                    var theButton = button;
                    var buttonKeypad = await keypad.KeypadProvider.GetKeypadAsync(button.Name, null, token);
                    // Only the first button of the keypad returned for this button name is bound.
                    var keypadButton = buttonKeypad.Buttons.FirstOrDefault();
                    // The scene is matched by SceneAddress among repository items. If several
                    // match, the first one wins. If none match, the button is left unchanged and
                    // the master-group step is skipped.
                    var scene = repo.GetItems<Scene>(x => x.SceneAddress == theButton.SceneAddress).FirstOrDefault();
                    if (scene == null)
                        continue;

                    // The button is saved with its scene before the group checks, so the scene
                    // link is kept even when no master group is found.
                    keypadButton.Scene = scene;
                    await keypadButton.SaveAsync(token);

                    // A MasterGroupAddress of 0 marks a button with no master group, and the scene
                    // is left as it was.
                    if (button.MasterGroupAddress == 0)
                        continue;

                    // The group is found by address in this PAN's Groups. If no group matches, the
                    // scene keeps its existing MasterGroupId.
                    var itemGroup = Groups.FirstOrDefault(g => g.Address == button.MasterGroupAddress);
                    if (itemGroup == null)
                        continue;

                    scene.MasterGroupId = itemGroup.Id;
                    await scene.SaveAsync(token);
                }
            }
        }

        public async Task<string> GetGroupParameterAsync(int logical, int buttonNum, bool longPress = false, CancellationToken token = default(CancellationToken))
        {
            // The logical number, button number and long-press flag are passed through unchanged.
            // The string returned is whatever the sync service gives back.
            return await _syncService.GetGroupParameterAsync(logical, buttonNum, longPress, token);
        }

        public async Task<string> GetGroupColorAsync(int logical, CancellationToken token = default(CancellationToken))
        {
            return await _syncService.GetGroupColorAsync(logical, token);
        }

        public async Task<string> GetZoneParameterAsync(int logical, bool isLinear, int channel, int subchannel, CancellationToken token = default(CancellationToken))
        {
            return await _syncService.GetZoneParameterAsync(logical, isLinear, channel, subchannel, token);
        }

        public async Task<string> GetGroupLightCategoryAsync(int logical, CancellationToken token = default(CancellationToken))
        {
            return await _syncService.GetGroupLightCategoryAsync(logical, token);
        }
    }


}
