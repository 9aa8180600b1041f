/*
 * Wandering critter: a timer periodically rolls a random switch among patrol, idle and attack;
 * patrol moves it forward while its yaw rate swings back and forth; after a fixed lifetime it
 * plays its die clip and is removed.
 */
using UnityEngine;

[System.Serializable]
public partial class EnAn_critterBehavior : MonoBehaviour {
	public EnAn_critterBehavior() {
		state = 1; // 1:patrol, 2:idle, 3:die, 4:Attack
		behavChangeTime = 1;
		right = true;
		moveSpeed = 0.65f;
		moveAnimSpeed = 1.0f;
		rotSpeed = 1.0f;
		rotTreshold = 80;
		killTime = 30;
	}
	
	public virtual void Start () {
		// The integer overload gives 1, 2 or 3 seconds.
		behavChangeTime = Random.Range(1,4);
		timeOfChange = Random.Range(0,3);
		xStart = transform.position.x;
		zStart = transform.position.z;
		animation["move"].speed = moveAnimSpeed;
	}
	
	public virtual void Update () {
		timeCounter += Time.deltaTime;
		killTimeCounter += Time.deltaTime;
		
		if (timeCounter > behavChangeTime) {
			timeCounter = 0;
			
			// stateChangeDone lets only one transition block run per tick, so a state entered here
			// is not rolled again by the blocks below in the same tick.
			if (state == 1 && !stateChangeDone) {
				rnd = Random.Range(0,100);
				if (rnd < 10) state = 2; //PatrolToIdle
				if (rnd > 10 && rnd < 20) state = 4; //PatrolToAttack
				// This choice runs even after a switch; a roll of 70 stays in patrol, uses move2
				// and rolls again in 0.5 s.
				if (rnd < 60) {
					useMove2 = false;
					behavChangeTime = Random.Range(1,4);
				}
				else {
					useMove2 = true;
					behavChangeTime = 0.5f;
				}
				stateChangeDone = true;
			}
			
			if (state == 2 && !stateChangeDone) {
				rnd = Random.Range(0,100);
				if (rnd < 50) state = 1; //IdleToPatrol
				if (rnd > 75) state = 4; //IdleToAttack
				stateChangeDone = true;
			}
			
			if (state == 4 && !stateChangeDone) {
				rnd = Random.Range(0,100);
				if (rnd < 50) state = 1; //AttackToPatrol
				if (rnd > 75) state = 2; //AttackToIdle
				stateChangeDone = true;
			}
			
			stateChangeDone = false;
		}
		
		// After killTime seconds the object is destroyed 4 s later, giving the die clip time to
		// play; nothing leaves state 3, so this runs once.
		if (killTimeCounter > killTime && state != 3) {
			Destroy(gameObject,4);
			state = 3;
		}
		
		if (state == 1) {
			rotTimeCounter += Time.deltaTime;
			if (rotTimeCounter > timeOfChange) {
				right = !right;
				timeOfChange = Random.Range(0,3);
				rotTimeCounter = 0;
			}
			
			// Rotation check
			if (right) lendulet -= 10 * Time.deltaTime * rotSpeed;
			if (right == false) lendulet += 10 * Time.deltaTime * rotSpeed;
			// lendulet moves by 10 × rotSpeed per second and is clamped to ±rotTreshold, reversing
			// there.
			if (lendulet > rotTreshold) {
				lendulet = rotTreshold;
				right = true;
			}
			if (lendulet < -rotTreshold) {
				lendulet = -rotTreshold;
				right = false;
			}
			
			// Rotation
			transform.Rotate (0, lendulet * Time.deltaTime * rotSpeed, 0);
			
			// Movement
			transform.Translate(new Vector3(0,0,moveSpeed) * Time.deltaTime);
			
			// Move animation
			if (!animation.IsPlaying("move") && !move2) {
				animation.CrossFade("move",0.3f);
				animation["move"].speed = moveAnimSpeed;
			}
			
			if (move2) {
				// Blend back to "move" when "move2" is no longer wanted.
				if (!animation.IsPlaying("move") && !useMove2) {
					animation.CrossFade("move",0.3f);
					animation["move"].speed = moveAnimSpeed;
				}
				
				// Blend to "move2" when it is wanted.
				if (!animation.IsPlaying("move2") && useMove2) {
					animation.CrossFade("move2",0.3f);
					animation["move2"].speed = moveAnimSpeed;
				}
			}
			
		}
		
		if (state == 2 && !animation.IsPlaying("idle")) animation.CrossFade("idle",0.3f);
		if (state == 3 && !animation.IsPlaying("die")) animation.CrossFade("die");
		// Attack reuses the idle clip with a slower fade.
		if (state == 4 && !animation.IsPlaying("idle")) animation.CrossFade("idle",0.5f);
		
	}
	public virtual void Main () {
	}
}
