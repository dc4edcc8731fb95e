using UnityEngine;

/// <summary>
/// Keeps the marker under the camera on the horizontal plane. Height stays fixed.
/// </summary>
public class RedPoint : MonoBehaviour
{
    public Camera MineCam;

    // Start is called before the first frame update
    void Start()
    {
        MineCam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(MineCam.transform.position.x, transform.position.y,
            MineCam.transform.position.z);
    }
}
