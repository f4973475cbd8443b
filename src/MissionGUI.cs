using UnityEngine;

/// <summary>
/// One mission row: description, progress towards the goal, and the claim mark once claimable.
/// </summary>
public class MissionGUI : GUI3DScrollListItem<MissionEntry>
{
	public GUI3DText description;
	public GUI3DText progress;
	public GameObject claimableContainer;

	protected override void OnInit()
	{
		Refresh();
	}

	/// <summary>
	/// Progress shows as "progress goal" tags, capped at the goal.
	/// </summary>
	public void Refresh()
	{
		PlayerMissionData mission = GameData.Instance.PlayerData.Missions.Find(x => x.MissionId == dataItem.Id);
		description.SetTags(dataItem.DescriptionLocalizable.ToString());
		progress.SetTags(Mathf.Min(mission != null ? mission.Progress : 0, dataItem.Goal), dataItem.Goal);
		claimableContainer.SetActive(dataItem.CanBeClaimed);
	}
}
