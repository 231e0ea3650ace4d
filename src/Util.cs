/*
 * Helpers grouped on a single Util component. They cover scaling between the real screen and an
 * 800 by 480 reference layout, mouse coordinates in that layout and a real-time slowdown
 * coroutine. Static helpers handle colors, clock time, transform positions and child lookup. Awake
 * keeps one instance and publishes it through Instance, and ExecuteInEditMode makes this run in
 * the editor as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

[ExecuteInEditMode]
public class Util : MonoBehaviour {

    private static Util sIstance;
    public static float yieldTime = 0.03f;
    
    void Awake() 
    {
        // A second Util destroys its whole GameObject, so only the one already registered stays.
        if(sIstance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        // The static reference is then filled by a scene search, which may return another active
        // Util rather than this one.
        sIstance = (Util)FindObjectOfType(typeof(Util));

        if (sIstance == null) {
            Debug.LogError("an instance of is need in the scene, but ther is none.");
        }

        if(RunInBackGround)
            Application.runInBackground = true;
    }

    void OnApplicationQuit()
    {
        sIstance = null;
    }
    
    public static Util Instance 
    { 
        get { return sIstance;}
    }

#region SCALE_SCREEN

    public Vector2 MAX_SCREENSIZE = new Vector2(800, 480);
    public Vector2 SCREENRATE = Vector2.zero;
    
    public bool RunInBackGround = false;
    
    public int CurScreen_width = 0;
    public int CurScreen_height = 0;
    
    public Vector2 m_vMousePos = Vector2.zero;
#endregion

    public Vector2 GetMousePosition()
    {
        return m_vMousePos;    
    }
    
    public void UpdateMousePosition()
    {
        // Converts screen pixels into the reference layout and flips y so the origin is at the
        // top-left. On a 1600 by 960 screen, a mouse at (400, 240) becomes (200, 360).
        Vector2 scale = new Vector2( MAX_SCREENSIZE.x / Screen.width , MAX_SCREENSIZE.y / Screen.height);
        m_vMousePos = new Vector2(Input.mousePosition.x * scale.x, ((Screen.height - Input.mousePosition.y) * scale.y)); 
    }

    public Rect GetCenterScreen( float w, float h )
    {
        // Centers a w by h box in the reference layout. A 200 by 100 box gives x 300 and y 190.
        return new Rect( MAX_SCREENSIZE.x * 0.5f - w * 0.5f,
                        MAX_SCREENSIZE.y * 0.5f - h * 0.5f,
                        w,
                        h);
    }
    
    public void SetChangeScreen()
    {
        int iCurWidth = Screen.width;
        int iCurHeight = Screen.height;
        
        // The rate is recomputed only when the screen size changes. A 1600 by 960 screen gives a
        // rate of (2, 2).
        if(iCurWidth != CurScreen_width || iCurHeight != CurScreen_height)
        {
            CurScreen_width = iCurWidth;
            CurScreen_height = iCurHeight;
            SCREENRATE = new Vector2(CurScreen_width/MAX_SCREENSIZE.x, CurScreen_height/MAX_SCREENSIZE.y);
        }
        
        // Scaling GUI drawing about the top-left corner lets layouts built for the reference size
        // fill the real screen.
        if(SCREENRATE.x != 1f || SCREENRATE.y != 1f)
        {
            GUIUtility.ScaleAroundPivot(SCREENRATE, Vector2.zero);
        }
    }
    
    // stops/runs timeScale over given time.
    public IEnumerator TimeEventPause(float ScaleFactor, float ResumeTime)
    {
        Time.timeScale = 1;
        Time.timeScale = ScaleFactor;
        // Real time is used because scaled time does not advance at a ScaleFactor of 0. timeScale
        // returns to 1 once ResumeTime seconds have passed, and the wait only happens when this is
        // started as a coroutine.
        float StartTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup < StartTime + ResumeTime)
        {
            yield return null;
        }
        Time.timeScale = 1;
    }

    public static Color Convert_Color(int r, int g, int b)
    {
        // Channels range from 0 to 255 and are divided by 255, so (255, 128, 0) gives about (1,
        // 0.502, 0) with full alpha.
        return new Color((((float)r / 255f)), (((float)g / 255f)), (((float)b / 255f)), 1.0f);
    }

    public static long GetClientTime()
    {
        // Reading local time's ticks as a span gives the seconds elapsed since DateTime's zero
        // point, rounded to a whole number.
        TimeSpan ElaspedTime = new TimeSpan(System.DateTime.Now.Ticks);
        return Convert.ToInt64(ElaspedTime.TotalSeconds);
    }

    public static void SetX(ref Transform transform, float x)
    {
        // Only the world x changes; y and z keep their current values.
        Vector3 V3CurPos = new Vector3(x, transform.position.y, transform.position.z);
        transform.position = V3CurPos;
    }
    
    public static void SetY(ref Transform transform, float y)
    {
        Vector3 V3CurPos = new Vector3(transform.position.x, y, transform.position.z);
        transform.position = V3CurPos;
    }

    public static void SetZ(ref Transform transform, float z)
    {
        Vector3 V3CurPos = new Vector3(transform.position.x, transform.position.y, z);
        transform.position = V3CurPos;
    }

    public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour
    {
        // A missing component is logged with obj as context, and null is still returned.
        T component = obj.GetComponent<T>();
        if (component == null)
        {
            Debug.LogError("Expected to find component of type "
                + typeof(T) + " but found none", obj);
        }
        return component;
    }

    public static GameObject FindInChildren(GameObject go, string name)
    {
        // The search includes inactive objects and go itself, and returns the first name match in
        // the returned order, or null.
        Transform[] ts = go.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts)
            if (t.gameObject.name == name)
                return t.gameObject;
        return null;
    }

    internal static void SetActive(GameObject obj, bool state)
    {
        obj.SetActive(state);
    }

    internal static bool GetActive(GameObject obj)
    {
        return obj.activeInHierarchy;
    }

    internal static void SetActiveRecursively(GameObject rootObject, bool active)
    {
        rootObject.SetActive(active);
        // The list includes the root and every descendant, inactive ones too, so every object in
        // the tree gets the same activeSelf value.
        foreach (Transform childTransform in rootObject.GetComponentsInChildren<Transform>(true))
        {
            childTransform.gameObject.SetActive(active);
        }
    }

}
