/*
 * Entity Framework context for the tab items, tabs and users tables, plus a stored procedure
 * search that Data calls with a connection string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
namespace KonobaLib
{
    class DatabaseContext : DbContext
    {
       
        public DatabaseContext() : base() { }

        public DatabaseContext(string connString) : base(connString) { }

        public DbSet<TabItem> TabItems { get; set; }
        public DbSet<Tab> Tabs { get; set; }
        public DbSet<User> Users { get; set; }

        public List<TabItem> SearchItem(string search) 
        {
            // Search is passed as a SQL parameter, and ToList reads all rows before the caller
            // disposes the context.
            return Database.SqlQuery<TabItem>("EXEC dbo.GetTabItemsSearch {0}",search).ToList();
        }

    }
}
