/*
 * Counts frames over windows of about one second, turns each finished window into a rounded
 * frames-per-second figure, and draws that figure as an orange label near the bottom-left of the
 * screen. Update does the counting and OnGUI only reads the last finished figure.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class FPSMonitor : MonoBehaviour{
    // Very simple FPS counter
    private float _timePassed;
    private int _frameCount;
    private int _FPS;
    private readonly float _measureTime = 1.0f;
    private readonly GUIStyle _style = new GUIStyle();

    private void Start() {
        _timePassed = 0;
        _style.fontSize = 14;
        _style.normal.background = null;
        _style.normal.textColor = new Color(1.0f, 0.5f, 0.0f);
    }

    private void Update() {
        _frameCount++;
        _timePassed += Time.deltaTime;

        if (_timePassed >= _measureTime) {
            // Dividing by the real elapsed time corrects for windows that overshoot one second: 61
            // frames in 1.02 s gives 59.8, shown as 60.
            _FPS = Mathf.RoundToInt((float)_frameCount / _timePassed);
            _timePassed = 0;
            _frameCount = 0;
        }
    }

    private void OnGUI() {
        GUI.Label(new Rect(0, Screen.height - 50, 100, 50), "FPS: " + _FPS, _style);
    }
}
