using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void ServerFillsPlayer()
	{
		StartServer();
		Assert.False(string.IsNullOrEmpty(GameData.Instance.PlayerData.SquadData.Name));
	}
}
