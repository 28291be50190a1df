/*
 * Turns a list of item groups into JSON text through ToString.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class ItemGroupList : List<ItemGroup> {

    public override string ToString() {
        return JsonConvert.SerializeObject(this);
    }
}
