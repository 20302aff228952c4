/*
 * Adds no members; the menu shows it by activating its object.
 */
using UnityEngine;

public class SelectMatchScreen : MonoBehaviour
{
}
