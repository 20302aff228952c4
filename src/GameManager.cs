/*
 * A singleton, looked up on first use, that hands out the inspector's batsman striker and starts a
 * match by having SoundManager play the match-start line.
 */
using UnityEngine;

/// <summary>
/// Starts the match and holds the batsman on strike.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField] private BatsmanStriker m_BatsmanStriker;

    private static GameManager _instance;

    public static GameManager Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new search runs.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    public BatsmanStriker BatsmanStriker => m_BatsmanStriker;

    public void StartGame()
    {
        SoundManager.Instance.PlayMatchStartAudio();
    }
}
