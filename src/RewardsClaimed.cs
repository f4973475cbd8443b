using System;

/// <summary>
/// Lists the prizes just claimed, one "type xamount" line each, under a title for the kind of
/// reward.
/// </summary>
public class RewardsClaimed : GUI3DPopup
{
	public static GUI3DPopup ShowPopup(PrizeResult[] prizes, RewardsClaimedType type, OnPopupCloseHandler onClose)
	{
		string text = string.Join("\n", Array.ConvertAll(prizes, prize => prize.ServerPrize.PrizeType + " x" + prize.ServerPrize.PrizeAmount));
		string title = GUI3DLocalization.Instance.GetText("RewardsClaimed", type.ToString().ToUpperInvariant());
		return GUI3DPopupManager.Instance.ShowPopup("RewardsClaimed", text, title, null, onClose, null);
	}
}
