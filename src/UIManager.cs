using UnityEngine;

/// <summary>
/// Holds the scene's HUD.
/// </summary>
public class UIManager : FSGSingleton<UIManager>
{
    public HUDUI HUDUI;
}
