/// <summary>
/// Scroll list binding ShopEntry data to ShopEntryGUI rows.
/// </summary>
public class ShopScrollList : GUI3DScrollListData<ShopEntryGUI, ShopEntry>
{
}
