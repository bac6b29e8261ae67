using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no behaviour.
/// </summary>
public class MainMenu_Cursor : MonoBehaviour
{
    


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
  
    }
}
