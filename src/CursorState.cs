/*
 * Locks and hides the cursor at start; the static methods let other code lock or release it at any
 * time.
 */
using UnityEngine;

public class CursorState : MonoBehaviour
{

    private void Start()
    {
        HideCursor();
    }

    public static void HideCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public static void UnhideCursor()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }
}
