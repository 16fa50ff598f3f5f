/*
 * Stores one animal's English name, fixed at construction, and its later-assigned button sprite.
 */
using UnityEngine;

public class AnimalData
{
    public string mNameEng { get; private set; }
    public Sprite mSpriteButton { get; private set; }

    public AnimalData(string NameEng)
    {
        mNameEng = NameEng;
    }

    public void SetSprite_Btn(Sprite SpriteBtn)
    {
        mSpriteButton = SpriteBtn;
    }
}
