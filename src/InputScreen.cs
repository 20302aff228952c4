/*
 * Shows or hides its inspector-set power button by activating that object.
 */
using UnityEngine;

public class InputScreen : MonoBehaviour
{
    [SerializeField] private GameObject m_PowerButton;

    public void TogglePowerButton(bool isOn)
    {
        m_PowerButton.SetActive(isOn);
    }
}
