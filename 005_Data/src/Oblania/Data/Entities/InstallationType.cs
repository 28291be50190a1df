/*
 * Holds an installation type's title, icon and list of light contents. The constructor fills the
 * list with an empty one, so a new instance can take items at once, though the setter still
 * accepts null.
 */
#region Imports

using System.Collections.Generic;
using Oblania.Data.Entities;

#endregion

namespace Oblania.Data.Entities {
  public class InstallationType : UpdatableItem {
    private string title;

    private string icon;

    private IList<LightContent> lightContent;

    #region Constructors and Initializers

    public virtual string Title {
      get {
        return title;
      }

      set {
        title = value;
      }
    }

    public virtual string Icon {
      get {
        return icon;
      }

      set {
        icon = value;
      }
    }

    public virtual IList<LightContent> LightContent {
      get {
        return lightContent;
      }

      set {
        lightContent = value;
      }
    }

    public InstallationType() {
      LightContent = new List<LightContent>();
    }

    #endregion
  }
}
