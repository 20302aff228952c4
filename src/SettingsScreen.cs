using UnityEngine;

public class SettingsScreen : MonoBehaviour
{
    /// <summary>
    /// Applies the saved volume.
    /// </summary>
    public void SetVolume()
    {
        AudioListener.volume = PlayerManager.Instance.playerData.volume;
    }
}
