/*
 * Drives one card of a matching game: it shows a back image, flips to its face with a two-stage
 * rotation, and can loop a three-frame animation. SetSprite resets the card face-down, stores its
 * frames and number, and wires the Button click to AppManager.Instance.ChooseCard_Call. Open and
 * Close set the face state and restart the flip, and StartAnimation removes the click listener so
 * the card stops reacting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GameCard : MonoBehaviour
{
    public Sprite[] mSprite;
    private Image mImage;
    int mNumber;
    bool IsOpen;


    void Awake()
    {
        mSprite = new Sprite[3];
        mImage = GetComponent<Image>();
    }

    void ClickButton()
    {
        AppManager.Instance.ChooseCard_Call(this);
    }

    public void SetSprite(Sprite[] sprite, int num)
    {
        // Stopping coroutines and clearing listeners first means a reused card neither finishes an
        // old flip nor keeps an old click handler.
        StopAllCoroutines();
        GetComponent<Button>().onClick.RemoveAllListeners();
        IsOpen = false;
        transform.localEulerAngles = Vector3.zero;
        mSprite = sprite;
        mImage.sprite = AppManager.Instance.GameCardBackimg;
        mNumber = num;
        GetComponent<Button>().onClick.AddListener(() => ClickButton());
    }

    public int getNumber()
    {
        return mNumber;
    }

    public void Open()
    {
        IsOpen = true;
        // Restarting by name cancels an unfinished flip so it does not keep rotating the transform
        // alongside the new one.
        StopCoroutine("TurnCard");
        StartCoroutine("TurnCard");
    }

    public void Close()
    {
        IsOpen = false;
        StopCoroutine("TurnCard");
        StartCoroutine("TurnCard");
    }

    IEnumerator TurnCard()
    {
        float timer = 0;
        Vector3 TempRot = Vector3.zero;
        while (timer < 1)
        {
            // At 4.2 per second this half takes about 0.24 s, turning from 0 to 90 degrees so the
            // card is edge-on when the sprite swaps; Mathf.Lerp clamps, so it ends at exactly 90.
            timer += Time.deltaTime * 4.2f;
            TempRot.y = Mathf.Lerp(0, 90, timer);
            transform.localEulerAngles = TempRot;
            yield return null;
        }
        if (IsOpen)
        {
            mImage.sprite = mSprite[0];
        }
        else
        {
            mImage.sprite = AppManager.Instance.GameCardBackimg;
        }
        timer = 0;
        while (timer < 1)
        {
            timer += Time.deltaTime * 3.5f;
            // 270 degrees is the same edge-on pose as -90, so the new side turns in from 270 to
            // 360 over about 0.29 s at 3.5 per second.
            TempRot.y = Mathf.Lerp(270, 360, timer);
            transform.localEulerAngles = TempRot;
            yield return null;
        }
    }

    public void StartAnimation()
    {
        StartCoroutine("ActionAnimation");
        // Only SetSprite adds the click handler back after this.
        GetComponent<Button>().onClick.RemoveAllListeners();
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

            mImage.sprite = mSprite[tempcount];
            yield return new WaitForSeconds(0.3f);
        }
    }
}
