using System.Data.Entity;
using KonobaLib;
using SqlServerStandIn;
using Xunit;

public class DataTests
{
    static DataTests() => DbConfiguration.SetConfiguration(new StandInConfiguration());

    /// <summary>
    /// Data holds one connection string for every caller, so these tests rely on xUnit running one
    /// class's tests one at a time.
    /// </summary>
    public DataTests() => Data.SetConnectionString(FreshDatabase());

    static string FreshDatabase()
    {
        var file = Path.GetTempFileName();
        // GetTempFileName leaves an empty file, which CreateDatabase deletes and rebuilds.
        StandInConfiguration.CreateDatabase(file);
        return "Data Source=" + file;
    }

    [Fact]
    public void CustomTabsAreAddedAndFoundByIDOrGiveAnEmptyTab()
    {
        Data.AddCustomTab("About", "About.ascx");
        Data.AddCustomTab("Contact", "Contact.ascx");
        var tab = Data.GetTabByID(1);
        Assert.Equal(("About", TabType.CustomTab, "About.ascx"), (tab.TabName, tab.TabType, tab.ASCXPath));
        // With only two tabs, ID 3 is missing, and the test expects an empty Tab rather than null.
        Assert.Null(Data.GetTabByID(3).TabName);
    }

    [Fact]
    public void RemoveTabDeletesOnlyThatTab()
    {
        Data.AddCustomTab("About", "About.ascx");
        Data.AddCustomTab("Contact", "Contact.ascx");
        Data.RemoveTab(2);
        Data.AddCustomTab("Menu", "Menu.ascx");
        // IDs are not reused, so Menu gets 3 rather than 2.
        Assert.Equal(new[] { 1, 3 }, Data.GetTabs().Select(t => t.TabID));
    }

    [Fact]
    public void ItemsTabHoldsCopiesOfCatalogItemsAndLeavesTheCatalogAlone()
    {
        Data.AddTabItem("Soup", "Soup.ascx", "soup.png");
        Data.AddTabItem("Fish", "Fish.ascx", "fish.png");
        Data.AddItemsTab("Menu", Data.GetTabItems());
        Assert.Equal(TabType.ItemTab, Data.GetTabByID(1).TabType);
        Assert.Equal(new[] { "Soup", "Fish" }, Data.GetTabItemsByTabID(1).Select(i => i.TabItemName));
        // The catalog still holds only the two originals, so the copies under tab 1 are kept apart
        // from it.
        Assert.Equal(new[] { "Soup", "Fish" }, Data.GetTabItems().Select(i => i.TabItemName));
        var fish = Data.GetTabItemByName("Fish");
        Assert.Equal((2, "fish.png"), (fish.TabItemID, fish.TabItemImagePath));
    }

    [Fact]
    public void SearchFindsCatalogItemsWhoseNamesHoldTheText()
    {
        Data.AddTabItem("Fish soup", "Soup.ascx", "soup.png");
        Data.AddTabItem("Squid", "Squid.ascx", "squid.png");
        Data.AddItemsTab("Menu", Data.GetTabItems());
        Assert.Equal(1, Data.SearchItem("soup").Single().TabItemID);
    }

    [Fact]
    public void UsersAreAddedAndListed()
    {
        Data.AddUser("ana", "secret", true);
        Assert.Equal(("ana", "secret", true), Data.GetUsers().Select(u => (u.Username, u.Password, u.IsAdmin)).Single());
    }

    [Fact]
    public void SetConnectionStringMovesDataToAnotherDatabase()
    {
        Data.AddCustomTab("About", "About.ascx");
        Data.SetConnectionString(FreshDatabase());
        Assert.Empty(Data.GetTabs());
    }
}
