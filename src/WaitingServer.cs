using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Waiting panel that offers a restart after waitingDuration. Each enable and each press of Wait
/// restarts a timer and hides both containers. When the timer finishes, the restart option appears.
/// Restart asks for confirmation, and confirming reports a restart error to the game server.
/// </summary>
public class WaitingServer : MonoBehaviour
{
    public int waitingDuration;

    public GameObject restartContainer;
    public GameObject confirmContainer;

    public Button restartButton;
    public Button waitButton;
    public Button confirmRestartButton;
    public Button cancelRestartButton;

    private CounterTimer timer;

    public void Awake()
    {
        restartButton.onClick.AddListener(OnRestartButton);
        waitButton.onClick.AddListener(OnWaitButton);
        confirmRestartButton.onClick.AddListener(OnConfirmRestartButton);
        cancelRestartButton.onClick.AddListener(OnCancelRestartButton);
    }

    public void OnEnable()
    {
        restartContainer.SetActive(false);
        confirmContainer.SetActive(false);
        // A new timer on each enable means each time the panel opens the wait starts over.
        timer = new CounterTimer(waitingDuration);
    }

    public void Update()
    {
        if (timer != null)
        {
            // Finished is checked before the timer is advanced, so the restart container appears
            // one frame after the timer runs out. Setting the timer to null stops it until Wait or
            // the next enable.
            if (timer.Finished)
            {
                timer = null;
                restartContainer.SetActive(true);
            }
            else
            {
                timer.Update(Time.unscaledDeltaTime);
            }
        }
    }

    void OnWaitButton()
    {
        restartContainer.SetActive(false);
        confirmContainer.SetActive(false);
        timer = new CounterTimer(waitingDuration);
    }

    void OnRestartButton()
    {
        confirmContainer.SetActive(true);
    }

    void OnCancelRestartButton()
    {
        confirmContainer.SetActive(false);
    }

    void OnConfirmRestartButton()
    {
        // The restart goes through the server's error handling with the Restart type instead of
        // being done here.
        MonoBehaviorSingleton<GameServer>.Instance.SetError("Simulated Error", GameServerErrorType.Restart);
    }
}
