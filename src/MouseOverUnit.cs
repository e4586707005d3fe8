/*
 * Zooms a resting card for reading. Hovering moves it to the world origin at unit scale with no
 * rotation, moves the stamp and its shadow to Layer 3 and plays an open sound. Pressing or leaving
 * the card puts back the recorded rotation and scale and returns both renderers to Layer 5.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MouseOverUnit : MonoBehaviour
{
    Unit unit;
    SpriteRenderer stamp;
    SpriteRenderer shadow;
    Vector3 originalP;
	Quaternion originalR;
	Vector3 originalS;
	public AudioClip openClip;
	AudioSource openSound; 

	void Awake(){
		originalP = transform.position;
		originalR = transform.rotation;
		originalS = transform.localScale;
		stamp = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();
		shadow = GameObject.FindGameObjectWithTag("Respawn").GetComponent<SpriteRenderer>();
		openSound = GetComponent<AudioSource>();
		unit = GetComponent<Unit>();
	}
	/// <summary>
	/// Called by Unit once it reaches its end point, replacing the pose captured in Awake.
	/// </summary>
	public void UpdateTransform(Transform tr){
		originalP = tr.position;
		originalR = tr.rotation;
		originalS = tr.localScale;
	}

	void OnMouseEnter(){
		// Skipped while the stamp is carried or the card is still sliding in or out.
		if(!GameManager.movingStamp && !unit.leaving && !unit.entering){
			transform.position = new Vector3(0,0,0);
			transform.rotation = Quaternion.identity;
			transform.localScale = new Vector3(1,1,1);
			stamp.sortingLayerName = "Layer 3";
			shadow.sortingLayerName = "Layer 3";
			openSound.clip = openClip;
			openSound.Play();
		}
			
		
	}
	void OnMouseDown(){
		RevertTransform();
	}
	void OnMouseExit(){
		RevertTransform();
	}
	void RevertTransform(){
		transform.rotation = originalR;
		transform.localScale = originalS;
		stamp.sortingLayerName = "Layer 5";
		shadow.sortingLayerName = "Layer 5";
	}
}
