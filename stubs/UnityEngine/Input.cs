// A plain stand-in for the Unity engine: input, time and the device. The start sets the input
// before each frame, where Unity reads it from the device.
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode { W, A, S, D, N, M }

public enum TouchPhase { Began }

public enum RuntimePlatform { LinuxPlayer, Android }

public struct Touch {
    public TouchPhase phase;
}

public class Gyroscope {
    public bool enabled;
    public Quaternion attitude = Quaternion.identity;
}

public static class Input {
    public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
    public static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
    public static int NewTouches;
    public static bool MouseHeld;
    public static Vector3 mousePosition;
    public static Gyroscope gyro = new Gyroscope();
    static bool _wasHeld;
    static Vector3 _lastMousePosition;

    public static bool GetKey(KeyCode key) { return Held.Contains(key); }
    public static bool GetKeyDown(KeyCode key) { return Pressed.Contains(key); }
    public static bool GetMouseButton(int button) { return MouseHeld; }
    public static bool GetMouseButtonDown(int button) { return MouseHeld && !_wasHeld; }

    // Only touches that begin in this frame are held here.
    public static int touchCount { get { return NewTouches; } }
    public static Touch[] touches { get { return new Touch[NewTouches]; } }

    // The pointer's movement since the last frame, scaled as Unity's default mouse axes.
    public static float GetAxis(string axisName)
    {
        Vector3 moved = mousePosition - _lastMousePosition;
        return (axisName == "Mouse X" ? moved.x : moved.y) * 0.1f;
    }

    // Called at each frame's end: presses and touches last one frame.
    public static void EndFrame()
    {
        Pressed.Clear();
        NewTouches = 0;
        _wasHeld = MouseHeld;
        _lastMousePosition = mousePosition;
    }
}

public static class Time {
    public static float deltaTime { get { return 0.1f; } }
}

public static class SystemInfo {
    public static bool supportsGyroscope = true;
}

public static class Application {
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
}
