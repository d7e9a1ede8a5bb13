using UnityEngine;
using UnityEngine.UI;

public class ONOFF : MonoBehaviour
{
    public Image on;
    public Image off;
    Toggle toggle;
    // Start is called before the first frame update
    void Start()
    {
        toggle = GetComponent<Toggle>();
    }

    // Update is called once per frame
    void Update()
    {
        if(toggle.isOn)
        {
            off.enabled = false;
        }
        else
        {
            off.enabled = true;
        }
    }
}
