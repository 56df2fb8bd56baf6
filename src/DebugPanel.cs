using UnityEngine;

/// <summary>
/// Debug panel of the battle scene. BattleSceneManager only shows or hides its object.
/// </summary>
public class DebugPanel : MonoBehaviour
{
}
