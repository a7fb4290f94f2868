/*
 * Wraps a line number that is set in the constructor and read-only afterward.
 */
using UnityEngine;
public class LineDisplayInfo
{
    public LineDisplayInfo(int lineNumber)
    {
        this.lineNumber = lineNumber;
    }

    public int lineNumber { get; private set; }

}
