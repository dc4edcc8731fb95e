/*
 * Plays a video named after this object while any camera sees its renderer, and pauses it when
 * none does. Awake takes the VideoPlayer on this object, pauses it and adds a MeshRenderer,
 * because Unity sends OnBecameVisible and OnBecameInvisible only to objects with a renderer.
 */
using UnityEngine;
using UnityEngine.Video;

public class IsVisible : MonoBehaviour
{
    [SerializeField] private VideoPlayer videoPlayer;
    /// <summary>
    /// Base address. The object's name plus ".mp4" is added to it to form each video URL.
    /// </summary>
    public string mPath = "https://videos.example/exhibits/";
    
    public void OnBecameVisible()
    {
        // Resumes the paused name-based video. Otherwise it sets that URL and starts the file.
        string url = mPath + gameObject.name + ".mp4";
        if (videoPlayer.isPaused && videoPlayer.url == url)
        {
            videoPlayer.Play();
        }
        else
        {
            videoPlayer.url = url;
            videoPlayer.Play();
        }
    }
    
    public void OnBecameInvisible()
    {
        videoPlayer.Pause();
    }

    void Awake()
    {
        // Any Inspector-assigned VideoPlayer is replaced by the one on this object.
        videoPlayer = GetComponent<VideoPlayer>();
        videoPlayer.Pause();
        gameObject.AddComponent<MeshRenderer>();
    }

}
