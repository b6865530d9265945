#:project ../src/KonobaLib.csproj
#:project ../stubs/SqlServerStandIn.csproj
#:property PublishAot=false
using System.Data.Entity;
using KonobaLib;
using SqlServerStandIn;

// Must come before any KonobaLib call opens a context, because EF6 locks its configuration at
// first use and rejects a later SetConfiguration.
DbConfiguration.SetConfiguration(new StandInConfiguration());
StandInConfiguration.CreateDatabase("konoba.db");
Data.SetConnectionString("Data Source=konoba.db");
Data.AddCustomTab("About", "About.ascx");
Data.AddTabItem("Fish soup", "Soup.ascx", "soup.png");
Data.AddTabItem("Squid", "Squid.ascx", "squid.png");
Data.AddItemsTab("Menu", Data.GetTabItems());
Data.AddUser("admin", "secret", true);

void Show<T>(string call, IEnumerable<T> rows) => Console.WriteLine($"{call}: {string.Join(", ", rows)}");
object Item(TabItem i) => (i.TabItemID, i.TabItemName, i.TabItemTabID);
Show("GetTabs", Data.GetTabs().Select(t => (t.TabID, t.TabName, t.TabType, t.ASCXPath)));
Show("GetTabByID(2)", [Data.GetTabByID(2).TabName]);
Show("GetTabItemsByTabID(2)", Data.GetTabItemsByTabID(2).Select(Item));
Show("GetTabItems", Data.GetTabItems().Select(Item));
Show("GetTabItemByName(Squid)", [Data.GetTabItemByName("Squid").TabItemImagePath]);
Show("SearchItem(soup)", Data.SearchItem("soup").Select(Item));
Show("GetUsers", Data.GetUsers().Select(u => (u.Username, u.IsAdmin)));
Data.RemoveTab(1);
Show("GetTabs after RemoveTab(1)", Data.GetTabs().Select(t => t.TabName));
