using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dev panel's console (on "DebugConsole"): each line goes to the Unity log and, unless asked
/// not to, onto the console's text.
/// </summary>
public class DevConsole : MonoBehaviour
{
    public Text console;

    public void Log(string message, bool showOnConsole = true)
    {
        Debug.Log(message);
        if (showOnConsole)
        {
            console.text += message + "\n";
        }
    }
}
