/*
 * Builds a residential location template and copies template content into concrete locations.
 * CreateResidential assembles a template Location with eleven lighting scenes and one fan scene,
 * then serializes it through the persistence service. The Location extension methods run the other
 * direction: RecreateAssignGroups makes a new group and, when the location has a template, copies
 * the template's root group, scenes, time triggers and, for one compatibility type, keypads. Each
 * copy is built against the target location, linked to its template object or id, and then filled
 * by CopyFromTemplate.
 */
using Oblania.Data.Entities;
using Oblania.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;


public static class LocationTemplates
{
    /// <summary>
    /// Looks up a scene by exact, case-sensitive name; with duplicate names the first one
    /// enumerated wins. On a miss it builds a Scene against l and gives it the location's next
    /// scene id, so callers get a usable identifier either way.
    /// </summary>
    private static Scene FirstOrCreateScene(string nm, Location l)
    {
        var scene = l.Scenes.FirstOrDefault(s => s.Name == nm);
        if (scene == null)
        {
            scene = new Scene(l) { Name = nm };
            scene.LogicalIdentifier = l.GetNextSceneId();
        }

        return scene;
    }

    /// <summary>
    /// Copies every Normal scene of the template location into l; other scene types are skipped. If
    /// Template is null or not a Location, the cast yields null and nothing happens.
    /// </summary>
    public static void AssignDefaultScenes(this Location l)
    {
        var template = l.Template as Location;
        if (template != null)
        {
            foreach (var scene in template.Scenes.Where(s => s.SceneType == Scene.SceneTypes.Normal))
            {
                var sceneCopy = new Scene(l);
                // Each copy takes a fresh id from l rather than the template's id. TemplateId
                // links it back to the source scene, and CopyFromTemplate must come after that
                // assignment.
                sceneCopy.LogicalIdentifier = l.GetNextSceneId();
                sceneCopy.TemplateId = scene.Id;
                sceneCopy.CopyFromTemplate();
            }
        }
    }

    /// <summary>
    /// Copies every time trigger of the template location into l. Unlike the scene copy, the
    /// template is linked here by object reference rather than by id, and no identifier is
    /// assigned.
    /// </summary>
    public static void AssignDefaultTimeTriggers(this Location l)
    {
        var template = l.Template as Location;
        if (template != null)
        {
            foreach (var t in template.TimeTriggerEntries)
            {
                var tCopy = new TimeTriggerEntry(l);
                tCopy.Template = t;
                tCopy.CopyFromTemplate();
            }
        }
    }


    /// <summary>
    /// Each Scene and SceneState is constructed with l passed in, and the method keeps no other
    /// handle on them, so s is simply reused for the next scene. Descriptors label each state:
    /// "residential" for the base state, plus "task" or "accent" for the extra states that most
    /// scenes carry.
    /// </summary>
    public static void CreateResidential(IPersistenceService p)
    {

        var l = new Location()
        {
            Title = "Residential",
            IsTemplate = true
        };

        // DefaultButtonNames pairs a numbered slot name with the scene's own name; later scenes
        // add aliases. For example, Away also answers to "Nightlight" and "Night Light".
        var s = new Scene(l) { Name = "On" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 1", "On" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.437d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity = 100d, IsOn = true, IsEnabled = true
            }
        });

        // Every state here sets WhiteSpectrum to 75.0, the same value ColorPreset produces from
        // its default whitespec of 25 (100 - 25 = 75). States with Intensity 0 set IsOn false
        // explicitly.
        s = new Scene(l) { Name = "Energize" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 2", "Energize" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity = 100d, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity = 0d, IsOn = false, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity = 70d, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Relax" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 3", "Relax" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                // The Relax base and accent states attach DefaultXenonContent, whose XValue and
                // YValue (0.477, 0.414) match the chromaticity set on these states.
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.477d, ChromaticityY = 0.414d, WhiteSpectrum = 75.0d, Content = DefaultXenonContent,Intensity=60, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity = 0d, IsOn = false, IsEnabled = true

            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.477d, ChromaticityY = 0.414d, WhiteSpectrum = 75.0d, Content = DefaultXenonContent,Intensity=40, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Away" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 4", "Away", "Nightlight", "Night Light" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.598d, ChromaticityY = 0.386d, WhiteSpectrum = 75.0d, Intensity=1, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.598d, ChromaticityY = 0.386d, WhiteSpectrum = 75.0d, Intensity = 0d, IsOn = false, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.598d, ChromaticityY = 0.386d, WhiteSpectrum = 75.0d, Intensity = 0d, IsOn = false, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Media" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 5", "Media", "TV", "Movie" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.561d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity=15, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.598d, ChromaticityY = 0.386d, WhiteSpectrum = 75.0d, Intensity=0, IsOn=false, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.561d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity=1, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Candlelight" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 6", "Candlelight" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.573d, ChromaticityY = 0.499d, WhiteSpectrum = 75.0d, Intensity=5, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.506d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=70, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.573d, ChromaticityY = 0.499d, WhiteSpectrum = 75.0d, Intensity=20, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Entertain" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 7", "Entertain" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.506d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=50, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.486d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=70, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.506d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=30, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Reading" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 8", "Reading" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.506d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=0, IsOn=false, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.437d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity = 100, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.437d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity = 80, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Vanity" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 9", "Vanity" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity=80, IsOn=true, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","task"},
                ChromaticityX = 0.38d, ChromaticityY = 0.377d, WhiteSpectrum = 75.0d, Intensity=100, IsEnabled = true
            },
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential","accent"},
                ChromaticityX = 0.437d, ChromaticityY = 0.404d, WhiteSpectrum = 75.0d, Intensity=0, IsOn=false, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Daytime" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 10", "Daytime" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.361d, ChromaticityY = 0.364d, WhiteSpectrum = 75.0d, Intensity=100, IsOn=true, IsEnabled = true
            }
        });

        s = new Scene(l) { Name = "Evening" };
        s.DefaultButtonNames = new HashSet<string>() { "Scene 11", "Evening" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"residential"},
                ChromaticityX = 0.506d, ChromaticityY = 0.415d, WhiteSpectrum = 75.0d, Intensity=75, IsOn=true, IsEnabled = true
            }
        });

        // The fan scene sets no chromaticity or intensity. Its single "fan" state drives a contact
        // closure through AnalogOutputValue instead.
        s = new Scene(l) { Name = "Fan" };
        s.DefaultButtonNames = new HashSet<string>() { "Fan" };
        s.SceneStates = new HashSet<SceneState>(new[]{
            new SceneState(l){
                Descriptors = new HashSet<string>(){"fan"},
                IsOn=true,
                AnalogOutputValue = new AnalogOutputValue(){ ContactClosureState = ContactClosureStates.Closure},
                IsEnabled = true
            }
        });


        // Writes the finished template location through the persistence service to a fixed file
        // path. The meaning of the final true argument is left to the service.
        p.SerializeToJsonFile(@"C:\Users\builder\residential_template.dat", l, true);

    }

    private static string DAY = "All";
    private static string GROUP = "Natural";
    private static string SERIES = "Default Natural Show";
    /// <summary>
    /// This is a static field, so it is initialized before any static method of the class runs,
    /// even though it is declared after CreateResidential.
    /// </summary>
    private static LightContent DefaultXenonContent = new LightContent()
    {
        Title = "Default Xenon",
        ContentType = LightContent.ContentTypes.CompoundCommand,
        XValue = 0.477,
        YValue = 0.414,
        Content =
            "000100010001012c03200546071c07fa07fc07ff07ffffff0020003000960310122a4eae7e647fff7fff001900190019007200ea02d708991c4c7fff7fffffff25ae2505242d2357220420d31ea71e8418f6199419b51a3f1a511aab1a751a7d",
        Intensity = 100
    };
    /// <summary>
    /// Holds a named colour point with an intensity, a white-spectrum value and a fade time.
    /// </summary>
    private struct ColorPreset
    {
        public string Name;
        public bool Enabled;
        public double X;
        public double Y;
        public double Intensity;
        public double WhiteSpectrum;
        public float FadeTime;

        public ColorPreset(string name, double x, double y, bool chromaticity = true, double intensity = 100.0, double whitespec = 25.0, float whitespectimemins = 1.0f)
        {
            this.Name = name;
            // Enabled is taken from the chromaticity parameter, and FadeTime from
            // whitespectimemins.
            this.Enabled = chromaticity;
            this.X = x;
            this.Y = y;
            this.Intensity = intensity;
            // The stored white spectrum is the complement of the argument. For example, the
            // default 25.0 is stored as 75.0, and an argument of 100 would be stored as 0.
            this.WhiteSpectrum = 100.0 - whitespec;
            this.FadeTime = whitespectimemins;
        }
    }

    /// <summary>
    /// Each preset keeps the default intensity of 100 except Entertain, which sets 70. The
    /// "Energize", "On", "Relax" and "Entertain" coordinates match the chromaticity used by the
    /// scenes of the same names.
    /// </summary>
    private static List<ColorPreset> _colorPresets = new List<ColorPreset>()
    {
        new ColorPreset("Daytime", 0.345, 0.352),
        new ColorPreset("Energize", 0.38, 0.377),
        new ColorPreset("On", 0.437, 0.404),
        new ColorPreset("Relax", 0.477, 0.414),
        new ColorPreset("Entertain", 0.506, 0.415, intensity:70),
        new ColorPreset("Blue", 0.132, 0.053),
        new ColorPreset("Orange", 0.581, 0.383),
        new ColorPreset("Yellow", 0.417, 0.489),
        new ColorPreset("Purple", 0.373, 0.14),
        new ColorPreset("Lime", 0.266, 0.627),
        new ColorPreset("Red", 0.72, 0.26)
    };

    /// <summary>
    /// The group is created before the template check, so l always gains one new group. Without a
    /// template, that group only receives the location's installation type as a descriptor.
    /// </summary>
    public static void RecreateAssignGroups(this Location l)
    {
        var g = l.CreateNewGroup();
        if (l.Template != null)
        {
            var t = (l.Template as Location).RootGroup;
            // If the template has no root group, the new group stays empty, and no scenes,
            // triggers or keypads are copied.
            if (t != null)
            {
                g.Template = t;
                g.CopyFromTemplate();
                // The root group is copied before the scenes and time triggers, and keypads are
                // copied last.
                l.AssignDefaultScenes();
                l.AssignDefaultTimeTriggers();

                // Keypads are copied only when the location is multipan capable and its
                // compatibility type is GlobalCache. Otherwise the template's keypads are skipped.
                if (l.IsMultipanCapable && l.CompatibilityType == LocationMetaData.CompatibilityTypes.GlobalCache)
                {
                    foreach (var p in t.Keypads)
                    {
                        // The new keypad is sized by the number of Scene-type buttons on its
                        // template keypad. For example, a template keypad with four scene buttons
                        // and two other buttons passes 4. The keypad is placed in the new group g
                        // and keeps the template's name.
                        var p2 = new Keypad(l, true, p.Buttons.Where(b => b.ButtonType == EnumKeypadButtonType.Scene).Count()) { OrganizationalGroup = g, Template = p, Name = p.Name };
                        p2.CopyFromTemplate();
                    }
                }
            }
        }
        else
            g.AddDescriptor(l.InstallationType);
    }
}
