using UnityEngine;
using SLua;

/// <summary>
/// Named only by its Lua binding; the click and drag listeners do the work.
/// </summary>
[CustomLuaClass]
public class EventTriggerListener : MonoBehaviour
{
}
