using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's commands, one a line: wait SECONDS, tap NAME, hold left|right, release,
/// swipe left|right, key NAME, background, foreground, offline, online, quit. Each is echoed as
/// "> line" and followed by a few frames.
/// </summary>
public static class Commands
{
    const int FramesAfter = 3;
    /// <summary>Screen pixels a swipe moves each frame (5 frames: about 1.8 cm at 420 dpi).</summary>
    const float SwipeStep = 60;

    static bool Holding;
    static Vector2 HeldAt;

    /// <summary>Runs one command line; false when it is "quit".</summary>
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return true;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return usage("wait SECONDS");
                Engine.Run(seconds);
                break;
            case "tap": tap(arg); break;
            case "hold":
                if (arg != "left" && arg != "right")
                    return usage("hold left|right");
                hold(arg == "left");
                break;
            case "release": release(); break;
            case "swipe":
                if (arg != "left" && arg != "right")
                    return usage("swipe left|right");
                swipe(arg == "left");
                break;
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key) || key == KeyCode.None)
                    return usage("key NAME (a KeyCode, e.g. Escape, LeftArrow)");
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                Engine.Frame();
                break;
            case "background": Engine.ApplicationPause(true); break;
            case "foreground": Engine.ApplicationPause(false); break;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "quit": return false;
            default: return usage("wait SECONDS | tap NAME | hold left|right | release | swipe left|right | key NAME | background | foreground | offline | online | quit");
        }
        for (int i = 0; i < FramesAfter; i++)
            Engine.Frame();
        return true;
    }

    static bool usage(string text)
    {
        Console.WriteLine("usage: " + text);
        return true;
    }

    /// <summary>A touch on the named active object through the camera that shows it: Began, then Ended.</summary>
    static void tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go)
        {
            Console.WriteLine("tap: no active object named '" + name + "'");
            return;
        }
        Camera cam = cameraShowing(go.transform.position);
        if (!cam)
        {
            Console.WriteLine("tap: no camera shows '" + name + "'");
            return;
        }
        Holding = false;
        Vector2 p = cam.WorldToScreenPoint(go.transform.position);
        Input.SetTouch(p, TouchPhase.Began);
        Engine.Frame();
        Input.SetTouch(p, TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>The enabled camera of highest depth whose view holds the point.</summary>
    static Camera cameraShowing(Vector3 position)
    {
        Camera best = null;
        foreach (Camera c in Camera.allCameras)
        {
            Vector3 v = c.WorldToViewportPoint(position);
            if (v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1 && v.z > 0 && (!best || c.depth > best.depth))
                best = c;
        }
        return best;
    }

    /// <summary>A touch held at a quarter of the screen width from that side, mid height.</summary>
    static void hold(bool left)
    {
        release();
        HeldAt = new Vector2(Screen.width * (left ? 0.25f : 0.75f), Screen.height * 0.5f);
        Input.SetTouch(HeldAt, TouchPhase.Began);
        Holding = true;
        Engine.Frame();
    }

    static void release()
    {
        if (!Holding)
            return;
        Holding = false;
        Input.SetTouch(HeldAt, TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>A touch from the screen centre moving sideways over 5 frames, then lifted.</summary>
    static void swipe(bool left)
    {
        release();
        Vector2 p = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        Input.SetTouch(p, TouchPhase.Began);
        Engine.Frame();
        for (int i = 0; i < 5; i++)
        {
            p.x += left ? -SwipeStep : SwipeStep;
            Input.SetTouch(p, TouchPhase.Moved);
            Engine.Frame();
        }
        Input.SetTouch(p, TouchPhase.Ended);
        Engine.Frame();
    }
}
