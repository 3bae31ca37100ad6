/*
 * Fades an edge shadow Image as a horizontally scrolling container moves: each frame the
 * container's anchored x becomes the shadow's alpha. The left shadow fades in over the first 70
 * units of scroll, and the right one fades out over the 70 units beyond -maxPoz. The limits are
 * set by a call run 0.1 s after Start, and until then minPoz and maxPoz are 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComputeShadowAlpha : MonoBehaviour
{
    private float shadowAlpha;
    private float maxPoz;
    private float minPoz;

    public bool leftShadow = true;
    private RectTransform _scrollPanel;
    private Image _shadow;

    // Use this for initialization
    void Start()
    {

        _shadow = GetComponent<Image>();
        _scrollPanel = GameObject.Find("ScrollingContainer").GetComponent<RectTransform>();
        Invoke("ComputeMinAndMaxPozForShadows", .1f);


    }

    // Update is called once per frame
    void Update()
    {
        if (leftShadow)
        {
            if (_scrollPanel.anchoredPosition.x < -minPoz)
            {
                shadowAlpha = 1;
            }
            else
            {
                // Example: x = -35 gives alpha 0.5.
                shadowAlpha = (_scrollPanel.anchoredPosition.x * -1) / 70;
            }
        }
        else
        {
            if (_scrollPanel.anchoredPosition.x > -maxPoz)
            {
                shadowAlpha = 1;
            }
            else
            {
                // Example: with maxPoz 500, x = -535 gives 1 - 35/70 = 0.5.
                shadowAlpha = 1 - ((_scrollPanel.anchoredPosition.x * -1) - maxPoz) / 70;
            }
        }

        _shadow.color = new Color(_shadow.color.r, _shadow.color.g, _shadow.color.b, shadowAlpha);
    }

    void ComputeMinAndMaxPozForShadows()
    {
        // The screen ratio is truncated to three decimals and compared with 1.777, and each 0.01
        // below it adds 4 units to maxPoz; for example, 1.333 gives 44.4 steps and 177.6 extra
        // units.
        float ratio = (float)Screen.width / (float)Screen.height;
        ratio *= 1000f;
        int _ratio = (int)ratio;
        float truc = _ratio / 1000f;

        float ratioShortfall = 1.777f - truc;
        float shortfallSteps = ratioShortfall / 0.01f;

        maxPoz = _scrollPanel.sizeDelta.x / 2 + 90 + (4 * shortfallSteps); 
        minPoz = 100;

    }
}
