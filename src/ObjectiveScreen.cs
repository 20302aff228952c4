/*
 * Enable shows the screen by activating the object it sits on.
 */
using UnityEngine;

public class ObjectiveScreen : MonoBehaviour
{
    public void Enable()
    {
        gameObject.SetActive(true);
    }
}
