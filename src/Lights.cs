/*
 * Exposes a public alpha value, starting at zero, for the inspector.
 */
using UnityEngine;

public class Lights : MonoBehaviour
{
    public float alpha = 0;
    
    private void Update()
    {
        for(var i=0; i<6; i++){
        }
        
    }
}
