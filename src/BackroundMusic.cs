/*
 * Keeps this object alive across scene loads instead of destroying it.
 */
using UnityEngine;

public class BackroundMusic : MonoBehaviour
{
    void Awake(){
        DontDestroyOnLoad(gameObject);
    }
}
