using UnityEngine;

/// <summary>
/// Pooled daily reward widget handed out by ServerPrizeGUIManager.
/// </summary>
public class DailyRewardsGUI : MonoBehaviour
{
}
