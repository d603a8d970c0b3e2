using UnityEngine;

/// <summary>
/// Home trade-market panel; its button (tag 8065) is handled by GlobalHome.
/// </summary>
public class TradeLand : MonoBehaviour
{
}
