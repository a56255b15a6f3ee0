/*
 * Counts coins gained since a baseline. At start it finds the object named "SoftCurrencyText",
 * caches its Text and parses the number as the baseline. Later calls subtract that baseline from
 * the current parsed value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountCoinsText : MonoBehaviour
{
    public static CountCoinsText instance;
    int initCoinCount;

    Text coinsText;

    void Start()
    {
        instance = this;
        InitCoinCount();
    }

    public void InitCoinCount()
    {
        if (coinsText != null)
        {
            initCoinCount = int.Parse(coinsText.text);
        }
        else
        {
            GameObject softCurrencyTextObject = GameObject.Find("SoftCurrencyText");
            if (softCurrencyTextObject != null)
            {
                Text softCurrencyText = softCurrencyTextObject.GetComponent<Text>();
                initCoinCount = int.Parse(softCurrencyText.text);
                coinsText = softCurrencyText;
            }
        }
    }

    public int GetCollectedCoinCount()
    {
        if (coinsText != null)
        {
            // Example: baseline 120 with the text now showing 150 gives 30. int.Parse throws if
            // the text is not a plain integer.
            return int.Parse(coinsText.text) - initCoinCount;
        }
        return 0;
    }
}
