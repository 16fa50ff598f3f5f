/*
 * Toggles a small menu with a coroutine that turns four child elements about the Y axis and fades
 * a background image. ButtonShow acts as a toggle, and ButtonHide acts only when the menu is open.
 * mActive records the target state as soon as an animation starts, not when it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AnimalRectControl : MonoBehaviour
{

    bool mActive;

    public bool IsActivate()
    {
        return mActive;
    }

    public void ButtonShow()
    {
        if (IsActivate())
        {
            ButtonHide();
            return;
        }

        // Stopping the running animation first keeps an opposite one from fighting the new one
        // partway through.
        StopCoroutine("AnimationSmallMenu");
        StartCoroutine("AnimationSmallMenu", true);
        mActive = true;
    }

    public void ButtonHide()
    {
        if (!IsActivate())
            return;

        StopCoroutine("AnimationSmallMenu");
        StartCoroutine("AnimationSmallMenu", false);
        mActive = false;
    }

    IEnumerator AnimationSmallMenu(bool IsShow)
    {
        float timer = 0;
        Color TempColor = Color.white;
        Vector3 StartRot, EndRot;
        float StartC, EndC;
        if (IsShow)
        {
            StartRot = new Vector3(0, 90, 0);
            EndRot = new Vector3(0, 0, 0);
            TempColor.a = 0;
            StartC = 0; EndC = 1;
        }
        else
        {
            StartRot = new Vector3(0, 0, 0);
            EndRot = new Vector3(0, 90, 0);
            TempColor.a = 1;
            StartC = 1; EndC = 0;
        }

        while (timer < 1)
        {
            // Multiplying by 4 makes the transition take about a quarter second. The timer can
            // overshoot 1 on the last frame, but Lerp clamps it, so the end pose is exact.
            timer += Time.deltaTime * 4;
            Vector3 tempRot = Vector3.Lerp(StartRot, EndRot, timer);
            for (int i = 0; i < 4; ++i)
            {
                transform.GetChild(0).GetChild(i).transform.localEulerAngles = tempRot;
            }
            TempColor.a = Mathf.Lerp(StartC, EndC, timer);
            transform.GetChild(0).GetComponent<Image>().color = TempColor;
            yield return null;
        }
    }

    void Start()
    {
        mActive = false;
    }

    void Update()
    {

    }
}
