using UnityEngine;

/// <summary>
/// Spins 0.5 degrees per frame until cam locks it for inspection.
/// </summary>
public class HotPoint : MonoBehaviour
{
    [HideInInspector]public bool Islock;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (!Islock)
        {
            transform.Rotate(Vector3.up, 0.5f);
        }
    }
}
