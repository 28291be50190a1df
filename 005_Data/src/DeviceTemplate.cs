/*
 * Gives a device entity an optional parent template whose Id is mirrored into the serialized
 * template_id.
 */
using com.oblania.API.Interfaces;
using System;

abstract public class DeviceTemplate : Entity
{
    private DeviceTemplate _template;
    private Guid _template_uuid = Guid.Empty;

    [Newtonsoft.Json.JsonProperty("template_id")]
    public virtual Guid TemplateId
    {
        get { return _template_uuid; }
        set { _template_uuid = value; }
    }

    [Newtonsoft.Json.JsonIgnore]
    public DeviceTemplate Parent2
    {
        get { return _template; }
        // Null clears TemplateId to Guid.Empty; setting TemplateId alone leaves this reference
        // unchanged.
        set { _template = value; TemplateId = _template != null ? _template.Id : Guid.Empty; }
    }
}
