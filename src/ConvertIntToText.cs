/*
 * Writes a number into the TextMeshProUGUI on the same object, optionally adding one first and
 * wrapping it in a format string.
 */
using UnityEngine;
using TMPro;

public class ConvertIntToText : MonoBehaviour
{
    public string additionalText;

    public bool plusUn;

    [SerializeField]
    private TextMeshProUGUI selfText;

    private void Awake()
    {
        selfText = GetComponent<TextMeshProUGUI>();
    }

    public void SetBall(int _counter)
    {
        if (plusUn)
        {
            _counter++;
        }
        if (string.IsNullOrEmpty(additionalText))
        {
            selfText.text = string.Format("{0}", _counter.ToString());
        }
        else
        {
            // additionalText is a composite format with {0} as the number, so "Lv {0}" with 4 and
            // plusUn set gives "Lv 5".
            selfText.text = string.Format("{0}", string.Format(additionalText, _counter.ToString()));
        }
    }
}
