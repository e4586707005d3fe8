/*
 * Adds binning to a draggable card: releasing it with the pointer above 900 and 500 screen pixels
 * plays a sound and censors it 0.3 seconds later.
 */
using UnityEngine;

public class UnitDragBehaviour : Draggable
{
    AudioSource AS;
    public AudioClip trashcan;

    void Start(){

        AS = GetComponent<AudioSource>();
    }

    void OnMouseUp(){
        if(Input.mousePosition.x > 900){
            if(Input.mousePosition.y > 500){
                AS.clip = trashcan;
                AS.Play();
                Invoke("Censor",0.3f);
            }
        }      
    }
    void Censor(){
        GetComponent<Unit>().Censor();
    }
}
