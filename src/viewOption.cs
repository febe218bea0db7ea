/*
 * Switches between two camera objects using a UI Dropdown taken from the same GameObject, and
 * quits the application on Escape. Index 0 enables cam1, index 1 enables cam2, and any other index
 * leaves both as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class viewOption : MonoBehaviour
{
    public UnityEngine.UI.Dropdown dd;
    
    public GameObject cam1;
    public GameObject cam2;
    // Start is called before the first frame update
    void Start()
    {
        dd = GetComponent<UnityEngine.UI.Dropdown>();
        
        
        dd.onValueChanged.AddListener(delegate {
            ChangeView(dd.value);
            
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void ChangeView(int i)
    {
        switch (i)
        {
            case 0:
                // Each case turns one camera on and the other off.
                cam1.SetActive(true);
                cam2.SetActive(false);
                break;
            
            case 1:
                cam1.SetActive(false);
                cam2.SetActive(true);
                break;

        }
    }
}
