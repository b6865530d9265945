/*
 * Two kinds of Tab: AddCustomTab gives CustomTab, AddItemsTab gives ItemTab.
 */
namespace KonobaLib
{
    public enum TabType
    {
        CustomTab,
        ItemTab
    }
}
