/*
 * Shows the remaining time and a progress bar for the player's available XP boost, and hides the
 * container when there is none. It refreshes on enable and then each time its 1.0 CounterTimer
 * finishes; the timer is advanced with unscaled delta time, so a zero time scale does not stop it.
 */
using UnityEngine;

public class TeamXpBoostBar : MonoBehaviour
{
    public GameObject container;
    public GUI3DText timerText;
    public GUI3DProgressBar progressBar;

    private CounterTimer timer = new CounterTimer(1.0f);

    public void Update()
    {
        timer.Update(Time.unscaledDeltaTime);
        if (timer.Finished)
        {
            Refresh();
            timer.Reset();
        }
    }

    public void OnEnable()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (GameData.Instance.PlayerData == null)
        {
            return;
        }

        int currentTime = MonoBehaviorSingleton<GameServer>.Instance.GetServerTimeNow();
        ActiveBoostData availableXpBoost = GameData.Instance.PlayerData.ActiveBoosts.GetAvailableXpBoost(currentTime);
        if (availableXpBoost != null)
        {
            container.gameObject.SetActive(true);
            timerText.SetTags(DateUtil.FormatTimeToSmallDHMS(availableXpBoost.ExpirationTime - currentTime));
            // Progress is the remaining time divided by 43200, as a percentage: 21600 remaining
            // gives 50.
            progressBar.progress = (availableXpBoost.ExpirationTime - currentTime) / 43200f * 100f;
        }
        else
        {
            container.gameObject.SetActive(false);
        }
    }
}
