/*
 * Holds the game scene's screens and pop-ups, which other code reaches through the lazily found
 * static Instance. On start it shows the objective screen and applies the saved volume to the
 * pause screen.
 */
using UnityEngine;

public class UIManager : UIManagerBase
{
    [Header("Screens")] public ObjectiveScreen objectiveScreen;
    public PlayerSelectionScreen playerSelectionScreen;
    public InputScreen inputScreen;
    public PauseScreen pauseScreen;
    public LevelClearScreen levelClearScreen;
    public LevelFailScreen levelFailScreen;
    public LevelFailScreen matchTieScreen;
    public OneMoreChance oneMoreChance;


    [Header("Others")] public GameObject tapToContinue;

    private static UIManager _instance;

    public static UIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManager>();
            }

            return _instance;
        }
    }


    /// <summary>
    /// Skips the objective screen in test-player mode, where PlayerManager has already opened the
    /// input screen and started the game.
    /// </summary>
    private void Start()
    {
        if (!PlayerManager.Instance.testPlayer)
        {
            objectiveScreen.Enable();
        }
        
        pauseScreen.SetVolume();
    }
}
