using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR || UNITY_ANDROID
using Flaz.Preference;
#endif

public class PreferenceManager : MonoBehaviour {
}
