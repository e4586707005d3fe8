/*
 * Lets the player drag a stamp onto the card tagged Unit. Releasing it within maxDistance of that
 * card plays the stamp sound and passes the card. While held, it sets GameManager.movingStamp,
 * which stops cards zooming on hover, and after release it glides back to baseTransform.
 */
using UnityEngine;

public class StampBehaviour : MonoBehaviour
{
    Transform tr;
    public Transform baseTransform;
    public Collider2D collider;
    public AudioSource stampAudio;


    public float yOffset;            
    Vector3 mouseOffset;            
    public float maxDistance;
    public float speed;
    bool goingBack;

    void OnMouseDown(){
        // Lifting the sprite by yOffset and offsetting the collider by the opposite amount keeps
        // the clickable area where the stamp was.
        tr.Translate(0,yOffset,0);
        collider.offset = new Vector2(0,-yOffset);
        Vector3 mousePos = Input.mousePosition;
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        mouseOffset = tr.position - mousePos;
        GameManager.movingStamp = true;
        goingBack = false;
        
    }

    void Awake(){
        tr = GetComponent<Transform>();
        stampAudio = GetComponent<AudioSource>();
        GameManager.movingStamp = false;
    }
    void Update(){
        // goingBack stays true until the next press, so the stamp keeps tracking the base after it
        // arrives.
        if(goingBack)
            tr.position = Vector3.MoveTowards(tr.position,baseTransform.position,speed * Time.deltaTime);
    }
    void BackToBase(){
        goingBack = true;
        GameManager.movingStamp = false;
    }
    void OnMouseUp(){
        tr.Translate(0,-yOffset,0);
        collider.offset = new Vector2(0,0);
        // Only the card still tagged Unit can be stamped; a card that is leaving has already
        // dropped the tag.
        GameObject unitObj = GameObject.FindGameObjectWithTag("Unit");
        Transform unitTrans = unitObj.GetComponent<Transform>();
        float distance = Vector3.Distance(tr.position,unitTrans.position);
        if(distance < maxDistance){
            stampAudio.Play();
            Invoke("BackToBase",0.2f);
            unitObj.GetComponent<Unit>().Pass();
        }else{
            BackToBase();

        }
        
    }

    void OnMouseDrag(){

        tr.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + mouseOffset;
    }
}
