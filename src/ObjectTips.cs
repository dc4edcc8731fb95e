using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Billboarded label. The text is copied once in Start, so later changes to TipsText do not appear.
/// </summary>
public class ObjectTips : MonoBehaviour
{
    [SerializeField] private Text Tips;

    public string TipsText = "请设置文字";
    // Start is called before the first frame update
    void Start()
    {
        Tips.text = TipsText;
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = Camera.main.transform.rotation;
    }

    
}
