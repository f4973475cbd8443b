/*
 * Shows a button that starts the arena map, but only after its asset bundle is on the device. Init
 * decides whether the button appears at all. While the bundle still has to be downloaded, the
 * button is hidden and a downloading panel is shown. Update keeps re-checking the bundle until it
 * no longer needs downloading.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaButton : MonoBehaviour
{
    /// <summary>
    /// Button that goes to story to play arena map if user wants to.
    /// </summary>
    public Button button;

    public GameObject downloadingContainer;
    
    /// <summary>
    /// Bundle id passed to the asset bundle manager to check whether the arena map still has to be
    /// downloaded.
    /// </summary>
    const string mapId = "arena";

    bool hasToDownload = false;

    /// <summary>
    /// Timer built with 1 and advanced with unscaled delta time, so the re-check is not affected by
    /// time scale.
    /// </summary>
    CounterTimer timer = new CounterTimer(1);

    public void Awake()
    {
        button.onClick.AddListener(OnButtonClick);
    }

    public void Init()
    {
        // When multiplayer is off, the button stays hidden and the downloading panel is left as it
        // is.
        if(GameData.Instance.PlayerData.IsMultiplayerEnabled)
        {
            RefreshDownloading();
        }
        else
        {
            button.gameObject.SetActive(false);
        }
    }

    void OnButtonClick()
    {
        // Guards the transition in case a click arrives while the bundle is still missing.
        if (hasToDownload)
        {
            return;
        }

        MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoPvpArena");
    }

    private void RefreshDownloading()
    {
        hasToDownload = MonoBehaviorSingleton<AssetBundlesManager>.Instance.HasToDownloadBundle(mapId);
        // The button and the downloading panel are always shown in opposite states.
        button.gameObject.SetActive(!hasToDownload);
        downloadingContainer.SetActive(hasToDownload);
    }

    public void Update()
    {
        // Polling stops once a check reports the bundle is present, because hasToDownload then
        // stays false.
        if (hasToDownload && timer != null)
        {
            timer.Update(Time.unscaledDeltaTime);

            if (timer.Finished)
            {
                timer.Reset();
                RefreshDownloading();
            }
        }
    }
}
