/*
 * Plays a looping three-frame sprite animation on this object's Image. Start caches the Image,
 * SetSprite supplies the frames and shows the first, and StartAnimation and StopAnimation start
 * and stop the loop by coroutine name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class DetailActionControl : MonoBehaviour
{
    public Sprite[] mSprite;
    private Image mImage;
    void Start()
    {
        mSprite = new Sprite[3];
        mImage = GetComponent<Image>();
    }

    public void SetSprite(Sprite[] sprite)
    {
        mSprite = sprite;
        // mImage is assigned in Start, so this must be called after Start has run.
        mImage.sprite = mSprite[0];
    }

    public void StartAnimation()
    {
        StartCoroutine("ActionAnimation");
    }

    public void StopAnimation()
    {
        StopCoroutine("ActionAnimation");
    }

    IEnumerator ActionAnimation()
    {
        int tempcount = 0;
        Boolean IsIncrease = true;
        while (true)
        {
            if (IsIncrease == true)
            {
                ++tempcount;
                if (tempcount >= 2)
                {
                    IsIncrease = false;
                }
            }
            else if (IsIncrease == false)
            {
                --tempcount;
                if (tempcount <= 0)
                {
                    IsIncrease = true;
                }
            }

            // The index runs 1, 2, 1, 0, 1, 2 and so on, changing every 0.3 seconds, so mSprite
            // needs at least three entries.
            mImage.sprite = mSprite[tempcount];
            yield return new WaitForSeconds(0.3f);
        }
    }
}
