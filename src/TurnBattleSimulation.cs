/// <summary>
/// Turn battle simulation; only its phase configuration is used here.
/// </summary>
public class TurnBattleSimulation
{
	public class SimulationPhaseConfiguration
	{
		public bool HasBoss;
	}
}
