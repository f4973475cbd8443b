/// <summary>
/// Capa que intercepta ServerPrizeGUI y DailyRewardsGUI para usar un Pool
/// </summary>

using UnityEngine;
using TextRes = TextConstants;

/// <summary>
/// Hands out ServerPrizeGUI and DailyRewardsGUI instances from pools that PoolManager finds by
/// prefab name. Each pool is looked up on first use and kept in a field.
/// </summary>
public class ServerPrizeGUIManager : MonoBehaviorSingleton<ServerPrizeGUIManager> {
	public GameObject serverPrizeGUIPrefab;
	private Pool serverPrizePool;
	public GameObject rewardsPrizeGUIPrefab;
	private Pool rewardsPrizePool;

	
	
	/// <summary>
	/// Only checks that each prefab carries the expected component. A mismatch is logged, not
	/// thrown, so the manager still initializes.
	/// </summary>
	protected override void Initialize() {
		base.Initialize();
		
		if (!serverPrizeGUIPrefab.GetComponent<ServerPrizeGUI>()) {
			Debug.LogError("No item of type " + typeof(ServerPrizeGUI) + " found in item " + serverPrizeGUIPrefab, this);	
		}
		
		if (!rewardsPrizeGUIPrefab.GetComponent<DailyRewardsGUI>()) {
			Debug.LogError("No item of type " + typeof(DailyRewardsGUI) + " found in item " + rewardsPrizeGUIPrefab, this);
		}
	}
	
	/// <summary>
	/// Returns one retrieved pool object per slot, so a count of zero gives an empty array without
	/// touching the pool. If the lookup fails, the field stays unset, so the next call tries the
	/// lookup again.
	/// </summary>
	public ServerPrizeGUI[] GetServerPrizeGUI(int count) {
		ServerPrizeGUI[] serverPrizeGUIs = new ServerPrizeGUI[count];
		
		if (!serverPrizePool) {
			serverPrizePool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(serverPrizeGUIPrefab.name);
		
		
			if (!serverPrizePool) {
				Debug.LogError("No pool with item " + serverPrizeGUIPrefab.name + " found", this);
			}
		}
		
		for (int i = 0; i < serverPrizeGUIs.Length; i++) {
			PoolGameObject new_go = serverPrizePool.Retrieve();
			serverPrizeGUIs[i] = new_go.GetComponent<ServerPrizeGUI>();
		}
		
		return serverPrizeGUIs;	
	}
	
	/// <summary>
	/// Single-item form of the method above, with the same lazy pool lookup and logging.
	/// </summary>
	public ServerPrizeGUI GetServerPrizeGUI() {
		
		if (!serverPrizePool) {
			serverPrizePool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(serverPrizeGUIPrefab.name);
					
			if (!serverPrizePool) {
				Debug.LogError("No pool with item " + serverPrizeGUIPrefab.name + " found", this);
			}
		}
		
		
		PoolGameObject new_go = serverPrizePool.Retrieve();
		ServerPrizeGUI serverPrizeGUI = new_go.GetComponent<ServerPrizeGUI>();
		
		
		return serverPrizeGUI;	
	}
	
	/// <summary>
	/// Same pattern as the ServerPrizeGUI array method, but for the rewards prefab and its own pool
	/// field.
	/// </summary>
	public DailyRewardsGUI[] GetRewardPrizeGUI(int count) {
		DailyRewardsGUI[] dailyRewardPrizeQUIs = new DailyRewardsGUI[count];
		
		if (!rewardsPrizePool) {
			rewardsPrizePool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool(rewardsPrizeGUIPrefab.name);
		
		
			if (!rewardsPrizePool) {
				Debug.LogError("No pool with item " + rewardsPrizeGUIPrefab.name + " found", this);
			}
		}
		
		for (int i = 0; i < dailyRewardPrizeQUIs.Length; i++) {
			PoolGameObject new_go = rewardsPrizePool.Retrieve();
			dailyRewardPrizeQUIs[i] = new_go.GetComponent<DailyRewardsGUI>();
		}

		return dailyRewardPrizeQUIs;
	}
	
	/// <summary>
	/// A null array is ignored. Otherwise each element goes back to its pool through the
	/// PoolGameObject on the same GameObject.
	/// </summary>
	public void ReturnPoolObjects(ServerPrizeGUI[] serverPrizeGUIs) {
		if (serverPrizeGUIs == null) {
			return;
		}
		for (int i = 0; i < serverPrizeGUIs.Length; i++) {
			serverPrizeGUIs[i].GetComponent<PoolGameObject>().Return();	
		}
	}
}
