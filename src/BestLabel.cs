/*
 * Writes the stored high score into the sibling Text through the format string once at Start;
 * subclasses can call UpdateText to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BestLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}";

    private void Start()
    {
        this.UpdateText();
    }

    protected void UpdateText()
    {
        var text = this.GetComponent<Text>();
        text.text = String.Format(_textFormat, UserData.HighScore);
    }
}
