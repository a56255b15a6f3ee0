/*
 * On start, hides the Image when SdkMgr exists and asks for it; otherwise the Image stays shown.
 */
using UnityEngine;
public class HideAdSprite : MonoBehaviour
{
    void Start()
    {
        if (SdkMgr.instance != null && SdkMgr.instance.IsHideAdSprite)
        {
            GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
    }
}
