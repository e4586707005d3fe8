using UnityEngine;
using UnityEngine.SceneManagement;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class menu : MonoBehaviour
{
    public void jugar(int id)
    {
        SceneManager.LoadScene(id);
    }

    public void exit(){
        // The editor leaves play mode; a player build quits.
#if UNITY_EDITOR
        EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
    }

}
