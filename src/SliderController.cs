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
        // Computed but never used.
        float t = slider.value/100.0f;

        
    }

    void Start(){
        people = GameObject.FindGameObjectWithTag("GameController").GetComponent<People>();

    }
}
