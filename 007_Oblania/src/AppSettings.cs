/*
 * Keeps one nullable yes/no setting in an XML file named settings.xml, stored as a child element
 * under a root element. The static constructor reads the value once, on first use of the class. If
 * the element is missing, it adds it with empty text and writes the file. Setting the property
 * updates the cached value and rewrites the whole file. GetDocument loads the file, or first
 * creates it with just the root, and returns that root. Save finds or adds the named child under
 * the root, sets its text, and saves the document that owns it.
 */
using System;
using System.Xml.Linq;

public static class AppSettings
{
    private const string settingsFilename = "settings.xml";
    private const string isUsingSecureInstallationSettingsName = "IsUsingSecureInstallation";
    private const string settingsStorageName = "Settings";
    /// <summary>
    /// A null value means the file has no readable boolean, either because the text is empty or
    /// because it does not parse.
    /// </summary>
    private static bool? isUsingSecureInstallation = null;
    public static bool? UseSecureInstallation
    {
        get { return isUsingSecureInstallation; }
        set
        {
            isUsingSecureInstallation = value;
            // A null value is written as empty text, which the static constructor reads back as
            // null.
            Save(isUsingSecureInstallationSettingsName, value);
        }
    }

    static AppSettings()
    {
        var document = GetDocument();
        if (null != document)
        {
            var securityProvider = document.Element(isUsingSecureInstallationSettingsName);

            if (null == securityProvider)
            {
                // The missing element is added with empty text, so the cached value stays null and
                // later reads find the element.
                Save(isUsingSecureInstallationSettingsName, null, document);
            }
            else
            {
                bool tempBool = false;
                // For example, "True" or "false" parse and are cached, while "", "   " or "yes"
                // leave the value null.
                bool hasValue = (!String.IsNullOrWhiteSpace(securityProvider.Value)) && bool.TryParse(securityProvider.Value, out tempBool);
                if (hasValue)
                {
                    isUsingSecureInstallation = tempBool;
                }
                else
                {
                    isUsingSecureInstallation = null;
                }
            }
        }
    }

    private static bool createSettings()
    {
        bool isCreated = false;
        try
        {
            //Create the file then assign to file variable
            XDocument file = new XDocument();
            // The root element must exist, because GetDocument looks it up by this name after
            // reloading the file.
            file.Add(new XElement(settingsStorageName));

            XElement root = file.Element(settingsStorageName);


            //Save the file now.
            file.Save(settingsFilename);

            //File has been created
            isCreated = true;

        }
        catch { }

        // This is false on any exception. GetDocument then returns null, and callers skip reading
        // and saving.
        return isCreated;
    }

    private static void Save(string settingsName, object settingsValue)
    {
        var document = GetDocument();
        if (null != document) {
            Save(settingsName, settingsValue, document);
        }
    }

    private static void Save(string settingsName, object settingsValue, XElement document)
    {
        XElement securityProvider = null;

        securityProvider = document.Element(settingsName);

        if (null == securityProvider)
        {
            securityProvider = new XElement(settingsName);
            document.Add(securityProvider);
        }

        if (null != settingsValue)
        {
            // bool.ToString gives "True" or "False", which bool.TryParse in the static constructor
            // accepts.
            securityProvider.Value = settingsValue.ToString();
        }
        else
        {
            securityProvider.Value = string.Empty;
        }

        // Document is null only for an element that belongs to no XDocument. The root from
        // GetDocument always comes from a loaded XDocument.
        if (null == document.Document)
        {
            throw new NullReferenceException("Settings document null. Could not save.");
        }
        document.Document.Save(settingsFilename);

    }

    private static XElement GetDocument()
    {
        XDocument documentCreated = null;
        XElement settingsElement = null;
        // The relative file name is resolved against the process's current directory.
        if (System.IO.File.Exists(settingsFilename))
        {
            documentCreated = XDocument.Load(settingsFilename);
            try
            {
                settingsElement = documentCreated.Element(settingsStorageName);
            }
            catch
            {
                try
                {
                    documentCreated.Add(new XElement(settingsStorageName));
                    settingsElement = documentCreated.Element(settingsStorageName);
                }
                catch { }
            }
        }
        else
        {
            if (createSettings())
            {
                try
                {
                    documentCreated = XDocument.Load(settingsFilename);
                    settingsElement = documentCreated.Element(settingsStorageName);
                }
                catch { }
            }
        }
        // This is null when the file could not be created or reloaded, or when it has no root
        // element with the expected name.
        return settingsElement;
    }
}
