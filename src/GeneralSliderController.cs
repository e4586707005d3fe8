/*
 * Mirrors the overall support from People, found on the GameController-tagged object, into a
 * slider each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralSliderController : MonoBehaviour
{
    People people;
    public Slider slider;
    void Update()
    {
        slider.value = people.support;
               
    }

    void Start(){
        people = GameObject.FindGameObjectWithTag("GameController").GetComponent<People>();

    }
}
