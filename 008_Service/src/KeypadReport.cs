/*
 * Builds a keypad report as a small tree of ReportTable objects: a one-cell caption (Parent), a
 * header row of column names (Root), and one row per keypad (Children). For each keypad the
 * constructor fills the first five cells: name, serial number, hub, link state and linked serials.
 * It then merges a sub-table of button rows starting at the "Button" column, so each button's
 * number, name, function, scene and groups line up under the headers. The order of columnNames and
 * the order of the cell-adding calls must stay in step, since the merge offset is looked up by
 * header name.
 */
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

class KeypadReport : ITreeNodeLinks
{
    /// <summary>
    /// Header labels. Their order decides which column each cell falls under, and AddButtons looks
    /// up "Button" here to find where the button rows start.
    /// </summary>
    List<String> columnNames;
    /// <summary>
    /// One table per keypad, built once in the constructor.
    /// </summary>
    List<ReportTable> rows;

    public KeypadReport(IList<Keypad> keypads)
    {
        // Initialize
        columnNames = new List<string>
        {
            "Name",
            "Serial Number",
            "Hub",
            "Linked State",
            "Linked To",
            "Button",
            "ButtonName",
            "Function",
            "Scene Name",
            "Groups",
        };

        rows = new List<ReportTable>();

        // Go through keypads

        foreach (Keypad keypad in keypads)
        {
            // Row for arbitrary keypad
            ReportTable row = new ReportTable();

            // Set keypad name
            row.AddColumn(new List<String> { keypad.Name });

            // Get and set serial number
            String serialNumber = keypad.SerialNumber;
            row.AddColumn(new List<String> { serialNumber });

            // Set its hub
            String hub = (!keypad.Location.IsMultipanCapable || keypad.IsVirtual) ? "" : keypad.ParentZigBeeDevice.Network.ParentDevice.Name;
            row.AddColumn(new List<String> { hub });

            // Get and set linked state
            row.AddCell(GetLinkState(keypad));
            row.AddCell(GetLinkedSerialNumbers(keypad));

            //Iterate through keypad buttons 
            AddButtons(keypad.Buttons, ref row);
            
            //Add row to list
            rows.Add(row);

        }
    }


    /// <summary>
    /// Builds a new caption table on every access.
    /// </summary>
    public ReportTable Parent 
    {
        get
        {
            ReportTable table = new ReportTable();
            table.AddColumn(new List<String> { "Keypads", });
            return table;
        }
    }

    /// <summary>
    /// Builds a new header table on every access, with one column per entry in columnNames.
    /// </summary>
    public ReportTable Root 
    {
        get
        {
            ReportTable table = new ReportTable();
            foreach (string name in columnNames)
            {
                table.AddColumn(new List<String> { name });
            }
            return table;
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so a caller's changes alter the report.
    /// </summary>
    public List<ReportTable> Children 
    { 
        get 
        {
            return rows;
        }
    }


    // Adds a row for each scene or power button, starting at the "Button" column
    private void AddButtons(IEnumerable<KeypadButton> buttons, ref ReportTable keypadRow)
    {
        // Only buttons of these two types get a row in the report; rows for other buttons are
        // built but then dropped.
        HashSet<EnumKeypadButtonType> set = new HashSet<EnumKeypadButtonType>
        {
            EnumKeypadButtonType.Scene,
            EnumKeypadButtonType.Power
        };

        List<ReportTable> tableAddition = new List<ReportTable>();

        // Go through the list of keypadbuttons
        foreach (KeypadButton button in buttons.OrderBy(d => d.BtnNum).ToList())
        {
            ReportTable row = new ReportTable();

            // Get button number
            String buttonNumber = (button.BtnNum + 1).ToString();

            // Get button function
            String function = GetFunction(button);

            // Get button function name
            String functionName = GetSceneName(button);

            // Get button display name
            String displayName = GetDisplayName(button);


            //Add button number
            row.AddColumn(new List<String> { buttonNumber });

            //Add display name
            row.AddColumn(new List<String> { displayName });

            //Add function
            row.AddColumn(new List<String> { function });

            //Add function name
            row.AddColumn(new List<String> { functionName });

            //Add the names of the master group's groups
            if (button.MasterGroup != null)
            {
                // One entry per group name in the master group. When MasterGroup is null, this
                // column is not added and the row ends after the scene-name column.
                row.AddColumn(new List<String>(from ab in button.MasterGroup.Groups select ab.Name));
            }

            //If not power or scene...ignore
            if (set.Contains(button.ButtonType))
            {
                // Rows are collected here and merged in one call after the loop, at the index of
                // "Button" in columnNames, which is 5 with the current list.
                tableAddition.Add(row);
            }
            
        }
        //Add the whole list of button rows at once
        keypadRow.MergeTables(tableAddition, columnNames.IndexOf("Button"));
    }

    // Describes the button's function; empty when it is neither power nor a scene trigger
    private String GetFunction(KeypadButton button)
    {
        // Power buttons always read "Power". Scene buttons are labelled by their trigger's content
        // type. Every other case, including a scene button with no trigger, gives an empty string.
        if (button.ButtonType == EnumKeypadButtonType.Power)
            return "Power";
        if (button.ButtonType == EnumKeypadButtonType.Scene && button.Trigger != null)
        {
            if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.Scene)
                return "Scene";
            if (button.Trigger.ContentType == KeypadTrigger.TriggerContentType.TimeTriggerEntry)
                return "Show Group";
            return "";
        }
        return "";
    }

    private String GetSceneName(KeypadButton button)
    {
        // Trigger is checked before Scene is read. When there is no scene, this returns a single
        // space, not an empty string.
        if (button.Trigger != null && button.ButtonType == EnumKeypadButtonType.Scene && button.Trigger.Scene != null)
            return button.Trigger.Scene.Name;
        return " ";
    }

    private String GetDisplayName(KeypadButton button)
    {
        return button.Name;
    }

    private int GetStateCount(KeypadButton button)
    {
        // Scene buttons whose trigger holds a scene count that scene's states; every other button
        // counts as one.
        if (button.ButtonType == EnumKeypadButtonType.Scene && button.Trigger.ContentType == Oblania.Data.Entities.KeypadTrigger.TriggerContentType.Scene)
            return button.Trigger.Scene.SceneStates.Count();
        return 1;
    }

    private String GetLinkState(Keypad keypad)
    {
        String output="";
        // Any LinkState value not listed here leaves the cell empty.
        switch (keypad.LinkState)
        {
            case Keypad.KeypadLinkState.Cascaded:
                output = "Cascaded";
                break;
            case Keypad.KeypadLinkState.Mirrored:
                output = "Mirrored";
                break;
            case Keypad.KeypadLinkState.None:
                output = "None";
                break;
            case Keypad.KeypadLinkState.Primary:
                output = "Primary";
                break;
        }
        return output;
    }

    private String GetLinkedSerialNumbers(Keypad keypad)
    {
        // Starts with a space, and each linked keypad adds its serial followed by a space, so
        // serials A1 and B2 give " A1 B2 ". A null entry adds only a space.
        String output = " ";
        IEnumerable<Keypad> list = keypad.GetLinkedKeypads();

        foreach (Keypad linked in list)
        {
            if (linked != null)
            {
                output += linked.SerialNumber;
            }
            output += " ";
        }
        return output;
    }


}
