/// <summary>
/// Asks, twice, before the device moves to the platform account's existing squad; closes with Yes
/// or No.
/// </summary>
public class ConfirmSyncExistingAccountPopup : GUI3DPopup
{
	public static void Show(bool first, ValidateSyncAccountResponseData data, OnPopupCloseHandler onClose)
	{
		string text = GUI3DLocalization.Instance.GetText("ConfirmationPopup", first ? "SYNC_EXISTING_ACCOUNT" : "SYNC_EXISTING_ACCOUNT_AGAIN");
		GUI3DPopupManager.Instance.ShowPopup("ConfirmSyncExistingAccountPopup", text, null, null, onClose, null);
	}
}
