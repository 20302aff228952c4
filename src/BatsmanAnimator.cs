/*
 * Drives the batsman's Animator by turning shot, leave, ready, win and lose requests into trigger
 * names, picking an idle variant through a float, and freezing animation for a while. Awake caches
 * the Animator, so every other method needs it to have run first. Shot timing is not handled here
 * but passed on to the BatsmanStriker assigned in the Inspector.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The eight shots; PlayShot maps each to an Animator trigger, and SoundManager picks shot
/// commentary by the same value.
/// </summary>
public enum BatsmanShot
{
    LateCut,
    Cut,
    SquareCut,
    CoverDrive,
    StraightDrive,
    OnDrive,
    Pull,
    Hook
}

public class BatsmanAnimator : MonoBehaviour
{
    [SerializeField] private BatsmanStriker m_BatsmanStriker;

    private Animator m_Animator;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Each case sets a trigger named exactly like the enum member, so the Animator controller must
    /// define a trigger for all eight names.
    /// </summary>
    public void PlayShot(BatsmanShot batsmanShot)
    {
        switch (batsmanShot)
        {
            case BatsmanShot.LateCut:
                m_Animator.SetTrigger("LateCut");
                break;

            case BatsmanShot.Cut:
                m_Animator.SetTrigger("Cut");
                break;

            case BatsmanShot.SquareCut:
                m_Animator.SetTrigger("SquareCut");
                break;

            case BatsmanShot.CoverDrive:
                m_Animator.SetTrigger("CoverDrive");
                break;

            case BatsmanShot.StraightDrive:
                m_Animator.SetTrigger("StraightDrive");
                break;

            case BatsmanShot.OnDrive:
                m_Animator.SetTrigger("OnDrive");
                break;

            case BatsmanShot.Pull:
                m_Animator.SetTrigger("Pull");
                break;

            case BatsmanShot.Hook:
                m_Animator.SetTrigger("Hook");
                break;
        }
    }

    public void LeaveTheBall()
    {
        m_Animator.SetTrigger("LeaveBall");
    }

    /// <summary>
    /// Forwards to the BatsmanStriker assigned in the Inspector, so the striker's timing logic can
    /// be reached through this component.
    /// </summary>
    public void SetShotTiming()
    {
        m_BatsmanStriker.SetShotTiming();
    }

    /// <summary>
    /// Re-enables and rebinds the Animator, which resets it to its default state, then picks an
    /// idle variant: integer Random.Range(1, 3) excludes 3, so RandomIdle is set to 1 or 2.
    /// </summary>
    public void SetRandomIdle()
    {
        m_Animator.enabled = true;
        m_Animator.Rebind();
        int randomNumber = Random.Range(1, 3);
        m_Animator.SetFloat("RandomIdle", randomNumber);
    }

    public void Ready()
    {
        m_Animator.SetTrigger("Ready");
    }

    /// <summary>
    /// Celebrate and Lose re-enable the Animator first, so their triggers still play if
    /// HoldAnimation had frozen it.
    /// </summary>
    public void Celebrate()
    {
        m_Animator.enabled = true;
        m_Animator.SetTrigger("Win");
    }

    public void Lose()
    {
        m_Animator.enabled = true;
        m_Animator.SetTrigger("Lose");
    }

    /// <summary>
    /// Freezes the Animator for three seconds of scaled time. Calling it again starts a second
    /// coroutine, and the first one to finish re-enables the Animator.
    /// </summary>
    public void HoldAnimation()
    {
        StartCoroutine(WaitAndEnableAnimator(3));
    }

    IEnumerator WaitAndEnableAnimator(float waitTime)
    {
        m_Animator.enabled = false;
        yield return new WaitForSeconds(waitTime);
        m_Animator.enabled = true;
    }
}
