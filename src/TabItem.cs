/*
 * Plain record of one item: ID, name, ASCX and image paths, and TabItemTabID.
 */
namespace KonobaLib
{
    public class TabItem
    {
        public int TabItemID { get; set; }
        public string TabItemName { get; set; }
        public string TabItemASCXPath { get; set; }
        public string TabItemImagePath { get; set; }
        public int TabItemTabID { get; set; }
    }
}
