using UnityEngine;

/// <summary>
/// Hiding deactivates the whole scene object, children included, stopping its updates.
/// </summary>
public class OptionButton : MonoBehaviour {
    public OptionButton() {
    }

    /// <summary>
    /// Toggles the gameObject
    /// </summary>
    /// <param name="visible">visibility flag</param>
    public void SetVisible(bool visible) {
        // toggle the gameObject
        gameObject.SetActive(visible);
    }
}
