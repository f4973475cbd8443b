using UnityEngine;

/// <summary>
/// Pooled prize widget handed out by ServerPrizeGUIManager.
/// </summary>
public class ServerPrizeGUI : MonoBehaviour
{
}
