/*
 * A MonoBehaviour that adds no fields or methods of its own.
 */
using UnityEngine;

public class LevelFailScreen : MonoBehaviour
{
}
