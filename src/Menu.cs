using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEditor;

public class menu : MonoBehaviour
{
    public void jugar(int id)
    {
        SceneManager.LoadScene(id);
    }

    public void exit(){
        // Only exists inside the editor; a player build cannot compile this line.
        EditorApplication.isPlaying = false;
    }

}
