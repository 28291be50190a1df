/*
 * A list of item groups whose ToString returns the whole list as one JSON array.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class ItemGroupList : List<ItemGroup>
{
  public override string ToString()
  {
    return JsonConvert.SerializeObject(this);
  }
}
