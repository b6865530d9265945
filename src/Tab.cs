/*
 * Plain record of one tab: ID, name, TabType and ASCXPath.
 */
namespace KonobaLib
{
    public class Tab
    {
        public int TabID { get; set; }
        public string TabName { get; set; }
        public TabType TabType { get; set; }
        public string ASCXPath { get; set; }
    }
}
