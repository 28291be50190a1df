/*
 * Holds a caption, a description and a list of light settings; the list starts empty, so callers
 * can add pins without a null check.
 */
using System.Collections.Generic;

public class Prompt : Entity
{
    private string caption;
    private string description;
    private IList<LightSetting> pins;

    public virtual string Caption { get { return caption; } set { caption = value; } }
    public virtual string Description { get { return description; } set { description = value; } }
    public virtual IList<LightSetting> Pins { get { return pins; } set { pins = value; } }

    public Prompt()
    {
        Pins = new List<LightSetting>();
    }
}
