/*
 * Plays a clip when a collider enters this object's trigger. The entering collider's name is
 * matched against ZhantingName, and the clip at the same index in HolleClip is loaded into this
 * object's AudioSource and played, which also stops DatingAudio.
 */
using UnityEngine;

public class AudioConl : MonoBehaviour
{
    public AudioSource CamAudio;
    public AudioClip[] HolleClip;
    public AudioSource DatingAudio;
    public string[] ZhantingName;
    // Start is called before the first frame update
    void Start()
    {
        // This replaces any AudioSource assigned in the Inspector with the one on this object.
        CamAudio = gameObject.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        for (int i = 0; i < ZhantingName.Length; i++)
        {
           
            
            // HolleClip needs at least as many entries as ZhantingName. If a name appears twice,
            // each match plays in turn, so the clip at the last matching index is the one left
            // playing.
            if (other.name == ZhantingName[i])
            {
                CamAudio.clip = HolleClip[i];
                CamAudio.Play();
                DatingAudio.Stop();
            }
        }
        
    }
}
