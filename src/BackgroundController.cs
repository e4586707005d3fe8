/*
 * Swaps the object's sprite to stampedSprite when ChangeSprites is called.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    SpriteRenderer sR;
    public Sprite stampedSprite; 
    void Start()
    {
        sR = GetComponent<SpriteRenderer>();
    }

    public void ChangeSprites()
    {
        sR.sprite = stampedSprite;
    }
}
