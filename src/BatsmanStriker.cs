using UnityEngine;

public class BatsmanStriker : MonoBehaviour
{
    public BatsmanShot BatsmanShot { get; set; }

    /// <summary>
    /// The time at which the shot was timed, set by SetShotTiming.
    /// </summary>
    public float ShotTiming { get; private set; }

    public void SetShotTiming()
    {
        ShotTiming = Time.time;
    }
}
