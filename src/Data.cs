/*
 * Stores and reads tabs, tab items and users through Entity Framework for the rest of the library.
 * Each method opens its own DatabaseContext with the connection string held in the project
 * settings, does one job, and disposes the context before returning. Calling SetConnectionString
 * first points all later calls at another database. A tab item whose TabItemTabID is 0 belongs to
 * no tab, and the item lookups below filter on that value.
 */
using System.Collections.Generic;
using System.Linq;
using Database = KonobaLib.Properties.Settings;
namespace KonobaLib
{
    public static class Data
    {
        public static void SetConnectionString(string ConnString)
        {
            // Writing the settings value is skipped when the string is unchanged; otherwise each
            // later method here reads the new value as it opens a context.
            if (Database.Default.DatabaseContext != ConnString)
            {
                Database.Default.PropertyValues["DatabaseContext"].PropertyValue = ConnString;
                
            }
        }


        public static Tab GetTabByID(int TabID) 
        {
            // A new Tab is the fallback, so a missing ID such as 7 gives the caller an empty Tab
            // rather than null.
            Tab tabToFind = new Tab();
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                //searched through all the tabs and get tab by its ID
                foreach (Tab tab in db.Tabs)
                {
                    // Every row is compared, so if several tabs matched, the last one read would
                    // win.
                    if (tab.TabID == TabID) 
                    {
                        tabToFind = tab;
                    }
                }
            }
            return tabToFind;
        }

        public static List<TabItem> GetTabItemsByTabID(int TabID) 
        {
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                //find all the tabitems from tabitems table by tabid
                var query = from tabItem in db.TabItems
                            where tabItem.TabItemTabID == TabID
                            select tabItem;
                // ToList runs the query before the using block disposes the context.
                return query.ToList();
            }
        }

        public static void AddCustomTab(string Name, string ASCXPath)
        {
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                var myTab = new Tab{ TabName=Name,TabType=TabType.CustomTab, ASCXPath=ASCXPath} ;
                db.Tabs.Add(myTab);
                db.SaveChanges();
            }
        }

        public static void AddTabItem( string TabItemName, string TabItemASCXPath, string TabItemImagePath)
        {
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                // TabItemTabID 0 leaves the item unattached, so GetTabItems and GetTabItemByName
                // can still find it.
                var myTabItem = new TabItem { TabItemName = TabItemName, TabItemASCXPath = TabItemASCXPath, TabItemImagePath = TabItemImagePath,TabItemTabID=0};
                db.TabItems.Add(myTabItem);
                db.SaveChanges();
            }
        }

        public static void AddItemsTab( string Name, List<TabItem> TabItems)
        {
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                var myTab = new Tab { TabName = Name, TabType = TabType.ItemTab };
                db.Tabs.Add(myTab);
                // The tab is saved before the loop so that its TabID, read after the save, can be
                // copied into each item.
                db.SaveChanges();
                foreach (var item in TabItems)
                {
                    // The caller's own TabItem objects are changed and added, and each is saved on
                    // its own; an empty list still creates the tab.
                    item.TabItemTabID = myTab.TabID;
                    db.TabItems.Add(item);
                    db.SaveChanges();
                }
            }
        }

        public static List<Tab> GetTabs()
        {
            List<Tab> TabsToReturn = new List<Tab>();
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                // Rows are copied into a plain list so that the result is complete before the
                // context is disposed.
                foreach (Tab tab in db.Tabs)
                {
                    TabsToReturn.Add(tab);
                }
            }
            return TabsToReturn;
        }

        public static void RemoveTab(int TabId)
        {
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                // The {0} placeholder sends TabId as a SQL parameter; this statement deletes rows
                // only from the Tabs table.
                db.Database.ExecuteSqlCommand("DELETE FROM [dbo].[Tabs] WHERE [TabID]={0}", TabId);
            }
        }

        public static void AddUser(string Name, string password, bool Admin)
        {
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                var myUser = new User { Username = Name, Password = password, IsAdmin = Admin };
                db.Users.Add(myUser);
                db.SaveChanges();
            }
        }
        public static List<User> GetUsers() 
        {
            List<User> UserstoReturn = new List<User>();
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                foreach (User user in db.Users)
                {
                    UserstoReturn.Add(user);
                }
            }
            return UserstoReturn;
        }

        public static List<TabItem> GetTabItems() 
        {
            List<TabItem> TabItemToReturn = new List<TabItem>();
            using(DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                foreach (TabItem tabitem in db.TabItems)
                {
                    // Only items that belong to no tab are returned.
                    if (tabitem.TabItemTabID == 0) { TabItemToReturn.Add(tabitem); }
                }
            }
            return TabItemToReturn;
        }
       
        public static TabItem GetTabItemByName(string Name)
        {
            // If no unattached item has this name, an empty TabItem is returned instead of null.
            TabItem FindTabItem = new TabItem();
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                foreach (TabItem tabItem in db.TabItems)
                {
                    if(tabItem.TabItemName == Name)
                    {
                        // An item with a matching name that already belongs to a tab is skipped,
                        // and the last unattached match wins.
                        if(tabItem.TabItemTabID==0)
                        FindTabItem = tabItem; 
                    }
                }
            }
            return FindTabItem;
        }

        public static List<TabItem> SearchItem(string search)
        {
            using (DatabaseContext db = new DatabaseContext(Database.Default.DatabaseContext))
            {
                // The search runs as a stored procedure inside DatabaseContext.
                return db.SearchItem(search);
            }
        }
    
        
    }
}
