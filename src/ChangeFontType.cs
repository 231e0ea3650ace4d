/*
 * Debug helpers that gather every UILabel under this object, inactive ones included, and either
 * swap their bitmap font or log their names and text. Some listings split labels by whether a
 * UILocalize component sits on the same object. Each public method collects the labels anew, so
 * its results reflect the hierarchy at the time of the call.
 */
using UnityEngine;


public class ChangeFontType : MonoBehaviour
{
    public void OnRevertFontType(UIFont _uiFont)
    {
        // Passing true includes labels on inactive children, so hidden panels also get the new
        // font.
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);

        for (int i = 0; i < labels.Length; i++)
        {
            Debug.LogFormat("LabelName '{0}' ChangeSuccess!! ", labels[i].name);
            labels[i].bitmapFont = _uiFont;
        }
    }

    public void OnShowLabelText()
    {
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);

        Debug.LogFormat("**** Label Count : {0} ****", labels.Length);

        for (int i = 0; i < labels.Length; i++)
        {
            Debug.LogFormat("- LabelName : {0}, Text : {1}", labels[i].name, labels[i].text);
        }
    }

    public void OnShowStaticLabel()
    {
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);

        int _Count = 0;
        for (int i = 0; i < labels.Length; i++)
        {
            // A label without UILocalize is treated as fixed text, and only these labels are
            // logged and counted.
            if (labels[i].GetComponent<UILocalize>() == null)
            {
                Debug.LogFormat("- LabelName : {0}, Text : {1}", labels[i].name, labels[i].text);
                _Count ++;
            }
        }

        Debug.LogFormat("*** Static Label Count : {0} ***", _Count);
    }

    public void OnShowLocalizeLabel()
    {
        UILabel[] labels = this.GetComponentsInChildren<UILabel>(true);

        int _Count = 0;
        for (int i = 0; i < labels.Length; i++)
        {
            // This is the inverse of the static listing: only labels that carry UILocalize are
            // logged and counted.
            if (labels[i].GetComponent<UILocalize>() != null)
            {
                Debug.LogFormat("- LabelName : {0}, Text : {1}", labels[i].name, labels[i].text);
                _Count ++;
            }
        }

        Debug.LogFormat("*** Static Label Count : {0} ***", _Count);

    }

    public void OnChangeTextByKey(string _FindingText, string _Key)
    {
        Debug.LogFormat("FindingText : {0} , Key : {1}", _FindingText, _Key);

    }
}
