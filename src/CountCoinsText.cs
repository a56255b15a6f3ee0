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
            GameObject timGO = GameObject.Find("SoftCurrencyText");
            if (timGO != null)
            {
                Text tText = timGO.GetComponent<Text>();
                initCoinCount = int.Parse(tText.text);
                coinsText = tText;
            }
        }
    }

    public int CurGetCoinCount()
    {
        if (coinsText != null)
        {
            int tGetCurCoin = int.Parse(coinsText.text) - initCoinCount;
            return tGetCurCoin;
        }
        return 0;
    }
}
