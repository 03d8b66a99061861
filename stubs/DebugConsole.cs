// Stand-in for the on-screen log console that the kit's Test scene looks up (not its code): Show()
// brings it up with the log lines so far, which the host prints.
using System.Collections.Generic;
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
    public bool shown;
    public List<string> lines = new List<string>();

    public void Show()
    {
        shown = true;
        lines = new List<string>(Debug.lines);
    }
}
