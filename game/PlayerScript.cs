/*
 * Empty script on the player; its enabled flag stands for the controls.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
}
