using UnityEngine;

/// <summary>
/// Looking, Press and StopLooking only write a log line and change no state.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public void Looking()
    {
        Debug.Log("Looking");
    }

    public void Press()
    {
        Debug.Log("pressed");
    }

    public void StopLooking()
    {
        Debug.Log("Stoplooking");
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
