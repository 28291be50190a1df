/*
 * Defines selectable building-type tiles and a catalog that builds them. Each BuildingTypeItem
 * exposes an icon and a title that raise change notifications, plus a command that hands the item
 * to its OnSelected callback. BuildingTypeCatalog.GetBuildingTypes creates eight new items in the
 * order of its factory calls, all sharing the one callback it is given, so selecting any tile
 * reports which item was chosen. BuildingTypeProviderBase is an empty abstract base that the
 * catalog derives from.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using System.Windows.Input;

public sealed class BuildingTypeItem : ViewModelBase
{
    private string _icon;
    private string _organizationType;
    /// <summary>
    /// Set once in the constructor; the private setter keeps bindings pointing at the same command.
    /// </summary>
    public ICommand Command { get; private set; }

    public string Icon
    {
        get
        {
            return _icon;
        }
        set
        {
            _icon = value;
            RaisePropertyChanged(() => Icon);
        }
    }

    /// <summary>
    /// Title is stored in _organizationType. Each set raises PropertyChanged for Title, even when
    /// the value is unchanged.
    /// </summary>
    public string Title
    {
        get
        {
            return _organizationType;
        }
        set
        {
            _organizationType = value;
            RaisePropertyChanged(() => Title);
        }
    }

    public BuildingTypeItem()
    {
        // The command parameter is ignored; executing the command only calls OnNavigation.
        Command = new RelayCommand(p => this.OnNavigation());
    }

    private void OnNavigation()
    {
        // With no callback assigned, executing the command does nothing.
        if (OnSelected != null)
            OnSelected.Invoke(this);
    }

    /// <summary>
    /// Receives the selected item itself, so one shared callback can tell the tiles apart.
    /// </summary>
    public System.Action<BuildingTypeItem> OnSelected { get; set; }
}


public sealed class BuildingTypeCatalog : BuildingTypeProviderBase
{
    /// <summary>
    /// Each call builds fresh items, and the same navigation delegate is assigned to every one.
    /// </summary>
    public IEnumerable<BuildingTypeItem> GetBuildingTypes (System.Action<BuildingTypeItem> navigation)
    {
        List<BuildingTypeItem> types = new List<BuildingTypeItem>(){
            CreateHome(navigation),
            CreateArtGallery(navigation),
            CreateGrocery(navigation),
            CreateOffice(navigation),
            CreateRestaurant(navigation),
            CreateRetail(navigation),
            CreateSchool(navigation),
            CreateCustom(navigation)};
        return types;
    }

    /// <summary>
    /// Each factory returns a new item with a fixed title and icon string, which is used as-is. A
    /// null navigation yields a tile whose command does nothing.
    /// </summary>
    public BuildingTypeItem CreateRetail(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Retail",
            Icon = "\ue61a",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateSchool(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "School",
            Icon = "\ue61b",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateRestaurant(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Restaurant",
            Icon = "\ue619",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateOffice(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Office",
            Icon = "\ue608",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateGrocery(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Grocery",
            Icon = "\ue611",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateHome(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Home",
            Icon = "\ue605",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateArtGallery(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Art Gallery",
            Icon = "\ue616",
            OnSelected = navigation
        };
        return v;
    }

    public BuildingTypeItem CreateCustom(System.Action<BuildingTypeItem> navigation)
    {
        BuildingTypeItem v = new BuildingTypeItem()
        {
            Title = "Custom",
            Icon = "\ue60a",
            OnSelected = navigation
        };
        return v;
    }
}

/// <summary>
/// Provides the building types offered for a new installation (registered by the Bootstrapper as
/// BuildingTypeCatalog).
/// </summary>
public abstract class BuildingTypeProviderBase
{
}
