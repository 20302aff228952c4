/*
 * Shows tutorial panels one at a time in array order, pausing the game with Time.timeScale while
 * each is up and resuming when it is dismissed. A shared 1-based counter tracks the current panel,
 * so ShowTutorial must run before DisableCurrentTutorial or CheckLastTutorial refer to a panel.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [SerializeField] private GameObject[] m_Tutorials;

    private int m_CurrentTutorial;
    
    private static TutorialManager _instance;

    public static TutorialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }

            return _instance;
        }
    }

    public void ShowTutorial()
    {
        StartCoroutine(WaitAndShowTutorial(0.2f));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the delay never finishes while a panel has the game
    /// paused. Example with 4 panels: successive calls show panels 1, 2, 3 and 4, then wrap to 1;
    /// the second panel also turns on the input screen's power button.
    /// </summary>
    IEnumerator WaitAndShowTutorial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_CurrentTutorial++;
        if (m_CurrentTutorial > m_Tutorials.Length)
        {
            m_CurrentTutorial = 1;
        }

        if (m_CurrentTutorial == 2)
        {
            UIManager.Instance.inputScreen.TogglePowerButton(true);
        }
      m_Tutorials[m_CurrentTutorial - 1].SetActive(true);
      Time.timeScale = 0;
    }

    public void DisableCurrentTutorial()
    {
        m_Tutorials[m_CurrentTutorial - 1].SetActive(false);
        Time.timeScale = 1;
    }

    /// <summary>
    /// When the current panel is the second to last (for example 3 of 4), the last panel is shown
    /// at once and tap-to-continue is hidden; the counter is not advanced.
    /// </summary>
    public void CheckLastTutorial()
    {
        if (m_CurrentTutorial == m_Tutorials.Length - 1)
        {
            m_Tutorials[m_Tutorials.Length - 1].SetActive(true);
            UIManager.Instance.tapToContinue.SetActive(false);
        }
    }

    /// <summary>
    /// Returns to the menu scene, which UIManagerBase.LoadScene loads as build index 0.
    /// </summary>
    public void TutorialCompletedClick()
    {
        UIManager.Instance.LoadScene(SceneType.Menu);
    }
}
