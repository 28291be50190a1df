/*
 * Reads and writes time-trigger entries with their per-trigger scenes: LoadEntryXml and
 * SaveEntryXml form a matching XML pair, and ImportLegacyEntry builds an entry from a text file of
 * comma-separated lines. Loading and importing both fill an entry passed in by the caller and
 * attach it to the given location. They check scene capacity with the location before adding any
 * trigger, and build each scene with at most one state per group in the groups list. Every new
 * scene takes a fresh identifier from the location. Capacity refusals surface as
 * ProvisioningException, other load or import failures as false, and MessageThrottle separately
 * rate-limits messages by type using one shared tick timestamp.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Collections.Generic;
using Oblania.MockUp.Utilities;
using Oblania.Data.Entities;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Oblania.Controller;
using Oblania.Data.Services.Helpers;
using Controller = Oblania.Controller.Controller;
using ContactClosureLevel = Oblania.Data.Entities.ContactClosureStates;

public static class TimeTriggerEntryXml
{
	/// <summary>
	/// Expects a root TimeTriggerEntry element whose attribute names match what SaveEntryXml
	/// writes. A missing attribute, unknown enum name or unparsable value throws inside the try and
	/// ends as a logged false, but fields and triggers already set on the entry before the failure
	/// stay there.
	/// </summary>
	public static bool LoadEntryXml(string filePath, global::Oblania.Data.Entities.TimeTriggerEntry entry, global::System.Collections.Generic.List<global::Oblania.Data.Entities.Group> groups, global::Oblania.Data.Entities.Location location)
	{
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external resources referenced by the document, such as an external
			// DTD, are not fetched while loading.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(filePath);
			XmlElement xmlElement = xmlDocument.SelectSingleNode("TimeTriggerEntry") as XmlElement;
			if (xmlElement == null)
			{
				throw new NullReferenceException("Entry node null reference exception.");
			}
			entry.Location = location;
			// The new name is checked against every other entry's name at the location; the entry
			// itself is excluded so its own current name cannot count as a clash.
			entry.Name = StringHelpers.CreateAllowedNameFromTemplate(xmlElement.Attributes["Name"].Value, from other in location.TimeTriggerEntries
			where !other.Equals(entry)
			select other.Name, true);
			// Enum.Parse takes the member name, matching the ToString() text SaveEntryXml writes
			// for the type.
			entry.TimeTriggerEntryType = (Controller.TimeTriggerEntryType)Enum.Parse(typeof(Controller.TimeTriggerEntryType), xmlElement.Attributes["TimeTriggerEntryType"].Value);
			entry.RunTime = xmlElement.Attributes["RunTime"].Value;
			// Only DateRange and Monthly carry extra attributes; any other entry type reads
			// nothing beyond RunTime.
			if (entry.TimeTriggerEntryType == Controller.TimeTriggerEntryType.DateRange)
			{
				// This parse and the ToString() in SaveEntryXml both use the current culture for
				// the date text.
				entry.StartDate = DateTime.Parse(xmlElement.Attributes["StartDate"].Value);
				entry.EndDate = DateTime.Parse(xmlElement.Attributes["EndDate"].Value);
			}
			else
			{
				if (entry.TimeTriggerEntryType == Controller.TimeTriggerEntryType.Monthly)
				{
					entry.Monthly = xmlElement.Attributes["Monthly"].Value;
				}
			}
			HashSet<Oblania.Data.Entities.Scene> hashSet = new HashSet<Oblania.Data.Entities.Scene>();
			XmlNodeList xmlNodeList = xmlElement.SelectNodes("TimeTriggers/TimeTrigger");
			if (xmlNodeList == null)
			{
				throw new NullReferenceException("Trigger nodes null reference exception");
			}
			// Capacity is checked once for the whole batch before any trigger is added, counting
			// every TimeTrigger node even if it has no Scene child; on refusal the entry gets no
			// triggers.
			if (!entry.Location.CanAddNewScene(xmlNodeList.Count))
			{
				throw new ProvisioningException();
			}
			Oblania.Data.Entities.TimeTrigger TimeTrigger;
			Oblania.Data.Entities.TimeTriggerType TimeTriggerType;
			XmlNode SceneNode;
			XmlElement SceneElement;
			foreach (XmlElement xmlElement2 in xmlNodeList)
			{
				TimeTrigger = new Oblania.Data.Entities.TimeTrigger(location)
				{
					TimeTriggerEntry = entry
				};
				TimeTriggerType = (Oblania.Data.Entities.TimeTriggerType)Enum.Parse(typeof(Oblania.Data.Entities.TimeTriggerType), xmlElement2.Attributes["TimeTriggerType"].Value);
				TimeTrigger.TimeTriggerType = TimeTriggerType;
				// Each trigger type reads only its own timing attributes; a type other than
				// Manual, Astronomical or Loops reads none.
				if (TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Manual)
				{
					TimeTrigger.ManualTime = xmlElement2.Attributes["ManualTime"].Value;
				}
				else
				{
					if (TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Astronomical)
					{
						TimeTrigger.AstronomicalSetting = (Oblania.Data.Entities.AstronomicalSettingType)Enum.Parse(typeof(Oblania.Data.Entities.AstronomicalSettingType), xmlElement2.Attributes["AstronomicalSetting"].Value);
						TimeTrigger.AstronomicalOffset = xmlElement2.Attributes["AstronomicalOffset"].Value;
					}
					else
					{
						if (TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Loops)
						{
							TimeTrigger.LoopTime = int.Parse(xmlElement2.Attributes["LoopTime"].Value);
							// Attribute and property names differ here: StartOffset feeds
							// LoopOffset, StartHour feeds LoopStart and EndHour feeds LoopEnd,
							// mirroring SaveEntryXml.
							TimeTrigger.LoopOffset = int.Parse(xmlElement2.Attributes["StartOffset"].Value);
							TimeTrigger.LoopStart = int.Parse(xmlElement2.Attributes["StartHour"].Value);
							TimeTrigger.LoopEnd = int.Parse(xmlElement2.Attributes["EndHour"].Value);
						}
					}
				}
				// A trigger without a Scene child is still added, with no scene; SaveEntryXml
				// omits the element in that case.
				SceneNode = xmlElement2.SelectSingleNode("Scene");
				if (SceneNode != null)
				{
					SceneElement = (SceneNode as XmlElement);
					TimeTrigger.Scene = ReadScene(SceneElement, groups, location);
					TimeTrigger.Location = location;
					hashSet.Add(TimeTrigger.Scene);
				}
				entry.AddTrigger(TimeTrigger);
			}
			return true;
		}
		catch (ProvisioningException ex)
		{
			// Capacity refusal is rethrown instead of becoming false, so the caller can tell it
			// apart from a malformed file.
			throw ex;
		}
		catch (Exception ex2)
		{
			AppLog.Instance.Error("Exception while loading time trigger entry node: {0}", new object[]
			{
				ex2.ToString()
			});
			return false;
		}
	}
	/// <summary>
	/// The entry is named after the file name without extension, made Continuous with enable mode
	/// TRIGGERSEQUENCESTORUN and a fixed RunTime list of 0 through 6; each line without an ASCII
	/// letter becomes one trigger with its own new scene.
	/// </summary>
	public static bool ImportLegacyEntry(string filePath, global::Oblania.Data.Entities.TimeTriggerEntry entry, global::System.Collections.Generic.List<global::Oblania.Data.Entities.Group> groups, global::Oblania.Data.Entities.Location location)
	{
		try
		{
			entry.Location = location;
			entry.Name = StringHelpers.CreateAllowedNameFromTemplate(Path.GetFileNameWithoutExtension(filePath), from other in location.TimeTriggerEntries
			where !other.Equals(entry)
			select other.Name, true);
			entry.TimeTriggerEntryType = Controller.TimeTriggerEntryType.Continuous;
			entry.TimeTriggerEnableMode = TimeTriggerEnableMode.TRIGGERSEQUENCESTORUN;
			entry.RunTime = "0,1,2,3,4,5,6";
			// Snapshot of the location's scene names taken once; names generated in the loop are
			// not added to it, and the running counter keeps them distinct from one another.
			List<string> list = (from scene in location.Scenes
			select scene.Name).ToList<string>();
			string[] array = File.ReadAllLines(filePath);
			int num = 1;
			HashSet<Oblania.Data.Entities.Scene> hashSet = new HashSet<Oblania.Data.Entities.Scene>();
			// Lines containing any ASCII letter, such as a header, are skipped; the rest are
			// counted so capacity is checked for all new scenes before any is created. An empty
			// line has no letters, so it is counted and parsed, and its failed parse makes the
			// whole import return false.
			int num2 = (from line in array
			where !Regex.IsMatch(line, "[a-zA-Z]+")
			select line).Count<string>();
			if (!entry.Location.CanAddNewScene(num2))
			{
				throw new ProvisioningException();
			}
			string[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				string text = array2[i];
				if (!Regex.IsMatch(text, "[a-zA-Z]+"))
				{
					// With an entry named Night the scene names become NightScene 1, NightScene 2
					// and so on, each then passed through MakeUniqueName.
					string text2 = entry.Name + "Scene " + num++;
					text2 = MakeUniqueName(text2, list);
					Oblania.Data.Entities.TimeTrigger TimeTrigger = ParseLegacyTrigger(text, text2, groups, location);
					TimeTrigger.TimeTriggerEntry = entry;
					TimeTrigger.Location = location;
					hashSet.Add(TimeTrigger.Scene);
					entry.AddTrigger(TimeTrigger);
				}
			}
			return true;
		}
		catch (ProvisioningException ex)
		{
			throw ex;
		}
		catch
		{
			// Any other failure, including a malformed line, returns false; triggers already added
			// stay on the entry.
			return false;
		}
	}
	/// <summary>
	/// Writes the layout LoadEntryXml reads; errors from creating or writing the file are not
	/// caught here and reach the caller.
	/// </summary>
	public static void SaveEntryXml(global::Oblania.Data.Entities.TimeTriggerEntry entry, string filePath)
	{
		XmlWriterSettings XmlWriterSettings = new XmlWriterSettings();
		XmlWriterSettings.Indent = true;
		using (XmlWriter xmlWriter = XmlWriter.Create(filePath, XmlWriterSettings))
		{
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("TimeTriggerEntry");
			xmlWriter.WriteAttributeString("Name", entry.Name);
			xmlWriter.WriteAttributeString("TimeTriggerEntryType", entry.TimeTriggerEntryType.ToString());
			xmlWriter.WriteAttributeString("RunTime", entry.RunTime);
			// Standard entries write no extra attributes; DateRange writes its two dates and
			// Monthly its Monthly value.
			if (entry.TimeTriggerEntryType != Controller.TimeTriggerEntryType.Standard)
			{
				if (entry.TimeTriggerEntryType == Controller.TimeTriggerEntryType.DateRange)
				{
					xmlWriter.WriteAttributeString("StartDate", entry.StartDate.ToString());
					xmlWriter.WriteAttributeString("EndDate", entry.EndDate.ToString());
				}
				else
				{
					if (entry.TimeTriggerEntryType == Controller.TimeTriggerEntryType.Monthly)
					{
						xmlWriter.WriteAttributeString("Monthly", entry.Monthly.ToString());
					}
				}
			}
			xmlWriter.WriteStartElement("TimeTriggers");
			using (IEnumerator<Oblania.Data.Entities.TimeTrigger> enumerator = entry.TimeTriggers.GetEnumerator())
			{
				Oblania.Data.Entities.TimeTrigger TimeTrigger;
				while (enumerator.MoveNext())
				{
					TimeTrigger = enumerator.Current;
					xmlWriter.WriteStartElement("TimeTrigger");
					xmlWriter.WriteAttributeString("TimeTriggerType", TimeTrigger.TimeTriggerType.ToString());
					if (TimeTrigger.TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Manual)
					{
						xmlWriter.WriteAttributeString("ManualTime", TimeTrigger.ManualTime);
					}
					else
					{
						if (TimeTrigger.TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Astronomical)
						{
							xmlWriter.WriteAttributeString("AstronomicalSetting", TimeTrigger.AstronomicalSetting.ToString());
							xmlWriter.WriteAttributeString("AstronomicalOffset", TimeTrigger.AstronomicalOffset.ToString());
						}
						else
						{
							if (TimeTrigger.TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Loops)
							{
								xmlWriter.WriteAttributeString("LoopTime", TimeTrigger.LoopTime.ToString());
								xmlWriter.WriteAttributeString("StartOffset", TimeTrigger.LoopOffset.ToString());
								xmlWriter.WriteAttributeString("StartHour", TimeTrigger.LoopStart.ToString());
								xmlWriter.WriteAttributeString("EndHour", TimeTrigger.LoopEnd.ToString());
							}
						}
					}
					if (TimeTrigger.Scene != null)
					{
						xmlWriter.WriteStartElement("Scene");
						// LogicalIdentifier is written but ReadScene does not read it; loading
						// assigns a fresh identifier from the location.
						xmlWriter.WriteAttributeString("LogicalIdentifier", TimeTrigger.Scene.LogicalIdentifier.ToString());
						xmlWriter.WriteAttributeString("Name", TimeTrigger.Scene.Name.ToString());
						xmlWriter.WriteStartElement("SceneStates");
						// States go out ordered by CreatedAt; ReadScene pairs them with the
						// caller's groups by position, so this order decides which group receives
						// which state.
						foreach (Oblania.Data.Entities.SceneState current in from state in TimeTrigger.Scene.SceneStates
						orderby state.CreatedAt
						select state)
						{
							xmlWriter.WriteStartElement("SceneState");
							xmlWriter.WriteAttributeString("IsOn", current.IsOn.ToString());
							xmlWriter.WriteAttributeString("ChromaticityX", current.ChromaticityX.ToString());
							xmlWriter.WriteAttributeString("ChromaticityY", current.ChromaticityY.ToString());
							xmlWriter.WriteAttributeString("Intensity", current.Intensity.ToString());
							xmlWriter.WriteAttributeString("WhiteSpectrum", current.WhiteSpectrum.ToString());
							xmlWriter.WriteAttributeString("FadeRate", current.FadeRate.ToString());
							xmlWriter.WriteAttributeString("IsEnabled", current.IsEnabled.ToString());
							xmlWriter.WriteAttributeString("DMXFadeRateSeconds", current.DMXValues.FadeRateSeconds.ToString());
							xmlWriter.WriteAttributeString("DMXRed", current.DMXValues.Red.ToString());
							xmlWriter.WriteAttributeString("DMXGreen", current.DMXValues.Green.ToString());
							xmlWriter.WriteAttributeString("DMXBlue", current.DMXValues.Blue.ToString());
							xmlWriter.WriteAttributeString("DMXWhite", current.DMXValues.White.ToString());
							xmlWriter.WriteAttributeString("DMXAmber", current.DMXValues.Amber.ToString());
							xmlWriter.WriteAttributeString("DMXIntensity", current.DMXValues.Intensity.ToString());
							xmlWriter.WriteAttributeString("DMXCCT", current.DMXValues.CCT.ToString());
							xmlWriter.WriteAttributeString("DMXDUV", current.DMXValues.DUV.ToString());
							xmlWriter.WriteAttributeString("DMXFadeTime", current.DMXValues.FadeTime.ToString());
							xmlWriter.WriteAttributeString("DMXX", current.DMXValues.X.ToString());
							xmlWriter.WriteAttributeString("DMXY", current.DMXValues.Y.ToString());
							xmlWriter.WriteAttributeString("DMXVibrancy", current.DMXValues.Vibrancy.ToString());
							xmlWriter.WriteAttributeString("AnalogOutputVoltagePercent", current.AnalogOutputValue.OutputVoltagePercent.ToString());
							// The "d" format writes the enum's numeric value, which ReadSceneState
							// reads back with Convert.ToInt32 and a cast.
							xmlWriter.WriteAttributeString("ContactClosureState", current.AnalogOutputValue.ContactClosureState.ToString("d"));
							xmlWriter.WriteAttributeString("AnalogFadeTimeSeconds", current.AnalogOutputValue.FadeTimeSeconds.ToString());
							xmlWriter.WriteAttributeString("DimmerOutputValue", current.DimmerOutputValue.ToString());
							xmlWriter.WriteEndElement();
						}
						// Closes SceneStates; the next call closes Scene, and the call after the
						// block closes TimeTrigger.
						xmlWriter.WriteEndElement();
						xmlWriter.WriteEndElement();
					}
					xmlWriter.WriteEndElement();
				}
			}
			// Closes TimeTriggers, then the root TimeTriggerEntry element.
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
		}
	}
	/// <summary>
	/// Fields are comma-separated and field 0 is the numeric trigger type. Lines with at most 8
	/// fields hold one integer colour value in field 2 and astronomical setting and offset in
	/// fields 6 and 7; longer lines hold chromaticity X and Y in fields 2 and 3, shifting every
	/// later field up by one.
	/// </summary>
	private static Oblania.Data.Entities.TimeTrigger ParseLegacyTrigger(string line, string sceneName, global::System.Collections.Generic.List<global::Oblania.Data.Entities.Group> groups, global::Oblania.Data.Entities.Location location)
	{
		string lineText = line;
		string[] array = lineText.Split(new char[]
		{
			','
		});
		Oblania.Data.Entities.TimeTrigger TimeTrigger = new Oblania.Data.Entities.TimeTrigger(location);
		// The type is cast from its number here, unlike the XML path, which parses member names.
		TimeTrigger.TimeTriggerType = (Oblania.Data.Entities.TimeTriggerType)int.Parse(array[0]);
		if (TimeTrigger.TimeTriggerType == Oblania.Data.Entities.TimeTriggerType.Manual)
		{
			// Field 1 is split on the colon and its two parts swapped: 08:15 becomes ManualTime 15
			// 08.
			string text = array[1];
			char[] array2 = new char[]
			{
				':'
			};
			string[] array3 = text.Split(array2);
			string text2 = array3[0].Trim();
			string text3 = array3[1].Trim();
			TimeTrigger.ManualTime = text3 + " " + text2;
		}
		else
		{
			// Every type other than Manual is read as an astronomical setting plus an offset.
			string offsetText = null;
			if (array.Count<string>() > 8)
			{
				TimeTrigger.AstronomicalSetting = (Oblania.Data.Entities.AstronomicalSettingType)int.Parse(array[7]);
				offsetText = array[8];
			}
			else
			{
				TimeTrigger.AstronomicalSetting = (Oblania.Data.Entities.AstronomicalSettingType)int.Parse(array[6]);
				offsetText = array[7];
			}
			// The offset is in minutes; the sign comes from any minus in the text and the absolute
			// value is split into hours and remaining minutes. Examples: 45 gives 45 0, -45 gives
			// -45 0, 90 gives 30 1, and -90 gives 30 -1, the minus moving to the hour part once
			// hours are non-zero.
			bool flag = offsetText.Contains('-');
			int num = Math.Abs(int.Parse(offsetText));
			int num2 = num / 60;
			num %= 60;
			if (num2 == 0)
			{
				string offset = null;
				if (!flag)
				{
					offset = num + " " + num2;
				}
				else
				{
					offset = "-" + num + " " + num2;
				}
				TimeTrigger.AstronomicalOffset = offset;
			}
			else
			{
				string offset = null;
				if (!flag)
				{
					offset = num + " " + num2;
				}
				else
				{
					offset = num + " -" + num2;
				}
				TimeTrigger.AstronomicalOffset = offset;
			}
		}
		// Each line gets its own new Normal scene with a fresh identifier from the location.
		Oblania.Data.Entities.Scene scene = new Oblania.Data.Entities.Scene(location);
		scene.LogicalIdentifier = location.GetNextSceneId();
		scene.Name = sceneName;
		scene.SceneType = Oblania.Data.Entities.Scene.SceneTypes.Normal;
		// Every group gets an enabled, on state carrying the same colour values from the line; the
		// group's ancestor descriptors are set after the state is added to the scene.
		using (List<Oblania.Data.Entities.Group>.Enumerator enumerator = groups.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Oblania.Data.Entities.Group Group = enumerator.Current;
				Oblania.Data.Entities.SceneState State = new Oblania.Data.Entities.SceneState(location);
				State.IsOn = true;
				State.IsEnabled = true;
				if (array.Count<string>() <= 8)
				{
					// In the short format field 2 is a single integer that LuminanceConverter
					// turns into a chromaticity point.
					System.Windows.Point point = Oblania.Utils.ColorUtility.LuminanceConverter.ToChromaticity(int.Parse(array[2]));
					State.ChromaticityX = point.X;
					State.ChromaticityY = point.Y;
					State.Intensity = Convert.ToDouble(array[3]);
					State.WhiteSpectrum = Convert.ToDouble(array[4]);
					State.FadeRate = Convert.ToSingle(array[5]);
				}
				else
				{
					State.ChromaticityX = Convert.ToDouble(array[2]);
					State.ChromaticityY = Convert.ToDouble(array[3]);
					State.Intensity = Convert.ToDouble(array[4]);
					State.WhiteSpectrum = Convert.ToDouble(array[5]);
					State.FadeRate = Convert.ToSingle(array[6]);
				}
				scene.AddSceneState(State);
				State.Descriptors = Group.AncestorDescriptors;
			}
		}
		TimeTrigger.Scene = scene;
		return TimeTrigger;
	}
	/// <summary>
	/// States are paired with groups by index; states beyond the group count are ignored, and with
	/// no states at all the scene gets none. The XML scene's LogicalIdentifier is not used.
	/// </summary>
	private static Oblania.Data.Entities.Scene ReadScene(XmlElement sceneElement, global::System.Collections.Generic.List<global::Oblania.Data.Entities.Group> groups, global::Oblania.Data.Entities.Location location)
	{
		// Names are collected fresh on each call from the location's current scenes.
		List<string> list = (from existing in location.Scenes
		select existing.Name).ToList<string>();
		Oblania.Data.Entities.Scene scene = new Oblania.Data.Entities.Scene(location);
		scene.LogicalIdentifier = location.GetNextSceneId();
		string text = sceneElement.Attributes["Name"].Value;
		scene.Name = MakeUniqueName(text, list);
		scene.SceneType = Oblania.Data.Entities.Scene.SceneTypes.Normal;
		XmlNodeList xmlNodeList = sceneElement.SelectNodes("SceneStates/SceneState");
		XmlElement xmlElement = null;
		for (int i = 0; i < groups.Count; i++)
		{
			Oblania.Data.Entities.Group Group = groups[i];
			// Past the last state, xmlElement keeps its previous value. Example: 3 groups and 2
			// states give groups 0 and 1 states 0 and 1, and group 2 another state object parsed
			// again from element 1.
			if (i <= xmlNodeList.Count - 1)
			{
				xmlElement = (XmlElement)xmlNodeList.Item(i);
			}
			if (xmlElement != null)
			{
				Oblania.Data.Entities.SceneState SceneState = ReadSceneState(xmlElement, location);
				scene.AddSceneState(SceneState);
				SceneState.Descriptors = Group.AncestorDescriptors;
			}
		}
		return scene;
	}
	/// <summary>
	/// The six base attributes are required; a missing one throws NullReferenceException, which
	/// LoadEntryXml catches and turns into false.
	/// </summary>
	private static Oblania.Data.Entities.SceneState ReadSceneState(XmlElement stateElement, global::Oblania.Data.Entities.Location location)
	{
		Oblania.Data.Entities.SceneState SceneState = new Oblania.Data.Entities.SceneState(location);
		SceneState.IsOn = Convert.ToBoolean(stateElement.Attributes["IsOn"].Value);
		SceneState.ChromaticityX = Convert.ToDouble(stateElement.Attributes["ChromaticityX"].Value);
		SceneState.ChromaticityY = Convert.ToDouble(stateElement.Attributes["ChromaticityY"].Value);
		SceneState.Intensity = Convert.ToDouble(stateElement.Attributes["Intensity"].Value);
		SceneState.WhiteSpectrum = Convert.ToDouble(stateElement.Attributes["WhiteSpectrum"].Value);
		SceneState.FadeRate = Convert.ToSingle(stateElement.Attributes["FadeRate"].Value);
		// Presence of DMXFadeRateSeconds marks a state that carries all DMX, analog and dimmer
		// attributes; without it those values stay as the SceneState constructor left them.
		if (stateElement.Attributes["DMXFadeRateSeconds"] != null)
		{
			SceneState.DMXValues.FadeRateSeconds = Convert.ToUInt16(stateElement.Attributes["DMXFadeRateSeconds"].Value);
			SceneState.DMXValues.Red = Convert.ToUInt16(stateElement.Attributes["DMXRed"].Value);
			SceneState.DMXValues.Green = Convert.ToUInt16(stateElement.Attributes["DMXGreen"].Value);
			SceneState.DMXValues.Blue = Convert.ToUInt16(stateElement.Attributes["DMXBlue"].Value);
			SceneState.DMXValues.White = Convert.ToUInt16(stateElement.Attributes["DMXWhite"].Value);
			SceneState.DMXValues.Amber = Convert.ToUInt16(stateElement.Attributes["DMXAmber"].Value);
			SceneState.DMXValues.Intensity = Convert.ToUInt16(stateElement.Attributes["DMXIntensity"].Value);
			SceneState.DMXValues.CCT = Convert.ToUInt16(stateElement.Attributes["DMXCCT"].Value);
			SceneState.DMXValues.DUV = Convert.ToUInt16(stateElement.Attributes["DMXDUV"].Value);
			SceneState.DMXValues.FadeTime = Convert.ToUInt16(stateElement.Attributes["DMXFadeTime"].Value);
			SceneState.DMXValues.X = Convert.ToUInt16(stateElement.Attributes["DMXX"].Value);
			SceneState.DMXValues.Y = Convert.ToUInt16(stateElement.Attributes["DMXY"].Value);
			SceneState.DMXValues.Vibrancy = Convert.ToUInt16(stateElement.Attributes["DMXVibrancy"].Value);
			SceneState.AnalogOutputValue.OutputVoltagePercent = Convert.ToUInt16(stateElement.Attributes["AnalogOutputVoltagePercent"].Value);
			SceneState.AnalogOutputValue.ContactClosureState = (ContactClosureLevel)Convert.ToInt32(stateElement.Attributes["ContactClosureState"].Value);
			SceneState.AnalogOutputValue.FadeTimeSeconds = Convert.ToUInt16(stateElement.Attributes["AnalogFadeTimeSeconds"].Value);
			SceneState.DimmerOutputValue = Convert.ToUInt16(stateElement.Attributes["DimmerOutputValue"].Value);
		}
		// A missing IsEnabled attribute defaults to true, the same value ParseLegacyTrigger sets.
		if (stateElement.HasAttribute("IsEnabled"))
		{
			SceneState.IsEnabled = Convert.ToBoolean(stateElement.Attributes["IsEnabled"].Value);
		}
		else
		{
			SceneState.IsEnabled = true;
		}
		return SceneState;
	}
	/// <summary>
	/// Appends an increasing number in parentheses until the name is free: with Scene and Scene (1)
	/// taken, Scene gives Scene (2). The result is not added to existingNames.
	/// </summary>
	private static string MakeUniqueName(string name, global::System.Collections.Generic.List<string> existingNames)
	{
		int num = 1;
		string baseName = name;
		while (existingNames.Contains(name))
		{
			name = string.Format("{0} ({1})", baseName, num++);
		}
		return name;
	}
}

/// <summary>
/// Keeps one timestamp for all message types, so a pass for any type restarts the wait for every
/// type. Example: 1000 ms after the last pass, an Error call returns false, while a call with a
/// type other than Error or Warning returns true and resets the clock.
/// </summary>
public class MessageThrottle
{
	private const int DefaultIntervalMs = 100;
	private const int ErrorIntervalMs = 1500;
	private const int WarningIntervalMs = 1500;
	/// <summary>
	/// Tick of the last call that returned true, or of construction; a call that returns false does
	/// not move it.
	/// </summary>
	private int _mLastTick;
	public MessageThrottle()
	{
		_mLastTick = Environment.TickCount;
	}
	/// <summary>
	/// Can Throw Dialogs
	/// </summary>
	public bool IsIntervalElapsed(DmxDefinitions.MessageType nMsgType)
	{
		// Errors and warnings must wait more than 1500 ms, every other type more than 100 ms.
		var TimeToWaitInMilliseconds = DefaultIntervalMs;
		switch (nMsgType)
		{
		case DmxDefinitions.MessageType.Error:
			TimeToWaitInMilliseconds = ErrorIntervalMs;
			break;
		case DmxDefinitions.MessageType.Warning:
			TimeToWaitInMilliseconds = WarningIntervalMs;
			break;
		}
		// Environment.TickCount is milliseconds since system start held in an int, wrapping to
		// negative after about 24.9 days.
		if (Environment.TickCount > 0)
		{
			if (Environment.TickCount - _mLastTick > TimeToWaitInMilliseconds)
			{
				_mLastTick = Environment.TickCount;
				return true;
			}
		}
		else
		{
			// Unchecked subtraction still yields the real gap across the wrap: a last tick of
			// int.MaxValue - 50 and a current tick of int.MinValue + 100 give 151.
			if (unchecked(Environment.TickCount - _mLastTick) > TimeToWaitInMilliseconds)
			{
				_mLastTick = Environment.TickCount;
				return true;
			}
		}
		return false;
	}
}
