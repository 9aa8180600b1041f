/*
 * Empty script on chickens; a catch sets its enabled flag false.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour {
}
