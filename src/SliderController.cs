/*
 * Mirrors one social class's state from People into a slider every frame, using peopleType as the
 * index into peopleState.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    People people;
    public int peopleType;
    public Slider slider;
    public SpriteRenderer redSr;
    public SpriteRenderer missionSr;
    void Update()
    {
        slider.value = people.peopleState[peopleType];

        
    }

    void Start(){
        people = GameObject.FindGameObjectWithTag("GameController").GetComponent<People>();

    }
}
