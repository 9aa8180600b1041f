/*
 * Handles the fox touching an object tagged "Enemy": it freezes player control and the on-screen
 * controls, plays the kill animations, and switches to a second camera in slow motion. It also
 * adds score and a kill count chosen by the creature's name and shows a short flash label.
 * Collision_Action gives control back after one scaled second. The score field is copied to
 * PlayerPrefs every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class foxcollision : MonoBehaviour {
	private string LastHitObject;
	public Camera MainCam, SecondCam;
	public GameObject joystick1, joystick2;
	int ScoreValue;
	public TextMesh scoretextmesh, flash_text;
	public GameObject pauseBtn;
	public AudioClip chickensound, frogSound, ratSound, SquirrelSound;

	// Use this for initialization
	void Start () {
		// Clears the stored score at scene start so it matches the field, which also starts at 0.
		PlayerPrefs.SetInt ("ScoreValue", 0);
		PlayerPrefs.Save ();
	}
	
	// Update is called once per frame
	void Update () {
		scoretextmesh.text = ScoreValue.ToString ();
		// Saving every frame keeps the stored "ScoreValue" equal to the live score after each
		// kill.
		PlayerPrefs.SetInt ("ScoreValue", ScoreValue);
		PlayerPrefs.Save ();
	}

	void OnCollisionEnter (Collision foxwith){
		if(foxwith.collider.tag == "Enemy"){
			pauseBtn.SetActive (false);
			gameObject.animation.Stop ();
			gameObject.GetComponentInParent<PlayerScript>().enabled =false;
			joystick1.renderer.enabled =false;
			joystick2.renderer.enabled =false;
						
			foxwith.collider.gameObject.animation.Stop ();
			gameObject.transform.LookAt(foxwith.collider.gameObject.transform);

			// Chicken and Rabbit each have their own mover and a "death" clip; any other enemy
			// name falls through and expects EnAn_critterBehavior and a "die" clip.
			if(foxwith.gameObject.name.Equals("Chicken")){
				foxwith.collider.gameObject.GetComponent<RandomMove>().enabled = false;
				foxwith.collider.gameObject.animation.Play("death");
			}else if(foxwith.gameObject.name.Equals("Rabbit")){
				foxwith.collider.gameObject.GetComponent<RandomMove2>().enabled = false;
				foxwith.collider.gameObject.animation.Play("death");
			}else{
				foxwith.collider.gameObject.GetComponent<EnAn_critterBehavior>().enabled = false;
				foxwith.collider.gameObject.animation.Play("die");
			}


			// Coroutine waits use scaled time, so at 0.2 the one-second wait in Collision_Action
			// lasts about 5 real seconds.
			Time.timeScale = 0.2f;
			MainCam.enabled =false;
			SecondCam.enabled =true;
			SecondCam.animation.Play ();
			// Retagging stops the same creature from triggering this branch again.
			foxwith.collider.tag = "Untagged";
			// This must be set before IncreaseCountValue, which scores by this name.
			LastHitObject = foxwith.collider.gameObject.name;
			foxwith.collider.gameObject.transform.LookAt(gameObject.transform);
			StartCoroutine (Collision_Action ());

			IncreaseCountValue();
			gameObject.animation.Play("attack 2");
			// CompleteOthers makes the attack play a second time after the current run finishes.
			gameObject.animation.PlayQueued("attack 2", QueueMode.CompleteOthers);	
			StartCoroutine(delay());

			// Names not listed here play no sound.
			switch(foxwith.collider.gameObject.name){
			case "Rat":
			case "Rabbit":
			case "Spider":
				Camera.main.audio.PlayOneShot(ratSound);
				break;
			
			case "Chicken":
				Camera.main.audio.PlayOneShot(chickensound);
				break;
			
			case "Squirrel":
				Camera.main.audio.PlayOneShot(SquirrelSound);
				break;
			
			case "Frog":
			case "Turtle":
				Camera.main.audio.PlayOneShot(frogSound);
				break;
			}
		}
	}

	void OnCollisionExit(Collision foxwith){
	}

	IEnumerator Collision_Action () {
		yield return new WaitForSeconds (1);
		// Undoes the turn that LookAt made toward the creature.
		gameObject.transform.localRotation = Quaternion.Euler (0,0,0);
		MainCam.enabled =true;
		SecondCam.enabled =false;
		gameObject.GetComponentInParent<PlayerScript>().enabled =true;
		joystick1.renderer.enabled =true;
		joystick2.renderer.enabled =true;
		pauseBtn.SetActive (true);
		Time.timeScale = 1;

	}

	void IncreaseCountValue(){
		// A name not listed adds no score and leaves flash_text as it was.
		switch (LastHitObject) {
		case "Chicken":
			SetGameObjectives.total_Chicken_Count ++;
			ScoreValue += Scoring.ChickenScore;
			flash_text.text = "CHICKEN + " + Scoring.ChickenScore;
			break;
		case "Frog":
			SetGameObjectives.total_Frog_Count ++;
			ScoreValue += Scoring.FrogScore;
			flash_text.text = "Frog + " + Scoring.FrogScore;
			break;
		case "Squirrel":
			SetGameObjectives.total_Squirrel_Count ++;
			ScoreValue += Scoring.SquirrelScore;
			flash_text.text = "Squirrel + " + Scoring.SquirrelScore;
			break;
		case "Turtle":
			SetGameObjectives.total_Turtule_Count ++;
			ScoreValue += Scoring.TurtuleScore;
			flash_text.text = "Turtle + " + Scoring.TurtuleScore;
			break;
		case "Rat":
			SetGameObjectives.total_Rat_Count ++;
			ScoreValue += Scoring.RatScore;
			flash_text.text = "Rat + " + Scoring.RatScore;
			break;
		case "Rabbit":
			SetGameObjectives.total_Rabi_Count ++;
			ScoreValue += Scoring.RabiScore;
			flash_text.text = "Rabbit + " + Scoring.RabiScore;
			break;
		case "Spider":
			SetGameObjectives.total_Spider_Count ++;
			ScoreValue += Scoring.SpiderScore;
			flash_text.text = "Spider + " + Scoring.SpiderScore;
			break;

		}
	}

	IEnumerator delay(){
		// This runs while time is still slowed to 0.2, so the label stays up for about 2.5 real
		// seconds.
		yield return new WaitForSeconds (0.5f);
		flash_text.text = string.Empty;
	}
}
