using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one exhibit's buttons. Only Quit is toggled.
/// </summary>
public class buttonManage : MonoBehaviour
{
    public Button Quit;
    public Button menu;
    public Button map;
    public Button withdrawfrom;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowButton()
    {
        Quit.gameObject.SetActive(true);
    }

    public void HideButton()
    {
        Quit.gameObject.SetActive(false);
    }
    
}
