/*
 * Collects log lines in a static string and, when guiMode is on, draws them as one label near the
 * screen's top-left corner.
 */
using UnityEngine;

public class Debuger : MonoBehaviour
{
    public bool guiMode = false;

    static string text = string.Empty;

    void Start()
    {

    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (guiMode == false)
        {
            return;
        }

        GUI.Label(new Rect(10, 10, 100, 700), text);
    }

    public static void Log(string log)
    {
        text += "\n" + log;
    }
}
