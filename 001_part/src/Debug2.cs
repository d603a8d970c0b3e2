/*
 * Static flag, set by SetEditorOnly and read by each Log call, picks which call writes to the
 * console.
 */
#region

using UnityEngine;

#endregion

public class Debug2
{
    /// <summary>
    /// Starts true, so Log takes the first branch until SetEditorOnly(false) runs.
    /// </summary>
    static bool _bEditorOnly = true;

    public static void SetEditorOnly(bool bEditorOnly = true)
    {
        _bEditorOnly = bEditorOnly;
    }

    public static void Log(object obj)
    {
        if (_bEditorOnly)
        {
            Debug.Log(obj);
            return;
        }

        UnityEngine.Debug.Log(obj);
    }
}
