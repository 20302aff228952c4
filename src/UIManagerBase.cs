/*
 * Shared base for the menu and game UI managers that loads scenes by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public enum SceneType
{
    Menu,
    Tutorial,
    Game
}

public class UIManagerBase : MonoBehaviour
{
    public void LoadScene(SceneType sceneType)
    {
        switch (sceneType)
        {
            case SceneType.Menu:
                SceneManager.LoadScene(0);
                break;

            case SceneType.Tutorial:
                SceneManager.LoadScene(1);
                break;

            // Random.Range(0, 2) yields 0 or 1 with equal chance, so the game scene is build index
            // 2 or 3; Menu is 0 and Tutorial is 1, so the build order must match.
            case SceneType.Game:
                int randomNumber = Random.Range(0, 2);

                if (randomNumber == 0)
                {
                    SceneManager.LoadScene(2);
                }
                else if (randomNumber == 1)
                {
                    SceneManager.LoadScene(3);
                }

                break;
        }
    }
}
