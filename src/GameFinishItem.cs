/*
 * Fades one ending item in and then out after ShowItemOneShot is called. Start hides its renderer;
 * ShowItemOneShot shows it at zero alpha, and Update raises alpha over the first half of showTime
 * and lowers it over the second half, stopping once showTime has passed.
 */
using UnityEngine;

public class GameFinishItem : MonoBehaviour
{
    public bool isNeverFade = false;
    private float accTime;
    public float showTime = 5;
    private bool showing;

    // Use this for initialization
    void Start()
    {

        renderer.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (showing)
        {
            float durTime = showTime / 2;
            accTime += Time.deltaTime;
            float alpha;
            if (accTime < durTime)
            {
                alpha = accTime / durTime;
            }
            else
            {
                // Items marked never to fade stop updating here, keeping whatever alpha the last
                // rising frame set.
                if (isNeverFade)
                {
                    return;
                }
                else
                {
                    // With showTime 5, accTime 3.5 gives (5 - 3.5) / 2.5 = 0.6.
                    alpha = (showTime - accTime) / durTime;
                }
            }

            renderer.material.color = new Color(
                renderer.material.color.r,
                renderer.material.color.g,
                renderer.material.color.b,
                alpha
                );

            if (accTime > showTime)
            {
                showing = false;
            }
        }

    }

    public void ShowItemOneShot()
    {
        renderer.enabled = true;
        showing = true;
        renderer.material.color = new Color(
            renderer.material.color.r,
            renderer.material.color.g,
            renderer.material.color.b,
            0);
    }
}
