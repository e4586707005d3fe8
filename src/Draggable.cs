/*
 * Makes an object follow the pointer while dragged. It keeps the offset between object and pointer
 * from the press, so the object does not jump, and lastMousePos keeps the latest screen position.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    Vector3 mouseOffset;    
    Transform tr;        
    [HideInInspector]
    public Vector3 lastMousePos;
    void Awake(){
        tr = GetComponent<Transform>();
    }
    void OnMouseDown(){
        Vector3 mousePos = Input.mousePosition;
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        mouseOffset = tr.position - mousePos;

    }

    void OnMouseDrag(){
        tr.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + mouseOffset;
        lastMousePos = Input.mousePosition;
    }
}
