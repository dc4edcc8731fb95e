/*
 * Calling backToUnity reloads the scene at build index 0, discarding the current scene's state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class iOSandUnity : MonoBehaviour
{
    public void backToUnity()
    {
       SceneManager.LoadScene(0);
       
    }

}
