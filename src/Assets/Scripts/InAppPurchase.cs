/*
 * Declares an empty Unity component that adds no fields or behaviour.
 */
using UnityEngine;

public class InAppPurchase : MonoBehaviour {
}
