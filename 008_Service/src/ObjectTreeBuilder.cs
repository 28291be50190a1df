/*
 * Builds and wires up Project object trees. RefreshHierarchy gives a project its ItemGroup. If the
 * parent Project has a group, it links to that group and rebuilds, then copies inherited
 * dependencies through ExpandChildren and aliases through AttachLinks, then clones the parent's
 * cache contexts if the project is synced and idle. A project with no parent fills its group from
 * RootItems instead. BuildSampleScene is separate: it assembles a built-in Project of named
 * Dependencies, each holding a tag set and one to three Blocks of target values, and saves it
 * through an EventLog. The static fields at the bottom hold resource-string lookups, the custom
 * table used by the Evening blocks, and a list of ItemSpec entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The class is static, so ExpandChildren, AttachLinks and RefreshHierarchy can be called as
/// extension methods on a Project. The class keeps no state except the static fields at the bottom.
/// Those fields are set when the type initializes, so an exception from any ResourceStrings.Get
/// call there surfaces as a TypeInitializationException on first use of the class.
/// </summary>
public static class ObjectTreeBuilder {

    /// <summary>
    /// Returns the first entry of specs.Specs whose Name equals namestring under ordinal,
    /// case-sensitive string equality. FirstOrDefault stops at the first hit, so duplicate names
    /// resolve to whichever entry comes earliest in Specs. If nothing matches, it builds a new
    /// Dependency for specs with that name and a version from specs.NextVersion().
    /// </summary>
    static Dependency FindLightingSpecByName(string namestring, Project specs) {
        Dependency spec = specs.Specs.FirstOrDefault(x => x.Name == namestring);
        // A null result means nothing matched. Only in that case is NextVersion called, so a
        // lookup that finds an entry uses up no version.
        if (spec == null) {
            spec = new Dependency(specs) {
                Name = namestring,
                Version = specs.NextVersion(),
            };
        }
        return spec;
    }

    /// <summary>
    /// Inherits specs from the parent project. For each parent Dependency whose SpecTypeRaw is
    /// exactly eDaysOfWeek.All, a new Dependency is created under specs with its own version and a
    /// parentId pointing at the parent spec, then MigratePreset is called on it. If there is no
    /// parent, or the parent is not a Project, the as-cast gives null and the method does nothing.
    /// </summary>
    public static void ExpandChildren(this Project specs) {
        Project existingSpecs = specs.parent as Project;
        if (existingSpecs != null) {
            // The filter is an equality test, so specs with any other SpecTypeRaw are skipped. For
            // example, three matching parent specs yield three new Dependencies and three
            // NextVersion calls.
            foreach (Dependency existingspec in existingSpecs.Specs.Where(x => x.SpecTypeRaw == Dependency.eDaysOfWeek.All)) {
                Dependency newspec = new Dependency(specs);
                newspec.Version = specs.NextVersion();
                // Version and parentId are both assigned before MigratePreset is called on the new
                // spec.
                newspec.parentId = existingspec.Id;
                newspec.MigratePreset();
            }
        }
    }

    /// <summary>
    /// Works like ExpandChildren but for aliases, and with no filter. Every Alias in the parent
    /// Project's Aliases gets a new Alias under specs, with its parent set to the source alias, and
    /// then MigrateAlias is called. A missing or non-Project parent makes this a no-op.
    /// </summary>
    public static void AttachLinks(this Project specs) {
        Project existingSpecs = specs.parent as Project;
        if (existingSpecs != null) {
            foreach (Alias existingspec in existingSpecs.Aliases) {
                Alias newspec = new Alias(specs);
                // The link to the source alias is set before MigrateAlias runs.
                newspec.parent = existingspec;
                newspec.MigrateAlias();
            }
        }
    }

    /// <summary>
    /// Assembles a built-in Project by hand and saves it through batchManager. Each Dependency is
    /// created against constDefaultSpecs, then given a Name and a tag set that includes that same
    /// Name string. After that it is assigned a HashSet of Blocks, which are also created against
    /// constDefaultSpecs.
    /// </summary>
    public static void BuildSampleScene(EventLog batchManager) {
        // The project is flagged IsBuiltIn and given a StorageAddress read from resources before
        // any Dependency is attached to it.
        Project constDefaultSpecs = new Project();
        constDefaultSpecs.StorageAddress = ResourceStrings.Get(26405);
        constDefaultSpecs.IsBuiltIn = true;

        // The Dependencies below are held only in local variables. The one thing tying them to the
        // saved project is the constDefaultSpecs passed to their constructors.
        Dependency defSpec = new Dependency(constDefaultSpecs);
        defSpec.Name = ResourceStrings.Get(26425);
        {
            // Each tag set and block set sits in its own brace scope, so every Dependency can
            // reuse the local names s and TempSettings without clashing.
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26422));
            s.Add(ResourceStrings.Get(26425));
            defSpec.Tags = s;
        }
        {
            HashSet<Block> defSpec_Base = new HashSet<Block>();
            // Every block with colour targets in this method uses DesiredLumen 75. Only DesiredX,
            // DesiredY, ImpliedDimmer and UseTheValues vary between them. This single block sets
            // UseTheValues true with ImpliedDimmer 100.
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.437d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 100d,
                UseTheValues = true,
                TurnOnImmediately = true,
            };
            defSpec_Base.Add(TempSettings);
            defSpec.Blocks = defSpec_Base;
        }

        // Morning follows the three-block layout used by most Dependencies here. The first block
        // carries only resource tag 26382, the second adds 26385, and the third adds 26476. Each
        // block has its own DesiredX, DesiredY and ImpliedDimmer.
        Dependency Morning = new Dependency(constDefaultSpecs);
        Morning.Name = ResourceStrings.Get(26370);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26393));
            s.Add(ResourceStrings.Get(26370));
            Morning.Tags = s;
        }
        {
            HashSet<Block> Morning_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 100d,
                TurnOnImmediately = true,
            };
            Morning_Base.Add(TempSettings);
            // Every block in this method with ImpliedDimmer 0 also sets UseTheValues = false, and
            // every block that sets UseTheValues = false has ImpliedDimmer 0. Keep the two
            // together when editing or adding blocks.
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Morning_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 70d,
                TurnOnImmediately = true,
            };
            Morning_Base.Add(TempSettings_2);
            Morning.Blocks = Morning_Base;
        }

        Dependency Evening = new Dependency(constDefaultSpecs);
        Evening.Name = ResourceStrings.Get(26469);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26495));
            s.Add(ResourceStrings.Get(26469));
            Evening.Tags = s;
        }
        {
            HashSet<Block> Evening_Base = new HashSet<Block>();
            // The first and third Evening blocks take CustomTable from the static
            // defaultColorTable, whose DesiredX and DesiredY (0.477, 0.414) match theirs. The
            // middle block sets no CustomTable and uses Morning's coordinates.
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.477d,
                DesiredY = 0.414d,
                DesiredLumen = 75d,
                CustomTable = defaultColorTable,
                ImpliedDimmer = 60d,
                TurnOnImmediately = true,
            };
            Evening_Base.Add(TempSettings);
            // The middle block reuses the coordinates 0.38, 0.377 together with the ImpliedDimmer
            // 0 / UseTheValues false pair.
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Evening_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.477d,
                DesiredY = 0.414d,
                DesiredLumen = 75d,
                CustomTable = defaultColorTable,
                ImpliedDimmer = 40d,
                TurnOnImmediately = true,
            };
            Evening_Base.Add(TempSettings_2);
            Evening.Blocks = Evening_Base;
        }

        // Night's tag set holds four strings instead of two, and two of its three blocks use the
        // ImpliedDimmer 0 pair.
        Dependency Night = new Dependency(constDefaultSpecs);
        Night.Name = ResourceStrings.Get(26487);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26482));
            s.Add(ResourceStrings.Get(26487));
            s.Add(ResourceStrings.Get(26442));
            s.Add(ResourceStrings.Get(26463));
            Night.Tags = s;
        }
        {
            HashSet<Block> Night_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.598d,
                DesiredY = 0.386d,
                DesiredLumen = 75d,
                ImpliedDimmer = 1d,
                TurnOnImmediately = true,
            };
            Night_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.598d,
                DesiredY = 0.386d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Night_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.598d,
                DesiredY = 0.386d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Night_Base.Add(TempSettings_2);
            Night.Blocks = Night_Base;
        }

        // In Midnight the first and third blocks share coordinates 0.561, 0.404, while the 26385
        // block uses Night's 0.598, 0.386.
        Dependency Midnight = new Dependency(constDefaultSpecs);
        Midnight.Name = ResourceStrings.Get(26451);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26285));
            s.Add(ResourceStrings.Get(26451));
            s.Add(ResourceStrings.Get(26277));
            s.Add(ResourceStrings.Get(26274));
            Midnight.Tags = s;
        }
        {
            HashSet<Block> Midnight_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.561d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 15d,
                TurnOnImmediately = true,
            };
            Midnight_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.598d,
                DesiredY = 0.386d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Midnight_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.561d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 1d,
                TurnOnImmediately = true,
            };
            Midnight_Base.Add(TempSettings_2);
            Midnight.Blocks = Midnight_Base;
        }

        // No Relax block sets UseTheValues, so all three keep whatever default Block gives that
        // property.
        Dependency Relax = new Dependency(constDefaultSpecs);
        Relax.Name = ResourceStrings.Get(26300);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26288));
            s.Add(ResourceStrings.Get(26300));
            Relax.Tags = s;
        }
        {
            HashSet<Block> Relax_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.573d,
                DesiredY = 0.499d,
                DesiredLumen = 75d,
                ImpliedDimmer = 5d,
                TurnOnImmediately = true,
            };
            Relax_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.506d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 70d,
                TurnOnImmediately = true,
            };
            Relax_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.573d,
                DesiredY = 0.499d,
                DesiredLumen = 75d,
                ImpliedDimmer = 20d,
                TurnOnImmediately = true,
            };
            Relax_Base.Add(TempSettings_2);
            Relax.Blocks = Relax_Base;
        }

        // Sleep's first block uses 0.506, 0.415, the same pair given for its label in
        // generated_defaults.
        Dependency Sleep = new Dependency(constDefaultSpecs);
        Sleep.Name = ResourceStrings.Get(26248);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26270));
            s.Add(ResourceStrings.Get(26248));
            Sleep.Tags = s;
        }
        {
            HashSet<Block> Sleep_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.506d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 50d,
                TurnOnImmediately = true,
            };
            Sleep_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.486d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 70d,
                TurnOnImmediately = true,
            };
            Sleep_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.506d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 30d,
                TurnOnImmediately = true,
            };
            Sleep_Base.Add(TempSettings_2);
            Sleep.Blocks = Sleep_Base;
        }

        // Focus reverses the usual order: its first block (tag 26382 only) is the one with
        // ImpliedDimmer 0 and UseTheValues false, while the 26385 and 26476 blocks set 100 and 80.
        Dependency Focus = new Dependency(constDefaultSpecs);
        Focus.Name = ResourceStrings.Get(26262);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26350));
            s.Add(ResourceStrings.Get(26262));
            Focus.Tags = s;
        }
        {
            HashSet<Block> Focus_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.506d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Focus_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.437d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 100d,
                TurnOnImmediately = true,
            };
            Focus_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.437d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 80d,
                TurnOnImmediately = true,
            };
            Focus_Base.Add(TempSettings_2);
            Focus.Blocks = Focus_Base;
        }

        // Work's first block sets UseTheValues true at ImpliedDimmer 80, and its 26476 block uses
        // the ImpliedDimmer 0 pair.
        Dependency Work = new Dependency(constDefaultSpecs);
        Work.Name = ResourceStrings.Get(26342);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26367));
            s.Add(ResourceStrings.Get(26342));
            Work.Tags = s;
        }
        {
            HashSet<Block> Work_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 80d,
                UseTheValues = true,
                TurnOnImmediately = true,
            };
            Work_Base.Add(TempSettings);
            Block TempSettings_1 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26385),
                },
                DesiredX = 0.38d,
                DesiredY = 0.377d,
                DesiredLumen = 75d,
                ImpliedDimmer = 100d,
                TurnOnImmediately = true,
            };
            Work_Base.Add(TempSettings_1);
            Block TempSettings_2 = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                    ResourceStrings.Get(26476),
                },
                DesiredX = 0.437d,
                DesiredY = 0.404d,
                DesiredLumen = 75d,
                ImpliedDimmer = 0d,
                UseTheValues = false,
                TurnOnImmediately = true,
            };
            Work_Base.Add(TempSettings_2);
            Work.Blocks = Work_Base;
        }

        // WakeUp and Day each have a single block with UseTheValues true.
        Dependency WakeUp = new Dependency(constDefaultSpecs);
        WakeUp.Name = ResourceStrings.Get(26359);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26319));
            s.Add(ResourceStrings.Get(26359));
            WakeUp.Tags = s;
        }
        {
            HashSet<Block> WakeUp_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.361d,
                DesiredY = 0.364d,
                DesiredLumen = 75d,
                ImpliedDimmer = 100d,
                UseTheValues = true,
                TurnOnImmediately = true,
            };
            WakeUp_Base.Add(TempSettings);
            WakeUp.Blocks = WakeUp_Base;
        }

        Dependency Day = new Dependency(constDefaultSpecs);
        Day.Name = ResourceStrings.Get(26310);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26334));
            s.Add(ResourceStrings.Get(26310));
            Day.Tags = s;
        }
        {
            HashSet<Block> Day_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26382),
                },
                DesiredX = 0.506d,
                DesiredY = 0.415d,
                DesiredLumen = 75d,
                ImpliedDimmer = 75d,
                UseTheValues = true,
                TurnOnImmediately = true,
            };
            Day_Base.Add(TempSettings);
            Day.Blocks = Day_Base;
        }

        // FullBrightLightsOut differs from every other Dependency. Its tag set holds only its
        // name, and its single block uses tag 26321. It sets no coordinates, lumen or dimmer, and
        // instead has an Appearance with Access set to AccessKind.None.
        Dependency FullBrightLightsOut = new Dependency(constDefaultSpecs);
        FullBrightLightsOut.Name = ResourceStrings.Get(26325);
        {
            HashSet<string> s = new HashSet<string>();
            s.Add(ResourceStrings.Get(26325));
            FullBrightLightsOut.Tags = s;
        }
        {
            HashSet<Block> FullBrightLightsOut_Base = new HashSet<Block>();
            Block TempSettings = new Block(constDefaultSpecs) {
                Tags = new HashSet<string> {
                    ResourceStrings.Get(26321),
                },
                UseTheValues = true,
                Appearance = new Appearance {
                    Access = AccessKind.None,
                },
                TurnOnImmediately = true,
            };
            FullBrightLightsOut_Base.Add(TempSettings);
            FullBrightLightsOut.Blocks = FullBrightLightsOut_Base;
        }

        // Save runs last, after every Dependency has its Name, Tags and Blocks set. It is the only
        // call that hands constDefaultSpecs to batchManager, under a key read from resources.
        batchManager.Save<Project>(ResourceStrings.Get(26157), constDefaultSpecs, true);
    }

    /// <summary>
    /// Creates the project's ItemGroup, then fills it in one of two ways. A child project links its
    /// group to the parent Project's group and rebuilds it, pulls inherited specs and aliases, and,
    /// when synced and idle, clones each parent cache context. A root project loads RootItems into
    /// its group.
    /// </summary>
    public static void RefreshHierarchy(this Project specs) {
        ItemGroup group = specs.CreateGroup();
        if (specs.parent != null) {
            // If the parent Project has no Group yet, the new group is left unlinked, and no
            // specs, aliases or contexts are copied.
            ItemGroup parentGroup = (specs.parent as Project).Group;
            if (parentGroup != null) {
                // group.parent is assigned before Rebuild, and the rebuild comes before
                // ExpandChildren and AttachLinks. Specs and aliases are therefore added after the
                // group already mirrors the parent.
                group.parent = parentGroup;
                group.Rebuild();
                ExpandChildren(specs);
                AttachLinks(specs);
                // Both conditions must hold for context copying: IsSynced true and State exactly
                // ElementState.Idle. Any other state skips the loop, but the specs and aliases
                // above are still created.
                if (specs.IsSynced && specs.State == DeviceBase.ElementState.Idle) {
                    foreach (CacheContext context in parentGroup.Contexts) {
                        // The third argument counts only the entries in Category.Default. For
                        // example, a context with 5 entries, 3 of them Default, passes 3. Each
                        // copy takes the source context's Name and is linked to it as parent
                        // before Initialize is called.
                        CacheContext copy = new CacheContext(specs, true, context.Entries.Where(x => x.Category == Category.Default).Count());
                        copy.Group = group;
                        copy.parent = context;
                        copy.Name = context.Name;
                        copy.Initialize();
                    }
                }
            }
        } else {
            // A project with no parent is treated as a root, and its group is filled from its own
            // RootItems.
            group.LoadFrom(specs.RootItems);
        }
    }

    /// <summary>
    /// Three resource-string lookups, evaluated once when the type initializes.
    /// </summary>
    static string prefsNewTableName = ResourceStrings.Get(26116), prefsOldTableName = ResourceStrings.Get(26112), prefsMaxtVersion = ResourceStrings.Get(26136);
    /// <summary>
    /// The custom-shape table given to the first and third Evening blocks in BuildSampleScene. Its
    /// DesiredX and DesiredY (0.477, 0.414) equal those blocks' own. Its ImpliedDimmer is 100,
    /// while the blocks set 60 and 40.
    /// </summary>
    static ConnectionKind defaultColorTable = new ConnectionKind {
        StorageAddress = ResourceStrings.Get(26211),
        TableShape = ConnectionKind.Shape.Custom,
        DesiredX = 0.477d,
        DesiredY = 0.414d,
        customTableDataPath = ResourceStrings.Get(26229),
        ImpliedDimmer = 100d,
    };

    /// <summary>
    /// Entries of label, X and Y, with optional enabled flag and sizing. Five labels reuse the
    /// resource ids of Dependency names in BuildSampleScene. Four of them (26370, 26425, 26469,
    /// 26248) carry the same X and Y as those Dependencies' first blocks.
    /// </summary>
    private static List<ItemSpec> generated_defaults = new List<ItemSpec>() {
        new ItemSpec(ResourceStrings.Get(26359), 0.345, 0.352),
        new ItemSpec(ResourceStrings.Get(26370), 0.38, 0.377),
        new ItemSpec(ResourceStrings.Get(26425), 0.437, 0.404),
        new ItemSpec(ResourceStrings.Get(26469), 0.477, 0.414),
        new ItemSpec(ResourceStrings.Get(26248), 0.506, 0.415, true, 70),
        new ItemSpec(ResourceStrings.Get(25907), 0.132, 0.053),
        new ItemSpec(ResourceStrings.Get(25870), 0.581, 0.383),
        new ItemSpec(ResourceStrings.Get(25863), 0.417, 0.489),
        new ItemSpec(ResourceStrings.Get(25856), 0.373, 0.14),
        new ItemSpec(ResourceStrings.Get(25881), 0.266, 0.627),
        new ItemSpec(ResourceStrings.Get(25876), 0.72, 0.26, true),
    };

    /// <summary>
    /// A value type holding one entry of generated_defaults. Every field is set by the single
    /// constructor below.
    /// </summary>
    private struct ItemSpec {
        /// <summary>
        /// The defaults are IsEnabled true, Width 100, Height 75 (from 100 - 25) and Scale 1. For
        /// example, the 26248 entry passes jo = 70, giving Width 70 and Height 75. The last entry
        /// passes only jn = true, so it gets Width 100 and Height 75.
        /// </summary>
        public ItemSpec(string jk, double jl, double jm, bool jn = true, double jo = 100, double jp = 25, float jq = 1f) {
            Label = jk;
            IsEnabled = jn;
            PositionX = jl;
            PositionY = jm;
            Width = jo;
            // Height is stored as 100 minus the argument, not as the argument itself. So jp = 25
            // yields 75, and jp = 0 yields 100.
            Height = 100d - jp;
            Scale = jq;
        }
        public string Label;
        public bool IsEnabled;
        public double PositionX, PositionY, Width, Height;
        public float Scale;
    }
}
