/*
 * Captures engine log messages through Application.logMessageReceived and filters them by a
 * configured level. Depending on a configured mode, it then draws the newest ones on screen or
 * appends them to a file. HandleLog only queues entries into the shared list. In Screen mode OnGUI
 * reads that list on every GUI pass, and in File mode Update drains it to disk once per frame.
 * Mode and level are read once in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class Logger : MonoBehaviour
{
    /// <summary>
    /// One captured message; _stack is filled only for errors and exceptions and is null otherwise.
    /// </summary>
    public struct LogInfo
    {
        public string _msg;
        public string _stack;
        public LogType _type;
    }

    /// <summary>
    /// Threshold for what is kept: Verbose keeps every type, Warning drops plain Log messages,
    /// Error drops Log and Warning, and None keeps nothing.
    /// </summary>
    public enum LogLevel
    {
        None    = 0,
        Verbose = 1,
        Warning = 2,
        Error   = 3,
    }

    /// <summary>
    /// Where kept messages go; None and Console collect nothing, so only Screen and File fill the
    /// list.
    /// </summary>
    public enum LogMode
    {
        None        = 0,
        Console     = 1,
        Screen      = 2,
        File        = 3,
    }

    private LogLevel                    _logLevel;
    private LogMode                     _logMode;
    private List<LogInfo>               _logInfoList    = new List<LogInfo>();
    private int                         _logScreenMaxNum = 10;
    private string                      _logFilePath;

    void Start()
    {
        // Both settings default to None, which turns collection off entirely.
        _logMode    = (LogMode)GameClient.GameConfig.GetClientConfigInt("LogMode", (int)LogMode.None);
        _logLevel   = (LogLevel)GameClient.GameConfig.GetClientConfigInt("LogLevel", (int)LogLevel.None);

        if(_logMode == LogMode.File)
        {
            // The old file is deleted at startup, so each run's file holds only that run's
            // messages.
            _logFilePath = GameClient.AssetConfig.PersistentDataPath + "outLog.txt";
            if (File.Exists(_logFilePath))
            {
                File.Delete(_logFilePath);
            }
        }

        // Subscribed here and removed in OnDestroy, so the handler lives only as long as this
        // component.
        Application.logMessageReceived += HandleLog;
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void Update()
    {
        if(_logMode == LogMode.File)
        {
            if (_logInfoList.Count > 0)
            {
                for (int i = 0; i < _logInfoList.Count; ++i)
                {
                    // The writer opens in append mode, so entries flushed in earlier frames stay
                    // in the file.
                    using (var sw = new StreamWriter(_logFilePath, true, Encoding.UTF8))
                    {
                        sw.WriteLine(_logInfoList[i]._msg);
                        if (_logInfoList[i]._stack != null) sw.WriteLine(_logInfoList[i]._stack);
                    }
                }
                // Clearing after the write keeps each entry from being written twice.
                _logInfoList.Clear();
            }
        }
    }
    
    private GUIStyle style = new GUIStyle();

    private void OnGUI()
    {
        // Only Screen mode draws; Console mode leaves logs to the engine's console and collects
        // nothing.
        if (_logMode != LogMode.Screen)
            return;

        int logCount = 0;

        style.fontSize = 20;

        // Walks from the end so the newest entries are drawn first; with _logScreenMaxNum at 10
        // and 25 entries, only entries 24 down to 15 are shown.
        for (int i = _logInfoList.Count - 1; i >= 0; --i)
        {
            ++logCount;

            if (logCount > _logScreenMaxNum)
                break;

            LogType type = _logInfoList[i]._type;
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert )
            {
                GUI.color = Color.red;
                style.normal.textColor = new Color(1.0f,0.0f,0.0f);
            }
            else if (type == LogType.Warning)
            {
                GUI.color = Color.yellow;
                style.normal.textColor = new Color(1.0f, 1.0f, 0.1f);
            }
            else
            {
                GUI.color = Color.white;
                style.normal.textColor = new Color(1.0f, 1.0f, 1.0f);
            }
            GUILayout.Label(_logInfoList[i]._msg, style);
        }

        // The Clear button appears only when at least one entry was drawn, and it empties the
        // whole list, not just the shown part.
        if (logCount > 0)
        {
            if (GUILayout.Button("Clear"))
                _logInfoList.Clear();
        }
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        bool needAdd = false;
        switch(_logLevel)
        {
        case LogLevel.None:
            break;
        case LogLevel.Verbose:
            needAdd = true;
            break;
        case LogLevel.Warning:
            if (type != LogType.Log)
                 needAdd = true;
            break;
        case LogLevel.Error:
            if (type != LogType.Log && type != LogType.Warning)
                needAdd = true;
            break;
        default:
            break;
        }

        // Only Screen and File modes use the entries, so only they collect them.
        if(needAdd && (_logMode == LogMode.Screen || _logMode == LogMode.File))
        {
            LogInfo info = new LogInfo();
            info._type = type;
            info._msg = logString;
            // Assert entries can pass the Error level but still get no stack.
            info._stack = (type != LogType.Error && type != LogType.Exception) ? null : stackTrace;

            _logInfoList.Add(info);
        }
    }
}
