/*
 * Empty script on rabbits; a catch sets its enabled flag false.
 */
using UnityEngine;

public class RandomMove2 : MonoBehaviour {
}
