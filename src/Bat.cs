/*
 * Stores a serialized ball force and a ball-direction transform for the bat.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    [SerializeField] private float m_BallForce;

    public Transform ballDirection;

    private void OnCollisionEnter(Collision collision)
    {
      
    }
}
