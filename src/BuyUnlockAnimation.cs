/*
 * Declares an empty component; attached to an object, it adds nothing.
 */
using UnityEngine;

public class BuyUnlockAnimation : MonoBehaviour
{
}
